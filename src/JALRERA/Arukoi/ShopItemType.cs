namespace JALRERA.Arukoi
{
    /// <summary>
    /// In the order of the shop's toggles.
    /// </summary>
    public enum ShopItemType
    {
        Dia,
        SupportItem,
    }
}
