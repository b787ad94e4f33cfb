/*
 * Draws a key face from a static open polyline, stroked only and scaled from a design box into the
 * key's rectangle. For the inverse content it builds one centred text from three spans: the sigma
 * string in the regular typeface, an italic x, and a smaller trailing 2.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
    public class N4 : AbstractNumberBase
    {
        /// <summary>
        /// Open stroke of five segments: a bar at y 52.23 from x 110.69 left to 55.5, a short rise
        /// to y 45.25, a diagonal to (91.20, 19.27), a step right to x 97.68, then a drop to y
        /// 65.58.
        /// </summary>
        private static IEnumerable<PathOp> n4 = new PathOp[]
        {
            new MoveTo(110.69336,52.2349),
            new LineTo(55.5,52.2349),
            new LineTo(55.5,45.2495),
            new LineTo(91.20508,19.269),
            new LineTo(97.68066,19.269),
            new LineTo(97.68066,65.5757),
        };

        protected override void DrawMainGraphics( ICanvas canvas,Rect rect )
        {
            var width = 171.77954;
            var height = 84.188965;
            var transform = Transform.AspectFillRect(
                new Rect(0, 0, width, height),
                rect);
            // Scales the pen by the transform's horizontal factor A so the stroke keeps its
            // proportion to the glyph.
            var penWidth = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, penWidth);

            var path = new Path(n4, pen,null);
            path = path.TransformGeometry(transform);
            path.Draw(canvas);
        }

        protected override void DrawInverseContent( ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize )
        {
            // Size for the trailing 2 span: 70% of fontSize, so a fontSize of 20 gives 14.
            var fsn = fontSize * 0.7;
            var sigma = UnicodeToString("3a3");
            var text = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Middle, null, null);
            text.Spans.Add(new TextSpan(sigma)
            {
                Font = new Font(
                    family: "sans-serif",
                    size: fontSize,
                    typefaces: Typefaces.None,
                    attributes: FontAttribute.None )
                {
                    SpecifiedTypeface = this.GetTypefaceRegular()
                }
            });
            // The leading space separates the italic x from the sigma span before it.
            text.Spans.Add(new TextSpan(" x")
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
            // The smaller span requests SansSerif and Bold but also specifies the italic typeface;
            // its leading space separates it from x.
            text.Spans.Add(new TextSpan(" 2")
            {
                Font = new Font(
                    family: "sans-serif",
                    size: fsn,
                    typefaces: Typefaces.SansSerif,
                    attributes: FontAttribute.Bold)
                {
                    SpecifiedTypeface = this.GetTypefaceItalic()
                }
            });

            // All three spans share one Text, so the centring applies to the whole line rather
            // than to each span.
            DrawText(canvas, rect, transform, offset, text, COL_SD_TEXT);
        }
    }
}
