/*
 * Draws the decimal-mark key: a filled period or comma chosen from the current setting, plus a
 * two-span text label as inverse content. DrawMainGraphics asks GetDecimalMark for the shape, then
 * scales it from a 171.78 by 84.19 design box into the rect. Both shapes are filled with COL_TEXT
 * and have no pen, so no stroke width is computed.
 */
using NGraphics;

using fx995.Models;

namespace fx995.NControls.Numbers
{
    public class Period : AbstractNumberBase
    {
        protected override void DrawInverseContent(ICanvas canvas, NGraphics.Rect rect, Transform transform, Size offset, double fontSize)
        {
            // For example, a fontSize of 20 gives 18 for the second span.
            double small = fontSize * 0.9;

            string mk = UnicodeToString("266f"); // 点 単体では表示できない文字なので、#をフォントアイコンに変更して表現している

            Text text = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Top);
            text.Spans.Add(new TextSpan("RAN")
            {
                Font = new Font("sans-serif", fontSize)
            });
            // The second span is bold and smaller than the 'RAN' span that precedes it, and it is
            // drawn directly after it in the same line.
            text.Spans.Add(new TextSpan("#")
            {
                Font = new Font("sans-serif", small, Typefaces.Regular, FontAttribute.Bold)
            });

            // Uses COL_FUNC_TEXT, unlike the other keys' labels.
            DrawText(canvas, rect, transform, offset, text, COL_FUNC_TEXT);
        }

        protected override void DrawMainGraphics(ICanvas canvas, NGraphics.Rect rect)
        {
            double w = 171.77954, h = 84.18898;
            Transform transform = Transform.AspectFillRect(new Rect(0, 0, w, h), rect);

            // The setting is read on every draw, so a change shows on the next redraw without
            // rebuilding the control.
            Element period = GetDecimalMark();

            // The filled shape needs only the geometry transform; there is no pen to scale.
            period.TransformGeometry(transform).Draw(canvas);
        }

        private Element GetDecimalMark()
        {
            if (SettingModel.IsDecimalMarkPeriod)
            {
                return GetPeriod();
            }
            else
            {
                return GetComma();
            }

        }

        /// <summary>
        /// A 12.76 square at (80.16, 30.56) with no pen, so it is filled only.
        /// </summary>
        private Element GetPeriod()
        {
            var brush = new SolidBrush(COL_TEXT);
            return new Rectangle(new Point(80.1616, 30.5613), new Size(12.755906, 12.755906), null, brush);
        }

        /// <summary>
        /// The same square as GetPeriod, extended by a tail point at (77.33, 52.67) below and left
        /// of its lower-left corner; ClosePath joins it back to the start so the brush fills square
        /// and tail together.
        /// </summary>
        private Element GetComma()
        {
            var brush = new SolidBrush(COL_TEXT);
            return new Path(new PathOp[]{
            new MoveTo(92.91734,43.3171),
            new LineTo(92.9175,43.3171),
            new LineTo(92.9175,30.5612),
            new LineTo(80.1616,30.5612),
            new LineTo(80.1616,43.317),
            new LineTo(80.16156,43.317),
            new LineTo(77.3269,52.6714),
            new ClosePath()
        }, null, brush);
        }
    }

}
