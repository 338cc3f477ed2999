/*
 * Stores an offset, height, width and color as public fields, nothing more.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RectangleEditor : MonoBehaviour
{
	public float offset = 0f;
	public float height = 5f;
	public float width = 5f;
	public Color color = Color.green;
}
