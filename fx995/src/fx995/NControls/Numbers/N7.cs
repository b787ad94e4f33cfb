/*
 * Draws a key face from a static open polyline, stroked only and scaled from a design box into the
 * key's rectangle. Its inverse label is an italic x followed by the overline string in the regular
 * typeface, both enlarged relative to fontSize.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
    public class N7 : AbstractNumberBase
    {
        /// <summary>
        /// Open stroke of three segments: a top bar at y 19.60 from x 56.51 to 108.43, a short drop
        /// to y 25.54, then a long diagonal down and left to (71.56, 66.08).
        /// </summary>
        private static IEnumerable<PathOp> n7 = new PathOp[]
        {
            new MoveTo(56.50635,19.5976),
            new LineTo(108.42529,19.5976),
            new LineTo(108.42529,25.5351),
            new LineTo(71.56201,66.0849),
        };

        protected override void DrawMainGraphics( ICanvas canvas,Rect rect )
        {
            var width = 171.77954;
            var height = 84.188965;
            var transform = Transform.AspectFillRect(
                new Rect(0, 0, width, height),
                rect);
            // Scales the pen by the transform's horizontal factor A so the stroke matches the
            // scaled path.
            var penWidth = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, penWidth);

            var path = new Path(n7, pen,null);
            path = path.TransformGeometry(transform);
            path.Draw(canvas);
        }

        protected override void DrawInverseContent( ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize )
        {
            // Both spans use fsn, which is 1.2 times fontSize, so a fontSize of 20 gives 24.
            var fsn = fontSize * 1.2;
            var overline = UnicodeToString("305");
            var text = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Middle, null, null);
            text.Spans.Add(new TextSpan("x")
            {
                Font = new Font(
                    family: "sans-serif",
                    size: fsn,
                    typefaces: Typefaces.None,
                    attributes: FontAttribute.None )
                {
                    SpecifiedTypeface = this.GetTypefaceItalic()
                }
            });

            // The overline string is a separate span after x, at the same size, but in the regular
            // typeface instead of the italic one.
            text.Spans.Add(new TextSpan(overline)
            {
                Font = new Font(
                    family: "sans-serif",
                    size: fsn,
                    typefaces: Typefaces.None,
                    attributes: FontAttribute.None)
                {
                    SpecifiedTypeface = this.GetTypefaceRegular()
                }
            });

            // Drawn in COL_SD_TEXT; DrawText applies the caller's transform and offset to the
            // centred text.
            DrawText(canvas, rect, transform, offset, text, COL_SD_TEXT);
        }
    }
}
