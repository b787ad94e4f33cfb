/*
 * Enumerates angle modes with the same three members, in the same order, as Angles.
 */
namespace Core.Enums
{
    public enum ModeAngles
    {
        Degree,
        Radian,
        Grade
    }
}
