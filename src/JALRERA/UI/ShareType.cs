/*
 * Lists three share targets, Twitter, Facebook and LINE, valued 0 to 2.
 */
namespace JALRERA.UI
{
    public enum ShareType
    {
        Twitter,
        Facebook,
        LINE,
    }
}
