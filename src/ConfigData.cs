namespace ConfigData
{
    /// <summary>
    /// Item ids of the currencies.
    /// </summary>
    public enum ITEM
    {
        GOLD = 1,
        COIN = 2,
    }

    /// <summary>
    /// energy.energyinforeq.energytype values.
    /// </summary>
    public enum ENERGY
    {
        VIT = 1,
    }

    /// <summary>
    /// energy.buyenergyreq.operatetype values.
    /// </summary>
    public enum ENERGYTYPE
    {
        VIT = 1,
    }
}
