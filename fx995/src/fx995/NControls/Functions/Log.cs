/*
 * Draws the face of a key whose main label is the word "log" and whose inverse label is "10" with
 * a superscript italic x. Both labels are built as NGraphics Text spans and handed to the base
 * class's DrawText, and the constructor sets two base-class flags before any drawing happens.
 */
using NGraphics;

namespace fx995.NControls.Functions
{
	public class Log : AbstractFunctionBase
    {
        public Log()
        {
            HasCapitalLetter = true;
            LogicText = "OR";
        }

        protected override void DrawMainContent(ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
        {
            Text logText = new Text (rect);
            logText.Spans.Add (new TextSpan ("log") {
                Font = new Font ("sans-serif", fontSize)
            });
            DrawText (canvas, rect, transform, offset, logText, COL_TEXT);	
        }

        protected override void DrawInverseContent(ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
        {
			// The exponent is set slightly smaller than the base, so with fontSize 20 the "x" is
			// drawn at 19.
			double xFontSize = fontSize * 0.95;
            // Left and bottom alignment keep the "10" on the baseline so that the superscript span
            // can rise after it.
            Text logText = new Text (rect, TextAlignment.Left, TextVerticalAlignment.Bottom);
            logText.Spans.Add (new TextSpan ("10") {
                Font = new Font ("sans-serif", fontSize)
            });
            // The leading space separates the exponent from the "10". The serif family paired with
            // the italic typeface makes this x match the other italic x glyphs drawn in this
            // project.
            logText.Spans.Add (new TextSpan (" x") {
				Font = new Font ("serif", xFontSize, Typefaces.Italic, FontAttribute.Superscript) {
					SpecifiedTypeface = GetTypefaceItalic ()
				}
            });
            DrawText (canvas, rect, transform, offset, logText, COL_FUNC_TEXT);	
        }
    }
}
