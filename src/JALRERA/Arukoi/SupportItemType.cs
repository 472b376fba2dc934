namespace JALRERA.Arukoi
{
    /// <summary>
    /// The SupportItems rows' IDs. Medalbox, MoneyUp1 and AutoHarvest have no row.
    /// </summary>
    public enum SupportItemType
    {
        Rain = 1,
        VegetableRateUp2 = 3,
        VegetableRateUp5 = 4,
        ExchangeDiaToMoney = 5,
        ExchangeDiaToMoney_x10 = 6,
        Caw = 7,
        Medalbox,
        MoneyUp1,
        AutoHarvest,
    }
}
