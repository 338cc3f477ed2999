/*
 * Loads the Spells data file with XMLSpell and checks the skill ids and one casting value.
 */
using System.IO;
using System.Linq;
using Xunit;

public class SpellsTests
{
    // The spells step of the start: XMLSpell reads data/bins/Spells into SkillConfigs.
    [Fact]
    public void SpellsFileLoadsEverySkill()
    {
        // Walks up parent folders until data/bins/Spells exists, so the test works from any build
        // output folder.
        string dir = Directory.GetCurrentDirectory();
        while (!File.Exists(Path.Combine(dir, "data/bins/Spells"))) dir = Path.GetDirectoryName(dir);
        XMLSpell spells = new XMLSpell();
        spells.Load(Path.Combine(dir, "data/bins/Spells"));
        // Sorting the keys makes the check independent of dictionary order.
        Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1008, 1009 }, spells.skills.Keys.OrderBy(k => k));
        Assert.Equal(0.5f, spells.skills[1003].casting);
    }
}
