/*
 * Draws the exponent key: three stroked letters from a static path in a 171.78 by 84.19 design
 * box, with one enlarged italic character as the inverse content. The path is scaled into the
 * control's rect by an aspect-fill transform. The pen width is PEN_WIDTH times that transform's
 * scale. The inverse label is a single span whose character comes from a code-point string and
 * which is drawn through the base class's DrawText.
 */
using System.Collections.Generic;
using NGraphics;

using fx995.Models;

namespace fx995.NControls.Numbers
{
    public class Exp : AbstractNumberBase
    {
        protected override void DrawMainGraphics(ICanvas canvas, NGraphics.Rect rect)
        {
            // Same design box as AllClear and N6, so these keys share proportions when they sit
            // side by side.
            double w = 171.77954, h = 84.188965;
            Transform transform = Transform.AspectFillRect(new Rect(0, 0, w, h), rect);
            // With transform.A = 2 the stroke is twice PEN_WIDTH, keeping its weight relative to
            // the scaled letters.
            double pen_width = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, pen_width);
            // The first letter is three open strokes plus a separate middle bar at y 39.45. The
            // middle letter is four separate diagonals that meet near (84 to 86, 39.5) rather than
            // two crossing lines. The last is a stem at x 117.5 and a bowl from y 19.54 back to y
            // 43.66. All subpaths share one pen, so their order in the array does not change the
            // result.
            new Path(exp, pen).TransformGeometry(transform).Draw(canvas);
        }

        protected override void DrawInverseContent(ICanvas canvas, NGraphics.Rect rect, Transform transform, Size offset, double fontSize)
        {
            // The character is drawn at 1.2 times the size given, for example 12 when fontSize is
            // 10.
            double large = fontSize * 1.2;

            string pi = UnicodeToString("3c0");

            Text text = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Top);

            // The italic typeface comes from GetTypefaceItalic and is set on the font, so it
            // applies only to this span.
            text.Spans.Add(new TextSpan(pi)
            {
                Font = new Font("sans-serif", large)
                {
                    SpecifiedTypeface = GetTypefaceItalic()
                }
            });

            // Uses COL_TEXT, the same colour as the main letters, rather than COL_SD_TEXT.
            DrawText(canvas, rect, transform, offset, text, COL_TEXT);

        }

        // EXP
        static IEnumerable<PathOp> exp = new PathOp[]{
            new MoveTo(57.5194, 19.1119),
            new LineTo(28.60437, 19.1119),
            new LineTo(28.60437, 61.86),
            new LineTo(57.62195, 61.86),

            new MoveTo(101.2284, 16.1178),
            new LineTo(86.23523, 40.5895),

            new MoveTo(117.4989, 65.6315),
            new LineTo(117.4989, 16.3775),

            new MoveTo(28.4989, 39.4537),
            new LineTo(56.369, 39.4537),

            new MoveTo(83.99206, 39.5377),
            new LineTo(67.4989, 65.5094),

            new MoveTo(68.2489, 16.1588),
            new LineTo(84.24206, 39.8805),

            new MoveTo(86.42078, 39.4986),
            new LineTo(102.91394, 65.4703),

            new MoveTo(117.4989, 19.5377),
            new CurveTo(new Point(124.2541,19.6006), new Point(133.42706,19.5703), new Point(137.76648,19.7262)),
            new CurveTo(new Point(142.1059,19.8821), new Point(142.03387,19.7502), new Point(143.53796,20.4732)),
            new CurveTo(new Point(145.04205,21.1963), new Point(146.0974,22.3127), new Point(146.79187,24.065)),
            new CurveTo(new Point(147.48633,25.8174), new Point(147.6602,28.6019), new Point(147.70495,30.9879)),
            new CurveTo(new Point(147.7497,33.3739), new Point(147.6165,36.4858), new Point(147.06042,38.3824)),
            new CurveTo(new Point(146.50433,40.279), new Point(145.83063,41.4715), new Point(144.36804,42.3687)),
            new CurveTo(new Point(142.90546,43.266), new Point(142.7602,43.5506), new Point(138.28406,43.7662)),
            new CurveTo(new Point(133.8079,43.9818), new Point(124.4331,43.6972), new Point(117.50867,43.6627))
        };
    }
}
