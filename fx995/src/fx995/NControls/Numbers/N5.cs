using System.Collections.Generic;
using NGraphics;

using fx995.Models;

namespace fx995.NControls.Numbers
{
    /// <summary>
    /// Digit key whose inverse face shows a sigma followed by an italic x.
    /// </summary>
    public class N5 : AbstractNumberBase
    {
        protected override void DrawMainGraphics(ICanvas canvas, NGraphics.Rect rect)
        {
            // The n5 coordinates belong to this canvas. Changing w or h rescales and shifts the
            // digit.
            double w = 171.77954, h = 84.188965;
            Transform transform = Transform.AspectFillRect(new Rect(0, 0, w, h), rect);
            // The pen scales with the transform so strokes keep their weight relative to the
            // digit.
            double pen_width = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, pen_width);
            // The path holds the bowl first, then the top bar and stem as a second subpath, and is
            // stroked only.
            new Path(n5, pen).TransformGeometry(transform).Draw(canvas);
        }

        protected override void DrawInverseContent(ICanvas canvas, NGraphics.Rect rect, Transform transform, Size offset, double fontSize)
        {
            // Converted from a hex code point string.
            string sigma = UnicodeToString("3a3");

            // The text is pinned to the top of rect rather than centred.
            Text text = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Top);
            text.Spans.Add(new TextSpan(sigma)
            {
                Font = new Font("sans-serif", fontSize)
                {
                    SpecifiedTypeface = GetTypefaceRegular()
                }
            });
            text.Spans.Add(new TextSpan(" x")
            {
                Font = new Font("sans-serif", fontSize)
                {
                    SpecifiedTypeface = GetTypefaceItalic()
                }
            });

            // Both spans share one size and differ only in typeface.
            DrawText(canvas, rect, transform, offset, text, COL_SD_TEXT);
        }

        // 5
        static IEnumerable<PathOp> n5 = new PathOp[]{
            new MoveTo(62.21112, 49.8507),
            new CurveTo(new Point(62.6016,52.847), new Point(62.1697,56.7544), new Point(63.38266,58.8407)),
            new CurveTo(new Point(64.5956,60.927), new Point(65.76324,61.7384), new Point(69.48956,62.3701)),
            new CurveTo(new Point(73.21588,63.0018), new Point(80.04474,62.6961), new Point(85.74286,62.6315)),
            new CurveTo(new Point(91.44098,62.567), new Point(99.8421,62.7034), new Point(103.68164,61.9826)),
            new CurveTo(new Point(107.52118,61.2618), new Point(107.74026,60.4521), new Point(108.7824,58.306)),
            new CurveTo(new Point(109.82455,56.1599), new Point(109.98016,52.0948), new Point(109.93515,49.1048)),
            new CurveTo(new Point(109.89014,46.1148), new Point(109.70255,42.5035), new Point(108.5123,40.3641)),
            new CurveTo(new Point(107.32205,38.2247), new Point(106.12244,37.0882), new Point(102.79297,36.2668)),
            new CurveTo(new Point(99.4635,35.4454), new Point(93.2849,35.528), new Point(88.53345,35.4349)),
            new CurveTo(new Point(83.78198,35.3418), new Point(77.88522,35.3689), new Point(74.28125,35.7082)),
            new CurveTo(new Point(70.67728,36.0476), new Point(68.6663,36.7083), new Point(66.90744,37.471)),
            new CurveTo(new Point(65.1486,38.2337), new Point(64.78705,39.3471), new Point(63.72702,40.2851)),

            new MoveTo(113.4819, 19.8753),
            new LineTo(63.42624,19.8753),
            new LineTo(62.7481,43.4637)
        };
    }
}
