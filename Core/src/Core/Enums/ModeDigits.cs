/*
 * Lists three digit modes: None, Fix and Sci.
 */
namespace Core.Enums
{
    public enum ModeDigits
    {
        None,
        Fix,
        Sci
    }
}
