/*
 * Loads the spell definitions once, in a static constructor that runs before CombatTest is first
 * used. It reads Spells.xml in the persistent data bins folder if that file exists, and otherwise
 * the path PathBuilder builds for "Spells".
 */
using System.IO;
using UnityEngine;
using mud.skill;
public class CombatTest
{
    static CombatTest()
    {
        string path = Application.persistentDataPath + "/bins/Spells.xml";
        string path1 = PathBuilder.PersistentDataPathBin("Spells");
        FileInfo fileInfo = new FileInfo(path);
        if (fileInfo.Exists)
        {
            XMLSpell spell = new XMLSpell();
            spell.Load(path);

        }
        else
        {
            XMLSpell spell = new XMLSpell();
            spell.Load(path1);
        }
    }
    
}
