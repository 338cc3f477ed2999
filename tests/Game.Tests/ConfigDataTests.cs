using Xunit;

[Collection("game")]
public class ConfigDataTests
{
    public ConfigDataTests(GameFixture game)
    {
    }

    // The start loaded the tables it downloaded from data/bins; the hero screen reads a hero's stats
    // from them: Knight (hp 700) at 3 stars (x0.9) and 250 exp, which is level 2 (x1.5).
    [Fact]
    public void ShippedTablesGiveTheHeroScreenItsStats()
    {
        veldarex.ATTR attr = ui_info_manager.instance.getHeroBaseAttr(new hero.heroinfo { herotype = 3, heroexp = 250, herostar = 3 });
        Assert.Equal(945f, attr.hp, 1);
        Assert.Equal(500f, attr.attacksp);
    }
}
