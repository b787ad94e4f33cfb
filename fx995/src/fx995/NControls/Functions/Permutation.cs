/*
 * Overrides only the inverse face, spelling n, P and r as three spans of one centred baseline text
 * in COL_FUNC_TEXT. The main drawing stays with the base class.
 */
using NGraphics;

namespace fx995.NControls.Functions
{
	public class Permutation : AbstractFunctionBase
	{
		public Permutation () : base ()
		{
			HasCapitalLetter = true;
			// Zero alpha in FromRGB makes the main background fully transparent.
			MainBackgroundColor = Color.FromRGB (0.0, 0.0, 0.0, 0.0);
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			var elem = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Baseline);
			elem.Spans.Add(new TextSpan("n"){ Font = new Font ("sans-serif", fontSize, Typefaces.Italic, FontAttribute.Italic) {
					SpecifiedTypeface = GetTypefaceItalic () } });
			// The middle letter is regular, and the outer letters use the italic typeface from
			// GetTypefaceItalic.
			elem.Spans.Add(new TextSpan("P"){ Font = new Font ("sans-serif", fontSize, Typefaces.Regular) });
			elem.Spans.Add(new TextSpan("r"){ Font = new Font ("sans-serif", fontSize, Typefaces.Italic, FontAttribute.Italic) {
					SpecifiedTypeface = GetTypefaceItalic () } });
			DrawText (canvas, rect, transform, offset, elem, COL_FUNC_TEXT);
		}
	}
}
