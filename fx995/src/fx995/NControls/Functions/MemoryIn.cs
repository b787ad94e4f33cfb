/*
 * Draws a key's labels: "M in" centred on the baseline as the main face, and the spans "1/" and
 * "x" as the inverse face. HasCapitalLetter is set explicitly to false.
 */
using NGraphics;

namespace fx995.NControls.Functions
{
	public class MemoryIn : AbstractFunctionBase
	{
		public MemoryIn () : base ()
		{
			HasCapitalLetter = false;
		}

		protected override void DrawMainContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			var elem = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Baseline);
			elem.Spans.Add(new TextSpan("M in"){ Font = new Font ("sans-serif", fontSize) });
			DrawText (canvas, rect, transform, offset, elem, COL_TEXT);
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			// The "1/" prefix is drawn in sans-serif at 80% size, while "x" keeps the full size in
			// italic serif. For example, fontSize 20 gives 16 for the prefix.
			var fontSizeSmaller = fontSize * 0.8;
			// Vertical centring here differs from the baseline alignment used on the main face.
			var elem = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Center);
			elem.Spans.Add(new TextSpan("1/"){ Font = new Font ("sans-serif", fontSizeSmaller) });
			elem.Spans.Add(new TextSpan("x"){ Font = new Font ("serif", fontSize, Typefaces.Italic) {
					SpecifiedTypeface = GetTypefaceItalic () } });
			DrawText (canvas, rect, transform, offset, elem, COL_FUNC_TEXT);
		}
	}
}
