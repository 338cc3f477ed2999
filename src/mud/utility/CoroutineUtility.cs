/*
 * On the first access to the class, its static constructor creates a new GameObject carrying this
 * component and exposes it through Instance.
 */
using UnityEngine;

namespace mud.utility{
public class CoroutineUtility : MonoBehaviour
{
    static CoroutineUtility()
    {
        instance = new GameObject("CoroutineUtility").AddComponent<CoroutineUtility>();
    }
    
    public static CoroutineUtility Instance
    {
        get
        {
            return CoroutineUtility.instance;
        }
    }

    private static CoroutineUtility instance = null;
}}
