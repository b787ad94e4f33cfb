/*
 * Gives an italic "e" as the name and a plain, normal-size "C" as the unit, both top-centred in
 * the rect.
 */
using NGraphics;
using NControl.Abstractions;

namespace fx995.NControls.Notes
{
	public class Inv4 : AbstractNote
	{
		protected override Text GetName (Rect rect)
		{
			// The name is 1.3 times the normal size; a normal size of 10 gives 13.
			var size = GetFontSizeNormal (rect) * 1.3;

			var name = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Top);
			// Sets the typeface from GetTypefaceItalic explicitly, on top of the Typefaces.Italic
			// style.
			name.Spans.Add(new TextSpan("e") {
				Font = new Font("sans-serif", size, Typefaces.Italic) { SpecifiedTypeface = GetTypefaceItalic() }
			});

			return name;
		}

		protected override Text GetUnit (Rect rect)
		{
			var size = GetFontSizeNormal (rect);

			var unit = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Top);
			unit.Spans.Add(new TextSpan("C") {
				Font = new Font("sans-serif", size)
			});

			return unit;
		}
	}
}
