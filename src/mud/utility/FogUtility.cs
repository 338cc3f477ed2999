/*
 * On Start, copies the inspector's fog and ambient light fields into the global RenderSettings, so
 * the last such component to start decides the scene's values.
 */
using UnityEngine;

namespace mud.utility
{
public class FogUtility : MonoBehaviour
{
    public bool fog = true;
    public Color fogColor = new Color(99.0f, 106.0f, 249.0f);
    public FogMode fogMode = FogMode.Linear;
    public float fogDensity = 1;
    public float linearFogStart = 64.5f;
    public float linearFogEnd = 85.0f;
    
    public Color ambientLight = new Color(179.0f, 185.0f, 225.0f);
    
	private void Start()
	{
        RenderSettings.fog = fog;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogDensity = fogDensity;
        // Unity uses the start and end distances only in Linear mode and the density only in the
        // exponential modes.
        RenderSettings.fogStartDistance = linearFogStart;
        RenderSettings.fogEndDistance = linearFogEnd;

        RenderSettings.ambientLight = ambientLight;
    }
}}
