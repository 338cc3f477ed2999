/*
 * Stores an offset, radius and color as public fields, with no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CircleEditor : MonoBehaviour
{
	public float offset = 0f;
	public float radius = 5f;
	public Color color = Color.green;
}
