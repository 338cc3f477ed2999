using System.Collections;
using UnityEngine;
using mud.utility;

/// <summary>
/// The colour grading of a scene: load_scene loads the scene's defeat grading, which
/// MissionUtility applies to the camera's AmplifyColorEffect when the battle is lost.
/// </summary>
public class AmplifyColorController
{
    public static Quality QualitySettings = Quality.Highest;

    public static Texture2D GameOverColorTexture2D;

    public static IEnumerator LoadAmplifyColor(string name)
    {
        yield return CoroutineUtility.Instance.StartCoroutine(ResourceLoader.Load(name));
        WWW www = ResourceLoader.GetWWW(name);
        if (www != null && string.IsNullOrEmpty(www.error) && www.assetBundle != null)
        {
            GameOverColorTexture2D = www.assetBundle.mainAsset as Texture2D;
        }
    }

    public static void Clear()
    {
        GameOverColorTexture2D = null;
    }

    public static void ApplyAmplifyColor(Texture2D texture, bool enable)
    {
        Camera camera = mud.InputController.C;
        if (camera == null)
            return;
        AmplifyColorEffect effect = camera.GetComponent<AmplifyColorEffect>();
        if (effect != null)
        {
            effect.LutTexture = texture;
            effect.enabled = enable;
        }
    }
}
