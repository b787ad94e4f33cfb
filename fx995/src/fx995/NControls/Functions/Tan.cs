/*
 * Draws "tan" as a centred COL_TEXT label on the main face. On the inverse face it draws "tan"
 * plus a bold suffix at 60% size, left-aligned in COL_FUNC_TEXT, and it sets LogicText to "F".
 */
using NGraphics;

namespace fx995.NControls.Functions
{
	public class Tan : AbstractFunctionBase
	{
		public Tan () : base ()
		{
			HasCapitalLetter = true;
			LogicText = "F";
		}

		protected override void DrawMainContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			var elem = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Baseline);
			elem.Spans.Add(new TextSpan("tan"){ Font = new Font ("sans-serif", fontSize) });
			DrawText (canvas, rect, transform, offset, elem, COL_TEXT);
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			var minusStr = UnicodeToString ("2212");
			// For example, fontSize 15 gives a suffix size of 9, while "tan" itself keeps 15.
			var fontSizeSmaller = fontSize * 0.6;
			var elem = new Text (rect, TextAlignment.Left, TextVerticalAlignment.Baseline);
			elem.Spans.Add(new TextSpan("tan"){Font = new Font ("sans-serif", fontSize) });
			elem.Spans.Add(new TextSpan($" {minusStr}1"){Font = new Font ("sans-serif", fontSizeSmaller, Typefaces.Regular, FontAttribute.Bold) });
			DrawText (canvas, rect, transform, offset, elem, COL_FUNC_TEXT);
		}
	}
}
