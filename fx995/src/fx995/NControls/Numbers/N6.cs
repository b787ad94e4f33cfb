/*
 * Draws a digit key as one continuous stroked curve in a 171.78 by 84.19 design box, with an
 * italic letter as its inverse content. The curve is scaled into the control's rect by an
 * aspect-fill transform. The pen width is PEN_WIDTH times the transform's horizontal scale.
 * DrawInverseContent builds a single span at 1.2 times the given font size and draws it in
 * COL_SD_TEXT through the base class's DrawText.
 */
using System.Collections.Generic;
using NGraphics;

using fx995.Models;

namespace fx995.NControls.Numbers
{
    public class N6 : AbstractNumberBase
    {
        protected override void DrawMainGraphics(ICanvas canvas, NGraphics.Rect rect)
        {
            // This digit uses the shorter 84.19 box, unlike N2 and N3, so its scale differs from
            // theirs in a rect of the same size.
            double w = 171.77954, h = 84.188965;
            Transform transform = Transform.AspectFillRect(new Rect(0, 0, w, h), rect);
            // For example, A = 0.25 gives a quarter of PEN_WIDTH.
            double pen_width = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, pen_width);
            // A single subpath starts at the upper right (107.32, 30.84) and runs over the top and
            // down the left side. It then runs along the bottom and up the right, back inward
            // along y 38.5, and ends at (61.81, 45.09) on the left side, closing the lower loop
            // without a ClosePath.
            new Path(n6, pen).TransformGeometry(transform).Draw(canvas);
        }

        protected override void DrawInverseContent(ICanvas canvas, NGraphics.Rect rect, Transform transform, Size offset, double fontSize)
        {
            // Enlarged to 1.2 times the given size, for example 14.4 when fontSize is 12.
            double large = fontSize * 1.2;

            Text text = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Top);
            // The typeface is set on this span's font, so only this letter is italic.
            text.Spans.Add(new TextSpan("n")
            {
                Font = new Font("sans-serif", large)
                {
                    SpecifiedTypeface = GetTypefaceItalic()
                }
            });

            // Uses the secondary colour, matching AllClear's label.
            DrawText(canvas, rect, transform, offset, text, COL_SD_TEXT);
        }

        // 6
        static IEnumerable<PathOp> n6 = new PathOp[]{
            new MoveTo(107.32263, 30.8405),
            new CurveTo(new Point(107.28343,29.6882), new Point(107.32336,28.646), new Point(107.20508,27.383)),
            new CurveTo(new Point(107.08679,26.1201), new Point(107.48173,24.4582), new Point(106.61285,23.262)),
            new CurveTo(new Point(105.74396,22.0659), new Point(105.45758,20.8532), new Point(101.99103,20.2055)),
            new CurveTo(new Point(98.52447,19.5578), new Point(91.43603,19.3903), new Point(85.81146,19.3752)),
            new CurveTo(new Point(80.18689,19.3601), new Point(72.07941,19.321), new Point(68.24005,20.1143)),
            new CurveTo(new Point(64.40069,20.9077), new Point(63.86536,21.783), new Point(62.77293,24.1359)),
            new CurveTo(new Point(61.68053,26.4888), new Point(61.78979,29.1641), new Point(61.68506,34.2332)),
            new CurveTo(new Point(61.58033,39.3023), new Point(61.04493,50.0856), new Point(62.14453,54.5537)),
            new CurveTo(new Point(63.24413,59.0217), new Point(64.375,59.8252), new Point(68.2832,61.044)),
            new CurveTo(new Point(72.19141,62.2629), new Point(79.91303,61.925), new Point(85.59593,61.8674)),
            new CurveTo(new Point(91.27887,61.8098), new Point(98.80578,61.6709), new Point(102.38397,60.6983)),
            new CurveTo(new Point(105.96216,59.7258), new Point(106.21808,58.4585), new Point(107.06713,56.0319)),
            new CurveTo(new Point(107.9162,53.6054), new Point(107.87733,48.7276), new Point(107.47893,46.1381)),
            new CurveTo(new Point(107.08057,43.5487), new Point(106.37983,41.7291), new Point(104.67663,40.4934)),
            new CurveTo(new Point(102.97343,39.2576), new Point(100.53033,39.0561), new Point(97.25897,38.7229)),
            new CurveTo(new Point(93.98761,38.3896), new Point(89.12347,38.4803), new Point(85.04639,38.4935)),
            new CurveTo(new Point(80.9693,38.5067), new Point(75.8634,38.4099), new Point(72.79393,38.802)),
            new CurveTo(new Point(69.72449,39.194), new Point(68.45776,39.7982), new Point(66.62793,40.8459)),
            new CurveTo(new Point(64.79809,41.8936), new Point(63.41827,43.6749), new Point(61.81373,45.0892))


        };
    }
}
