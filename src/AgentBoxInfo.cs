using UnityEngine;

/// <summary>
/// Holds only an agent key on a GameObject.
/// </summary>
public class AgentBoxInfo : MonoBehaviour
{
    private ulong Key;

    public ulong KEY
    {
        get { return Key; }
        set { Key = value; }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

}
