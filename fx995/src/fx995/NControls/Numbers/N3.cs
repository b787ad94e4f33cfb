/*
 * Draws a digit key by stroking a static path of two bowls that meet in the middle, scaled from a
 * 171.78 by 136.91 design box into the control's rect. As with N2, DrawMainGraphics builds an
 * aspect-fill transform and a pen whose width follows the transform's scale. It then draws the
 * path once. No inverse content is overridden here, and HasOption is cleared in the constructor.
 */
using System.Collections.Generic;
using NGraphics;

using fx995.Models;

namespace fx995.NControls.Numbers
{
    public class N3 : AbstractNumberBase
    {
        public N3()
        {
            // Cleared so no option marker is requested for this key.
            HasOption = false;
        }

        protected override void DrawMainGraphics(ICanvas canvas, NGraphics.Rect rect)
        {
            // Shares N2's taller box, so the two digits line up at the same scale when placed in
            // rects of equal size.
            double w = 171.77954, h = 136.91333;
            Transform transform = Transform.AspectFillRect(new Rect(0, 0, w, h), rect);
            // transform.A is the horizontal scale factor; multiplying by it keeps the line weight
            // matched to the digit's size.
            double pen_width = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, pen_width);
            // The upper bowl starts at (61.12, 64.21), runs right and down, and ends at (77.17,
            // 71.04). The lower bowl starts at (60.50, 79.16), follows nearly the mirror path
            // about y 71, and ends at (77.29, 71.09). The two ends sit about 0.12 apart, so on
            // screen they read as a single middle stroke even though the subpaths are separate.
            // Changing either end point can open a visible gap at the centre.
            new Path(n3, pen).TransformGeometry(transform).Draw(canvas);
        }

        // 3
        static IEnumerable<PathOp> n3 = new PathOp[]{
            new MoveTo(61.11646, 64.2105),
            new CurveTo(new Point(61.1623,61.7108), new Point(60.90778,58.6444), new Point(61.2539,56.7109)),
            new CurveTo(new Point(61.60004,54.7775), new Point(61.9342,53.5752), new Point(63.19336,52.6084)),
            new CurveTo(new Point(64.4525,51.6416), new Point(65.41522,51.2454), new Point(68.8097,50.9094)),
            new CurveTo(new Point(72.20416,50.5735), new Point(78.32007,50.6032), new Point(83.56226,50.5924)),
            new CurveTo(new Point(88.80444,50.5817), new Point(96.5885,50.369), new Point(100.26605,50.8451)),
            new CurveTo(new Point(103.9436,51.3212), new Point(104.44824,52.2845), new Point(105.6299,53.4492)),
            new CurveTo(new Point(106.81152,54.6139), new Point(107.0608,56.3019), new Point(107.3567,57.8336)),
            new CurveTo(new Point(107.6526,59.3654), new Point(107.58417,61.1295), new Point(107.40527,62.6406)),
            new CurveTo(new Point(107.2264,64.1517), new Point(107.39014,65.5855), new Point(106.2832,66.9014)),
            new CurveTo(new Point(105.17627,68.2173), new Point(103.45374,69.8484), new Point(100.7632,70.5369)),
            new CurveTo(new Point(98.07263,71.2253), new Point(94.0694,70.9489), new Point(90.13843,71.0324)),
            new CurveTo(new Point(86.20746,71.1158), new Point(81.4956,71.0363), new Point(77.17487,71.0382)),

            new MoveTo(60.49927, 79.1577),
            new CurveTo(new Point(60.6284,81.9072), new Point(60.41833,85.4301), new Point(60.8867,87.4072)),
            new CurveTo(new Point(61.3551,89.3844), new Point(61.97003,90.1361), new Point(63.3098,91.0216)),
            new CurveTo(new Point(64.6496,91.9071), new Point(65.53168,92.3846), new Point(68.92615,92.7206)),
            new CurveTo(new Point(72.3206,93.0565), new Point(78.43652,93.0269), new Point(83.6787,93.0376)),
            new CurveTo(new Point(88.9209,93.0483), new Point(96.70496,93.261), new Point(100.3825,92.7849)),
            new CurveTo(new Point(104.06006,92.3088), new Point(104.5647,91.3455), new Point(105.74634,90.1808)),
            new CurveTo(new Point(106.92798,89.0161), new Point(107.17725,87.5781), new Point(107.47314,85.7964)),
            new CurveTo(new Point(107.76904,84.0147), new Point(107.70062,81.2505), new Point(107.52173,79.4894)),
            new CurveTo(new Point(107.34283,77.7283), new Point(107.5066,76.5446), new Point(106.39966,75.2286)),
            new CurveTo(new Point(105.29272,73.9127), new Point(103.5702,72.2816), new Point(100.87964,71.5931)),
            new CurveTo(new Point(98.1891,70.9047), new Point(94.18585,71.1812), new Point(90.2549,71.0977)),
            new CurveTo(new Point(86.3239,71.0142), new Point(81.61206,71.0938), new Point(77.29132,71.0918))
        };
    }
}
