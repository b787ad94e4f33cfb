/*
 * Two plain containers for a point, with no logic: a rectangular one with DecimalValue X and Y,
 * and a polar one with a double radius and a DecimalValue angle.
 */
namespace Core.Numbers
{
    public struct Rectangular
    {
        public DecimalValue X;
        public DecimalValue Y;

        public Rectangular(DecimalValue x, DecimalValue y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>rθ</summary>
    public struct Polar
    {
        public double R;
        public DecimalValue Theta;

        public Polar (double r, DecimalValue theta)
        {
            R = r;
            Theta = theta;
        }
    }
}
