/*
 * Builds a scene at run time from a binary layout file. It first loads the color grading named
 * after the scene, then reads "<name>_Scene" from the persistent bins folder if that file exists.
 * ReadFirstLayer spawns the root object and leaves it and its child count in fields.
 * ReadSecondLayer then reads every descendant record depth-first, creating empty group objects or
 * spawning prefabs and collecting the static ones. Afterwards the static objects are combined for
 * batching under the root, and the template and counters are reset.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class load_scene: MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last load_scene to wake is the one returned.
    /// </summary>
    public static load_scene instance;
    private GameObject m_ob;
    public GameObject m_root;
    /// <summary>
    /// Written by ReadFirstLayer and read afterwards for the second layer, so ReadFirstLayer must
    /// run first.
    /// </summary>
    private int childCount;
    /// <summary>
    /// Counts real preloads to move the loading bar, which therefore runs from 5 up to 40 at most.
    /// </summary>
    private int loadingpro;
    /// <summary>
    /// Static objects gathered during the load, for StaticBatchingUtility.Combine.
    /// </summary>
    private List<GameObject> gameObjects = new List<GameObject >();

    void Awake()
    {
		m_ob = null;
        m_root = null;
		instance=this;
    }

    void Start()
    {
        gameObjects.Clear();
    }

	public System.Collections.IEnumerator loadscenefromconfig(string filename)
	{
        // For example, "Forest" reads "Forest_Scene" and loads "Forest_AmplifyColor".
        string name = filename + "_Scene";

		string amplifyColorName = filename + "_AmplifyColor";
		yield return StartCoroutine(AmplifyColorController.LoadAmplifyColor(amplifyColorName));

        string filepath = PathBuilder.PersistentDataPathBin(name);
        // When the file is missing, only the color grading has been loaded and m_root is left as
        // it was.
        if (File.Exists(filepath))
        {
            using(FileStream fs = new System.IO.FileStream(filepath, FileMode.Open))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    yield return StartCoroutine(ReadFirstLayer(br));

                    yield return StartCoroutine(ReadSecondLayer(childCount, m_root, br));
                  
                }
            }

            // m_ob is the empty template cloned for group nodes; it is created on first need and
            // destroyed here once loading is done.
            if (m_ob != null)
            {
                Destroy(m_ob);
                m_ob = null;
            }

            // m_root is the batching root; the list and the progress counter are reset for the
            // next scene.
            StaticBatchingUtility.Combine(gameObjects.ToArray(), m_root);
            gameObjects.Clear();
            loadingpro = 0;
        }
    }

    /// <summary>
    /// Format: an Int32 count followed by that many resource names, each preloaded in turn.
    /// </summary>
    private System.Collections.IEnumerator PreLoad(BinaryReader br)
    {
        int count = br.ReadInt32();

        for (int i = 0; i < count; ++i)
        {
            string sname = br.ReadString();

            yield return StartCoroutine(mud.utility.ResourceUtility.Preload(sname));
        }
    }
    
    private System.Collections.IEnumerator ReadFirstLayer(BinaryReader br)
    {
        string sname = br.ReadString();
        // Values are stored as floats scaled by 10000; a stored 15000 becomes 1.5. Rotation is a
        // quaternion in x, y, z, w order.
        float x = br.ReadSingle() / 10000.0f;
        float y = br.ReadSingle() / 10000.0f;
        float z = br.ReadSingle() / 10000.0f;
        float rx = br.ReadSingle() / 10000.0f;
        float ry = br.ReadSingle() / 10000.0f;
        float rz = br.ReadSingle() / 10000.0f;
        float rw = br.ReadSingle() / 10000.0f;
        float sx = br.ReadSingle() / 10000.0f;
        float sy = br.ReadSingle() / 10000.0f;
        float sz = br.ReadSingle() / 10000.0f;
        bool isStatic = br.ReadBoolean();

        // Preloads only resources that are not already cached.
        if (!mud.utility.ResourceUtility.ContainsKey(sname))
        {
            yield return StartCoroutine(mud.utility.ResourceUtility.Preload(sname));
        }

        Transform t = mud.utility.ResourceUtility.Spawn(sname);
            m_root = t.gameObject;
            m_root.name = sname;
            // The root gets a world position but a local rotation and scale.
            m_root.transform.position = new Vector3(x, y, z);
            m_root.transform.localRotation = new Quaternion(rx, ry, rz, rw);
            m_root.transform.localScale = new Vector3(sx, sy, sz);
            m_root.isStatic = isStatic;
        
        childCount = br.ReadInt32();
    }
    
    /// <summary>
    /// Each record holds a name, ten transform floats, a static flag, a lightmap index, four
    /// lightmap tiling and offset floats, and a child count. Children follow right after their
    /// parent, so the recursion must read all of them before the next sibling.
    /// </summary>
    private System.Collections.IEnumerator ReadSecondLayer(int Count, GameObject parent, BinaryReader br)
    {

        for (int i = 0; i < Count; ++i)
        {
            string sname = br.ReadString();
            float x = br.ReadSingle() / 10000.0f;
            float y = br.ReadSingle() / 10000.0f;
            float z = br.ReadSingle() / 10000.0f;
            float rx = br.ReadSingle() / 10000.0f;
            float ry = br.ReadSingle() / 10000.0f;
            float rz = br.ReadSingle() / 10000.0f;
            float rw = br.ReadSingle() / 10000.0f;
            float sx = br.ReadSingle() / 10000.0f;
            float sy = br.ReadSingle() / 10000.0f;
            float sz = br.ReadSingle() / 10000.0f;
            bool isStatic = br.ReadBoolean();

            int lidx = br.ReadInt32();
            float lix = br.ReadSingle() / 10000.0f;
            float liy = br.ReadSingle() / 10000.0f;
            float liz = br.ReadSingle() / 10000.0f;
            float liw = br.ReadSingle() / 10000.0f;


            int childCount = br.ReadInt32();

            // Records with children become empty group objects; only leaf records are spawned from
            // resources.
            if (childCount > 0)
            {
                if (m_ob == null)
                {
                    m_ob = new GameObject();
                }
                if (m_ob != null)
                {
                    GameObject ob = (GameObject)Instantiate(m_ob);

                    if (parent != null)
                    {
                        ob.transform.parent = parent.transform;
                    }
                    ob.transform.localPosition = new Vector3(x, y, z);
                    ob.transform.localRotation = new Quaternion(rx, ry, rz, rw);
                    ob.transform.localScale = new Vector3(sx, sy, sz);
                    ob.name = sname;
                    // A lightmap index of -1 means no lightmap; it is applied only when the object
                    // has a renderer.
                    if (lidx != -1 && ob.renderer != null)
                    {
                        ob.renderer.lightmapIndex = lidx;
                        ob.renderer.lightmapTilingOffset = new Vector4(lix, liy, liz, liw);
                    }
                    ob.isStatic = isStatic;

                    if (isStatic)
                    {
                        gameObjects.Add(ob);
                    }
                    yield return StartCoroutine(ReadSecondLayer(childCount, ob, br));
                    
                }

            }
            else
            {
                if (!mud.utility.ResourceUtility.ContainsKey(sname))
                {
                    yield return StartCoroutine(mud.utility.ResourceUtility.Preload(sname));
                    // The bar moves only when a resource had to be loaded, not when it was already
                    // cached.
                    if (loadingpro < 36)
                    {
                        UILoadingBar.instance.Progress(5 + loadingpro++);
                    }
                }
                

                Transform t = mud.utility.ResourceUtility.Spawn(sname);

                // If the spawn fails, the record's bytes have already been read, so the stream
                // stays aligned for the next record.
                if (t != null)
                {
                    if (parent != null)
                    {
                        t.parent = parent.transform;
                    }
                    t.localPosition = new Vector3(x, y, z);
                    t.localRotation = new Quaternion(rx, ry, rz, rw);
                    t.localScale = new Vector3(sx, sy, sz);
                    t.name = sname;
                    if (lidx != -1)
                    {
                        t.renderer.lightmapIndex = lidx;
                        t.renderer.lightmapTilingOffset = new Vector4(lix, liy, liz, liw);
                    }
                    t.gameObject.isStatic = isStatic;

                    if (isStatic)
                    {
                        gameObjects.Add(t.gameObject);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Drops the references to the root and to the batch list, and clears the color grading state.
	/// </summary>
	public void Clear()
	{
		m_root = null;
		gameObjects.Clear();
		AmplifyColorController.Clear();
	}
}
