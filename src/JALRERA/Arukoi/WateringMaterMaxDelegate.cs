/*
 * Declares a void delegate type that takes no arguments.
 */
namespace JALRERA.Arukoi
{
    public delegate void WateringMaterMaxDelegate();
}
