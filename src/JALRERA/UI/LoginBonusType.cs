namespace JALRERA.UI
{
    /// <summary>
    /// The support item rewards carry their SupportItems ID as value.
    /// </summary>
    public enum LoginBonusType
    {
        Rain = 1,
        VegetableRateUp2 = 3,
        VegetableRateUp5 = 4,
        Diamond,
    }
}
