using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays an animation clip on real time, so it runs while the game is held (timeScale 0).
/// </summary>
public class AnimationPlayIgnoreTimeScale
{
    public static IEnumerator Play(Animation animation, string clipName, bool loop, Action onComplete)
    {
        if (animation == null)
            yield break;
        AnimationState state = animation[clipName];
        animation.Play(clipName);
        do
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup - start < state.length)
            {
                if (animation == null || !animation.IsPlaying(clipName))
                    yield break;
                yield return null;
            }
        }
        while (loop);
        if (onComplete != null)
            onComplete();
    }
}
