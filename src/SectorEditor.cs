/*
 * Stores an offset, radius, angle and color as public fields only.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SectorEditor : MonoBehaviour
{
	public float offset = 0f;
	public float radius = 5f;
	public float angle = 30f;
	public Color color = Color.green;
}
