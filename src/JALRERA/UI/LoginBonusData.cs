/*
 * Holds one login bonus entry: its Day, the IsGet and IsCurrent flags, and its reward type.
 */
namespace JALRERA.UI
{
    public class LoginBonusData
    {
        public int Day { get; set; }
        public bool IsGet { get; set; }
        public bool IsCurrent { get; set; }
        public LoginBonusType Type { get; set; }
    }
}
