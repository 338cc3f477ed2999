// Stand-in for Amplify Color's camera effect (colour grading): a component the game turns on and
// off; it grades nothing.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
    public Texture LutTexture;
}
