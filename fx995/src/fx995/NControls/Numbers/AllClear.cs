/*
 * Draws the all-clear key face: a stroked outline of two letters, scaled from a fixed design box
 * into the control's rectangle, plus a one-span text label as its inverse content. The outline is
 * a single static path array shared by every instance. DrawMainGraphics maps that array onto the
 * rect with an aspect-fill transform and a pen whose width follows the transform's scale.
 * DrawInverseContent builds one centred span and passes it to the base class's DrawText with the
 * transform and offset it was given.
 */
using System.Collections.Generic;
using NGraphics;

using fx995.Models;

namespace fx995.NControls.Numbers
{
    public class AllClear : AbstractNumberBase
    {
        public AllClear()
        {
            // Set in the constructor so the flag already holds when any drawing call runs; N2 and
            // N3 set it to false instead.
            HasOption = true;
        }

        protected override void DrawMainGraphics(ICanvas canvas, NGraphics.Rect rect)
        {
            // Design box in the path's own coordinates; every point of ac lies inside it, for
            // example x runs from about 44.8 to 129.2 within the width of 171.78.
            double w = 171.77954, h = 84.188965;
            Transform transform = Transform.AspectFillRect(new Rect(0, 0, w, h), rect);
            // Scaling by transform.A keeps the stroke weight in proportion to the letters: with A
            // = 0.5 the line is half of PEN_WIDTH, so small keys do not get a heavier outline.
            double pen_width = PEN_WIDTH * transform.A;
            var pen = new Pen(COL_AC_TEXT, pen_width);
            // The path has three subpaths: an open curve on the right that stops at (129.02,
            // 45.67), leaving a gap in its right side; an apex of three points from (44.8, 62.7)
            // over the flat top to (82.1, 62.8); and a crossbar at y 49.63. The transform is
            // applied at draw time, so the static ops stay in design coordinates between calls.
            new Path(ac, pen).TransformGeometry(transform).Draw(canvas);
        }

        protected override void DrawInverseContent(ICanvas canvas, NGraphics.Rect rect, Transform transform, Size offset, double fontSize)
        {
            // The text is centred across rect and anchored to its top edge; DrawText does the
            // final placement with transform and offset.
            Text text = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Top);
            text.Spans.Add(new TextSpan("SAC")
            {
                Font = new Font("sans-serif", fontSize)
            });

            // Drawn in COL_SD_TEXT, while the main outline uses COL_AC_TEXT.
            DrawText(canvas, rect, transform, offset, text, COL_SD_TEXT);
        }

        // AC
        static IEnumerable<PathOp> ac = new PathOp[]{
            new MoveTo(128.6543, 29.6934),
            new CurveTo(new Point(128.58163,27.8827), new Point(128.64648,25.818), new Point(128.43653,24.2608)),
            new CurveTo(new Point(128.22653,22.7035), new Point(128.38757,21.4373), new Point(127.39453,20.3487)),
            new CurveTo(new Point(126.40149,19.26005), new Point(126.38757,18.1678), new Point(122.47753,17.7286)),
            new CurveTo(new Point(118.56753,17.28935), new Point(107.89443,17.3553), new Point(103.93163,17.7129)),
            new CurveTo(new Point(99.96887,18.0706), new Point(99.87143,18.77055), new Point(98.69823,19.875)),
            new CurveTo(new Point(97.52503,20.9795), new Point(97.27293,22.264), new Point(96.89163,24.3409)),
            new CurveTo(new Point(96.51023,26.4178), new Point(96.49499,29.33915), new Point(96.41013,32.3379)),
            new CurveTo(new Point(96.32533,35.3367), new Point(96.33948,39.26335), new Point(96.38283,42.335)),
            new CurveTo(new Point(96.42613,45.4067), new Point(96.40417,48.371), new Point(96.66993,50.7696)),
            new CurveTo(new Point(96.93567,53.1681), new Point(97.00123,55.2231), new Point(97.97753,56.7276)),
            new CurveTo(new Point(98.95383,58.2321), new Point(99.96713,59.17155), new Point(102.52833,59.7979)),
            new CurveTo(new Point(105.08948,60.4242), new Point(110.21143,60.4731), new Point(113.34573,60.4864)),
            new CurveTo(new Point(116.47998,60.4997), new Point(119.22403,60.2828), new Point(121.33593,59.878)),
            new CurveTo(new Point(123.44787,59.4732), new Point(124.79748,58.9596), new Point(126.01853,58.0577)),
            new CurveTo(new Point(127.23963,57.1557), new Point(128.16213,56.5296), new Point(128.66308,54.4659)),
            new CurveTo(new Point(129.16403,52.4021), new Point(128.90393,48.6043), new Point(129.02443,45.6739)),

            new MoveTo(44.83203, 62.6856),
            new LineTo(61.11719, 16.6309),
            new LineTo(66.94333, 16.6309),
            new LineTo(82.10153, 62.8409),

            new MoveTo(49.58203, 49.6309),
            new LineTo(77.47558, 49.6309)
        };
    }
}
