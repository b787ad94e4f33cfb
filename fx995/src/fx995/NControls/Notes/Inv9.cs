/*
 * Returns the name "Vm" and a four-span unit: "m" with a superscript "3", then "mol" with a
 * superscript "-1". Spans are added in reading order, and each exponent uses the smaller super
 * size and the superscript attribute.
 */
using NGraphics;
using NControl.Abstractions;

namespace fx995.NControls.Notes
{
	public class Inv9 : AbstractNote
	{
		protected override Text GetName (Rect rect)
		{
			var size = GetFontSizeNormal (rect);

			var name = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Top);
			name.Spans.Add(new TextSpan("Vm") {
				Font = new Font("sans-serif", size)
			});

			return name;
		}

		protected override Text GetUnit (Rect rect)
		{
			var size = GetFontSizeNormal (rect);
			var size2 = GetFontSizeSuper (rect);

			var unit = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Top);
			unit.Spans.Add(new TextSpan("m") {
				Font = new Font("sans-serif", size)
			});
			unit.Spans.Add(new TextSpan("3") {
				Font = new Font("sans-serif", size2, Typefaces.Regular, FontAttribute.Superscript)
			});
			unit.Spans.Add(new TextSpan("mol") {
				Font = new Font("sans-serif", size)
			});
			unit.Spans.Add(new TextSpan("-1") {
				Font = new Font("sans-serif", size2, Typefaces.Regular, FontAttribute.Superscript)
			});

			return unit;
		}
	}
}
