using System;
using System.IO;
using Xunit;

public class ConfigDataTests
{
    [Fact]
    public void ShippedTablesLoadAndGiveTheHeroScreenItsStats()
    {
        // data/bins, as BinVersion downloads it, into <persistentDataPath>/bins where ConfigTool reads.
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "Game.slnx")))
            repo = Path.GetDirectoryName(repo);
        string bins = PathBuilder.PersistentDataPathBin("");
        Directory.CreateDirectory(bins);
        foreach (string f in Directory.GetFiles(Path.Combine(repo, "data", "bins")))
            File.Copy(f, Path.Combine(bins, Path.GetFileName(f)), true);

        Assert.True(ConfigManager.Initialize());

        // The base stats UIHeroOp.init_heroinfo shows: Knight (hp 700) at 3 stars (x0.9) and
        // 250 exp, which is level 2 (x1.5).
        veldarex.ATTR attr = new ui_info_manager().getHeroBaseAttr(new hero.heroinfo { herotype = 3, heroexp = 250, herostar = 3 });
        Assert.Equal(945f, attr.hp, 1);
        Assert.Equal(500f, attr.attacksp);
    }
}
