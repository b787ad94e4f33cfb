/*
 * Draws a digit key by stroking one static path scaled into the control's rect. The design box is
 * 171.78 by 136.91, taller than the 84.19 box of the other keys, so the digit keeps its own
 * proportions under the aspect-fill transform. The path is one open curve for the body and a
 * separate straight base line, both drawn with a pen whose width scales with the transform. This
 * class overrides only DrawMainGraphics.
 */
using System.Collections.Generic;
using NGraphics;

using fx995.Models;

namespace fx995.NControls.Numbers
{
    public class N2 : AbstractNumberBase
    {
        public N2()
        {
            // Explicitly false, so this key carries no option marker in the base class logic that
            // reads HasOption.
            HasOption = false;
        }

        protected override void DrawMainGraphics(ICanvas canvas, NGraphics.Rect rect)
        {
            // Height 136.91 leaves room above and below the digit, which spans only y 49 to 92.25.
            double w = 171.77954, h = 136.91333;
            Transform transform = Transform.AspectFillRect(new Rect(0, 0, w, h), rect);
            // Pen width follows the horizontal scale, for example PEN_WIDTH × 0.5 when the box is
            // halved.
            double pen_width = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, pen_width);
            // The curve starts at (62.02, 66.25), arcs over the top to about x 110, sweeps down to
            // the lower left and ends at (62.06, 92.64). The base line at y 92.25 runs from x
            // 58.75 to 113.79, slightly wider than the curve, so it covers the curve's end.
            new Path(n2, pen).TransformGeometry(transform).Draw(canvas);
        }

        // 2
        static IEnumerable<PathOp> n2 = new PathOp[]{
            new MoveTo(62.02441, 66.252),
            new CurveTo(new Point(62.11066,62.958), new Point(61.73834,58.7992), new Point(62.2832,56.3691)),
            new CurveTo(new Point(62.82806,53.9391), new Point(63.87482,52.7372), new Point(65.29395,51.6699)),
            new CurveTo(new Point(66.71307,50.6027), new Point(66.97403,50.4098), new Point(70.79883,49.9648)),
            new CurveTo(new Point(74.62363,49.5199), new Point(82.7551,48.8983), new Point(88.24512,49)),
            new CurveTo(new Point(93.73514,49.1017), new Point(100.264,49.491), new Point(103.7422,50.5752)),
            new CurveTo(new Point(107.22037,51.6594), new Point(108.3025,52.5225), new Point(109.1162,55.5059)),
            new CurveTo(new Point(109.92993,58.4893), new Point(110.13867,65.5371), new Point(108.625,68.4775)),
            new CurveTo(new Point(107.11133,71.418), new Point(103.37564,72.1635), new Point(100.0332,73.1504)),
            new CurveTo(new Point(96.69077,74.1373), new Point(92.29407,74.148), new Point(88.56836,74.3994)),
            new CurveTo(new Point(84.84265,74.6509), new Point(81.1774,74.3604), new Point(77.67676,74.6592)),
            new CurveTo(new Point(74.17612,74.958), new Point(70.07999,75.0586), new Point(67.5625,76.1924)),
            new CurveTo(new Point(65.04501,77.3262), new Point(63.49518,79.6837), new Point(62.5703,81.4629)),
            new CurveTo(new Point(61.64545,83.2421), new Point(62.09698,85.0051), new Point(62.0127,86.8682)),
            new CurveTo(new Point(61.9284,88.7312), new Point(62.0472,90.718), new Point(62.06445,92.6426)),

            new MoveTo(58.75, 92.25),
            new LineTo(113.78516,92.25)
        };
    }
}
