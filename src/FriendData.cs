/*
 * Holds plain scene data for spawn points, waypoints and monster placement, and loads one
 * protobuf-net object from a file. ReadOneDataConfig gets a stream from GetDataFileStream,
 * deserializes T from it and closes it. A file that does not exist yields default(T) rather than
 * an exception.
 */
using System.Collections.Generic;
using veldarex;


public class SpawnPoint
{
    public int groupID;
    public float radius;
    public UnityEngine.Vector3 position;
}
public class wayPoint
{
    public int id;
    public UnityEngine.Vector3 position;
}
public class scene_mapping
{    
    public int duplicateid = 0;
    public int teamtype = 0;
    /// <summary>
    /// These three lists start null, unlike pos_start and pos_dirct, so callers must assign them
    /// before adding items.
    /// </summary>
    public List<monster_mapping> monster_map;
    public List<SpawnPoint> spawnPoints;
    public List<wayPoint> wayPoints;
    public List<UnityEngine.Vector3> pos_start = new List<UnityEngine.Vector3>();
    public List<float> pos_dirct = new List<float>();
} 

public class monster_mapping
{
    public int id = 0;
    public int tid = 0;
    public int level = 0;
    public int groupid = 0;
    public int appearid = 0;

    public bool boss = false;
    public bool common = false;
    public bool elite = false;
    
    public UnityEngine.Vector3 mpos;
    public float mangley;

    public bool isfreashflg = false;
    public List<UnityEngine.Vector3> path_node;
}

public class ConfigTool
{
    //一个配置文件
    public static T ReadOneDataConfig<T>(string FileName)
    {
        System.IO.FileStream fs = GetDataFileStream(FileName);
        // Stays default(T) when GetDataFileStream finds no file; for class types such as the
        // *_ARRAY messages that means null.
        T conf = default(T);
        if (fs != null)
        {
            conf = ProtoBuf.Serializer.Deserialize<T>(fs);
            fs.Close();
            return conf;
        }
        return conf;
    }

    public static System.IO.FileStream GetDataFileStream(string fileName)
    {
        // FileMode.Open never creates a file, so the Exists check turns a missing path into a null
        // return instead of a FileNotFoundException.
        string filePath = PathBuilder.PersistentDataPathBin(fileName);
        if (System.IO.File.Exists(filePath))
        {
            System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open);
            return fs;
        }
        else
        {
            return null;
        }
    }
}
