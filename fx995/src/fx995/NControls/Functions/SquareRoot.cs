/*
 * Builds the square-root key. The radical sign is drawn as a stroked polyline in the main area
 * instead of as text. The strip shows an italic "x" with a superscript "2" at 60% size, and "AND"
 * is the logic label.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Functions
{
    public class SquareRoot : AbstractFunctionBase
    {
       
        /// <summary>
        /// Polyline points in a 163.2756 × 73.98419 design space. The array is static, so all
        /// instances share it.
        /// </summary>
        private static IEnumerable<PathOp> squareroot = new PathOp[]
        {
              new MoveTo (49.64256, 40.1914),
              new LineTo (59.3955, 50.73825),
              new LineTo (64.94725, 50.73825),
              new LineTo (78.3037, 23.24606),
              new LineTo (106.93162, 23.24606)
        };

        public SquareRoot() : base()
        {
            LogicText = "AND";
        }

        protected override void DrawMainGraphics(ICanvas canvas, Rect rect)
        {
            double width = 163.2756;
            double height = 73.98419;

            // AspectFillRect scales the design box uniformly to fill the main rectangle, so the
            // sign keeps its shape at any key size.
            var transform = Transform.AspectFillRect(new Rect(0, 0, width, height), rect);

            // The stroke width scales with the transform's horizontal factor. Example: at scale 2,
            // the width is 7.37 × 2 = 14.74.
            double lineWidth = 7.37 * transform.A;
            var pen = new Pen(COL_TEXT, lineWidth);

            var path = new Path(squareroot, pen);

            path.TransformGeometry(transform).Draw(canvas);
        }

        protected override void DrawInverseContent(ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
        {
            // A smaller ratio than the 0.7 used for the e exponent on the ln key.
            double expFontSize = fontSize * 0.6;

            var text = new Text(rect, alignment: TextAlignment.Left, verticalAlignment: TextVerticalAlignment.Center);
            text.Spans.Add(new TextSpan("x")
            {
                Font = new Font("serif", fontSize)
                {
                    SpecifiedTypeface = GetTypefaceItalic()
                }
            });

            text.Spans.Add(new TextSpan(" 2")
            {
                Font = new Font("serif", expFontSize, Typefaces.Regular, FontAttribute.Superscript)
                {
                    SpecifiedTypeface = GetTypefaceRegular()
                }
            });

            DrawText(canvas, rect, transform, offset, text, COL_FUNC_TEXT);
        }
       
       
    }
}
