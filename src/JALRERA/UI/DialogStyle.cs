/*
 * Lists six dialog styles, valued 0 to 5 in declaration order.
 */
namespace JALRERA.UI
{
    public enum DialogStyle
    {
        YesNo,
        OK,
        Progress,
        Share,
        Events,
        MessageOnly,
    }
}
