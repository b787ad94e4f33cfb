/*
 * Builds the ln key. The main area shows "ln". The strip shows an italic serif "e" followed by a
 * superscript " x" at 70% of the strip font size, with "XOR" as the logic label in the strip's
 * corner.
 */
using NGraphics;

namespace fx995.NControls.Functions
{
    public class Ln : AbstractFunctionBase
    {

        public Ln() : base()
        {
            // Setting this false selects the 0.85 ratio for the strip font in the base class.
            HasCapitalLetter = false;
            LogicText = "XOR";
        }

        protected override void DrawMainContent(ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
        {
           
            var text = new Text(rect, alignment: TextAlignment.Center, verticalAlignment: TextVerticalAlignment.Bottom);
            text.Spans.Add(new TextSpan("ln")
            {
                Font = new Font("sans-serif", fontSize)
            });

            DrawText(canvas, rect, transform, offset, text, COL_TEXT);

        }

        protected override void DrawInverseContent(ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
        {
            // Example: if the strip font is 20, the exponent is 14.
            double expFontSize = fontSize * 0.7;


            var text = new Text(rect, alignment: TextAlignment.Left, verticalAlignment: TextVerticalAlignment.Center);
            text.Spans.Add(new TextSpan("e")
            {
                Font = new Font("serif", fontSize)
                {
                    SpecifiedTypeface = GetTypefaceItalic()
                }
            });

            text.Spans.Add(new TextSpan(" x")
            {
                Font = new Font("serif", expFontSize, Typefaces.Oblique, FontAttribute.Superscript)
                {
                    SpecifiedTypeface = GetTypefaceItalic()
                }
            });

            DrawText(canvas, rect, transform, offset, text, COL_FUNC_TEXT);
        }

    }
}
