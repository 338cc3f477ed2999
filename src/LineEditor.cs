/*
 * Stores an offset, length and color as public fields, with no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LineEditor : MonoBehaviour
{
	public float offset = 0f;
	public float length = 5f;
	public Color color = Color.green;
}
