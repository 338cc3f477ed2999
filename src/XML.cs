/*
 * Builds a scene at startup from testScene.xml in the streaming assets folder. Start walks each
 * child of the gameObjects root, creates an empty GameObject from the first transform child it
 * finds, and passes that element and object to TraverseChildNode. TraverseChildNode then recurses
 * through the remaining elements. Nodes without an asset attribute become empty grouping objects
 * whose children are visited in turn, while nodes with one are instantiated from Resources and not
 * descended into. Both methods share m_ob, the object Start created last, which also decides
 * whether grouping nodes are built.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Globalization;
public class XML : MonoBehaviour {
    /// <summary>
    /// Start sets this for each top-level element that has a transform; it stays null until the
    /// first such object is made.
    /// </summary>
    GameObject m_ob;
	// Use this for initialization
	void Start () {
        string path = Application.streamingAssetsPath+"/testScene.xml";
        // If the file is absent, nothing is created and no error is raised.
        if (File.Exists(path))
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the loader from fetching any external DTD or entity the file
            // refers to.
            doc.XmlResolver = null;
            doc.Load(path);
            // The root must be named gameObjects; otherwise SelectSingleNode returns null and this
            // line throws. The loops cast every child to XmlElement, so an XML comment among the
            // children would throw InvalidCastException.
            XmlNodeList list = doc.SelectSingleNode("gameObjects").ChildNodes;
            foreach (XmlElement element in list)
            {
                foreach (XmlElement item in element.ChildNodes)
                {
                    if (item.Name == "transform")
                    {
                        // Any axis or section missing from the file stays zero, scale included,
                        // which gives the object zero size.
                        Vector3 position=Vector3.zero,rotation=Vector3.zero,scale=Vector3.zero;

                        foreach (XmlElement element1 in item.ChildNodes)
                        {
                            if (element1.Name == "position")
                            {
                                foreach (XmlElement element2 in element1.ChildNodes)
                                {
                                    switch (element2.Name)
                                    {
                                        case "x":
                                            // Numbers are read with the invariant culture, so the
                                            // file uses a dot as the decimal separator.
                                            position.x = float.Parse(element2.InnerText, CultureInfo.InvariantCulture);
                                            break;
                                        case "y":
                                            position.y = float.Parse(element2.InnerText, CultureInfo.InvariantCulture);
                                            break;
                                        case "z":
                                            position.z = float.Parse(element2.InnerText, CultureInfo.InvariantCulture);
                                            break;
                                    }
                                }
                            }
                            else if (element1.Name == "rotation")
                            {
                                foreach (XmlElement element2 in element1.ChildNodes)
                                {
                                    switch (element2.Name)
                                    {
                                        case "x":
                                            rotation.x = float.Parse(element2.InnerText, CultureInfo.InvariantCulture);
                                            break;
                                        case "y":
                                            rotation.y = float.Parse(element2.InnerText, CultureInfo.InvariantCulture);
                                            break;
                                        case "z":
                                            rotation.z = float.Parse(element2.InnerText, CultureInfo.InvariantCulture);
                                            break;
                                    }
                                }
                            }
                            else if (element1.Name == "scale")
                            {
                                foreach (XmlElement element2 in element1.ChildNodes)
                                {
                                    switch (element2.Name)
                                    {
                                        case "x":
                                            scale.x = float.Parse(element2.InnerText, CultureInfo.InvariantCulture);
                                            break;
                                        case "y":
                                            scale.y = float.Parse(element2.InnerText, CultureInfo.InvariantCulture);
                                            break;
                                        case "z":
                                            scale.z = float.Parse(element2.InnerText, CultureInfo.InvariantCulture);
                                            break;
                                    }
                                }
                            }
                        }
                        // Each top-level element with a transform gets its own GameObject.
                        m_ob = new GameObject();
                        // GetAttribute returns an empty string when name is absent, so the object
                        // is left unnamed.
                        m_ob.name = element.GetAttribute("name");
                        m_ob.transform.position = position;
                        // Rotation values are Euler angles in degrees, which Quaternion.Euler
                        // applies in Unity's Z, X, Y order.
                        m_ob.transform.rotation = Quaternion.Euler(rotation);
                        m_ob.transform.localScale = scale;
                        // Only the exact lowercase text true marks the object static. The
                        // attribute is read from the transform element, not from the object
                        // element.
                        m_ob.isStatic = item.GetAttribute("isstatic")=="true"?true:false;
                        // Only the first transform child is used.
                        break;
                    }
                }
                // This runs even when no transform was found and passes whatever m_ob holds, so
                // that element's children attach to the previous element's object, or to no parent
                // if none exists yet.
                TraverseChildNode(element,m_ob);
            }
        }
	}
    void TraverseChildNode(XmlElement scene,GameObject parent)
    {
        // Leaf elements end the recursion here. An element whose only child is transform still
        // enters the loop and skips that child.
        if (scene.ChildNodes.Count == 0)//结束递归
        {
            return;
        }
        foreach (XmlElement item in scene.ChildNodes)
        {
            // The caller has already read this node's own transform, so only the content elements
            // beside it are built.
            if (item.Name == "transform")
                continue;
            string mingzi = item.GetAttribute("asset");
            string name = item.GetAttribute("name");
            // Stays false when there is no transform child. If there are several, the values read
            // last win.
            string isstatic="false";
            Vector3 position=Vector3.zero,euler=Vector3.zero,scale=Vector3.zero;
            foreach (XmlElement item1 in item.ChildNodes)
            {
                if (item1.Name != "transform")
                {
                    continue;
                }
                // A transform without an isstatic attribute gives an empty string, which counts as
                // not static.
                isstatic = item1.GetAttribute("isstatic");
                foreach (XmlElement item2 in item1.ChildNodes)
                {
                    if (item2.Name == "position")
                    {
                        foreach (XmlElement item3 in item2.ChildNodes)
                        {
                            switch (item3.Name)
                            {
                                case "x":
                                    position.x = float.Parse(item3.InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case "y":
                                    position.y = float.Parse(item3.InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case "z":
                                    position.z = float.Parse(item3.InnerText, CultureInfo.InvariantCulture);
                                    break;
                            }
                        }
                    }
                    else if (item2.Name == "rotation")
                    {
                        foreach (XmlElement item3 in item2.ChildNodes)
                        {
                            switch (item3.Name)
                            {
                                case "x":
                                    euler.x = float.Parse(item3.InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case "y":
                                    euler.y = float.Parse(item3.InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case "z":
                                    euler.z = float.Parse(item3.InnerText, CultureInfo.InvariantCulture);
                                    break;
                            }
                        }
                    }
                    else if (item2.Name == "scale")
                    {
                        foreach (XmlElement item3 in item2.ChildNodes)
                        {
                            switch (item3.Name)
                            {
                                case "x":
                                    scale.x = float.Parse(item3.InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case "y":
                                    scale.y = float.Parse(item3.InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case "z":
                                    scale.z = float.Parse(item3.InnerText, CultureInfo.InvariantCulture);
                                    break;
                            }
                        }
                    }
                }

            }
            // An empty or missing asset marks a grouping node, built as a new empty object and
            // recursed into; without m_ob the node and its subtree are dropped.
            if (mingzi == string.Empty)//文件夹
            {
                if (m_ob != null)
                {
                    // A fresh empty object, so no children are carried over.
                    GameObject ga = new GameObject();
                    // Position and rotation are set in world space before parenting, and assigning
                    // transform.parent keeps world position, rotation and scale, so the file
                    // values are world values. Example: with an unrotated, unit-scale parent at
                    // (10,0,0), a child position of (12,0,0) ends up at local (2,0,0).
                    ga.transform.position = position;
                    ga.transform.rotation = Quaternion.Euler(euler);
                    ga.transform.localScale = scale;
                    ga.name = name;
                    if (parent != null)
                    {
                        ga.transform.parent = parent.transform;
                    }
                    ga.isStatic = isstatic=="true"?true:false;
                    // The new object is passed in as the parent, so nesting in the file becomes
                    // nesting in the hierarchy.
                    TraverseChildNode(item, ga);
                }
            }
            else
            {
                // The prefab is looked up under a Resources folder by the name attribute; the
                // asset attribute only selects this branch. If nothing is found, Resources.Load
                // returns null and Instantiate throws.
                GameObject ga = (GameObject)Instantiate(Resources.Load(name), position, Quaternion.Euler(euler));
                // Scale is set before parenting, so like position it is kept in world terms when
                // the parent is assigned.
                ga.transform.localScale = scale;
                ga.isStatic = isstatic=="true"?true:false;
                // Nothing recurses from here, so elements nested under an asset node are ignored.
                if (parent != null)
                {
                    ga.transform.parent = parent.transform;
                }
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
