// Stand-in for Unity Standard Assets' ColorCorrectionCurves image effect: it keeps the saturation
// the game sets; it corrects nothing.
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour
{
	public float saturation = 1f;
}
