/*
 * Draws a key's labels. The main face is one centred, baseline-aligned text of four italic serif
 * spans; the inverse face is a single span. Both go through the inherited DrawText, the first in
 * COL_TEXT and the second in COL_FUNC_TEXT.
 */
using NGraphics;

namespace fx995.NControls.Functions
{
	public class Fraction : AbstractFunctionBase
	{
		public Fraction () : base ()
		{
			HasCapitalLetter = true;
			LogicText = "A";
		}

		protected override void DrawMainContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			// Every span after the first uses this reduced size, so fontSize 20 gives 16 for " b",
			// "/" and "c".
			var fontSizeSmaller = fontSize * 0.8;
			var elem = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Baseline);
			elem.Spans.Add(new TextSpan("a"){Font = new Font ("serif", fontSize, Typefaces.Italic) {
					SpecifiedTypeface = GetTypefaceItalic () } });
			elem.Spans.Add(new TextSpan(" b"){Font = new Font ("serif", fontSizeSmaller, Typefaces.Italic, FontAttribute.Bold) {
					SpecifiedTypeface = GetTypefaceItalic () } });
			elem.Spans.Add(new TextSpan("/"){Font = new Font ("serif", fontSizeSmaller, Typefaces.Italic) {
					SpecifiedTypeface = GetTypefaceItalic () } });
			elem.Spans.Add(new TextSpan("c"){Font = new Font ("serif", fontSizeSmaller, Typefaces.Italic, FontAttribute.Italic) {
					SpecifiedTypeface = GetTypefaceItalic () } });
			DrawText (canvas, rect, transform, offset, elem, COL_TEXT);
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			// Unlike the main face, this label is left-aligned and vertically centred rather than
			// baseline-aligned.
			var elem = new Text (rect, TextAlignment.Left, TextVerticalAlignment.Center);
			elem.Spans.Add(new TextSpan("d/c"){ Font = new Font ("serif", fontSize, Typefaces.Italic) {
					SpecifiedTypeface = GetTypefaceItalic () } });
			DrawText (canvas, rect, transform, offset, elem, COL_FUNC_TEXT);
		}
	}
}
