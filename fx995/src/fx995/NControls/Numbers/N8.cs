/*
 * Draws a key face from two stroked outlines stacked one above the other, mapped from a fixed
 * design box into the key's rectangle. Its inverse label is the sigma string enlarged to 1.2 times
 * fontSize, followed by an italic n at normal size.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
    public class N8 : AbstractNumberBase
    {
        /// <summary>
        /// Two closed subpaths, each with its own MoveTo and ClosePath. The upper loop runs from
        /// (71.83, 18.97) around to its bottom edge at y 39.12. The lower loop starts again at y
        /// 39.16 and circles down to y 61.80. Their shared edges lie only 0.04 to 0.12 apart, so
        /// the loops appear to touch.
        /// </summary>
        private static IEnumerable<PathOp> n8 = new PathOp[]
        {
            new MoveTo(71.82752,18.97100),
            new LineTo(100.28214,18.88185),
            new CurveTo(
                new Point(104.12374,18.88250),
                new Point(109.22614,19.50640),
                new Point(109.46824,27.64015)),
            new CurveTo(
                new Point(109.71034,35.77580),
                new Point(105.85084,39.12355),
                new Point(102.00867,39.12355)),
            new LineTo(69.53327,39.12355),
            new CurveTo(
                new Point(65.69178,39.12355),
                new Point(62.46878,35.76760),
                new Point(62.62149,27.81544)),
            new CurveTo(
                new Point(62.77408,19.85930),
                new Point(67.98719,18.97100),
                new Point(71.82752,18.97100)),
            new ClosePath(),
            new MoveTo(69.63221,39.15600),
            new LineTo(102.69989,39.24260),
            new CurveTo(
                new Point(108.58121,42.26625),
                new Point(110.32612,42.97840),
                new Point(110.13938,50.27300)),
            new CurveTo(
                new Point(109.95114,57.56870),
                new Point(109.09192,60.48610),
                new Point(102.69989,61.80250)),
            new LineTo(69.15012,61.80250),
            new CurveTo(
                new Point(64.62491,60.52200),
                new Point(61.87912,59.78530),
                new Point(61.96122,50.27300)),
            new CurveTo(
                new Point(62.04261,40.75400),
                new Point(65.22016,42.08120),
                new Point(69.63221,39.15600)),
            new ClosePath(),
        };

        protected override void DrawMainGraphics( ICanvas canvas,Rect rect )
        {
            // Same design box as N0, N4 and N7; both loops lie between x 61.9 and 110.4, well
            // inside it.
            var width = 171.77954;
            var height = 84.188965;
            var transform = Transform.AspectFillRect(
                new Rect(0, 0, width, height),
                rect);
            var penWidth = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, penWidth);

            // The null brush leaves both loops unfilled, so only their outlines are stroked.
            var path = new Path(n8, pen,null);
            path = path.TransformGeometry(transform);
            path.Draw(canvas);
        }

        protected override void DrawInverseContent( ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize )
        {
            // Only the sigma span is enlarged: fsn is 1.2 times fontSize (20 gives 24), while the
            // " n" span stays at fontSize.
            var fsn = fontSize * 1.2;
            var sigma = UnicodeToString("3c3");
            var text = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Middle, null, null);
            text.Spans.Add(new TextSpan(sigma)
            {
                Font = new Font(
                    family: "sans-serif",
                    size: fsn,
                    typefaces: Typefaces.None,
                    attributes: FontAttribute.None )
                {
                    SpecifiedTypeface = this.GetTypefaceRegular()
                }
            });
            // Italic n at normal size; the leading space separates it from the sigma span.
            text.Spans.Add(new TextSpan(" n")
            {
                Font = new Font(
                    family: "sans-serif",
                    size: fontSize,
                    typefaces: Typefaces.None,
                    attributes: FontAttribute.None)
                {
                    SpecifiedTypeface = this.GetTypefaceItalic()
                }
            });
            DrawText(canvas, rect, transform, offset, text, COL_SD_TEXT);
        }
    }
}
