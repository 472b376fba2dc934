namespace JALRERA.Arukoi
{
    public class GameData
    {
        /// <summary>
        /// How long the rain lasts.
        /// </summary>
        public const int RainyLimitSeconds = 300;

        /// <summary>
        /// Salary that the exchange gives for each diamond.
        /// </summary>
        public const int ExchangeSalaryPerDia = 50000;
    }
}
