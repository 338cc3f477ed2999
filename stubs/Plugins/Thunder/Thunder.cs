// Stand-in for the lightning asset's Thunder and ThunderGeneratorLine components: they keep the
// settings the game pushes; no bolt is drawn.
using UnityEngine;

public class Thunder : MonoBehaviour
{
	public int iThunderNBStrike;
	public int iThunderNbSection;
	public float fThunderThickness;
	public Color oThunderColor;
	public float fLightIntensity;
}

public class ThunderGeneratorLine : MonoBehaviour
{
	public Transform StartPoint;
	public Transform EndPoint;
	public float MovementSpeed;
	public float MovementAmplitude;
}
