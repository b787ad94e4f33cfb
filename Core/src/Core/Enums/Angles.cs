/*
 * Lists the three angle units a value can carry: degree, radian and grade.
 */
namespace Core.Enums
{
    public enum Angles
    {
        Degree,
        Radian,
        Grade
    }
}
