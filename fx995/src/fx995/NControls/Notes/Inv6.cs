/*
 * Supplies a name Text "u" and a unit Text "kg" to AbstractNote, each a single span at the normal
 * font size for the rect, centred horizontally and aligned to the top.
 */
using NGraphics;
using NControl.Abstractions;

namespace fx995.NControls.Notes
{
	public class Inv6 : AbstractNote
	{
		protected override Text GetName (Rect rect)
		{
			var size = GetFontSizeNormal (rect);

			var name = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Top);
			name.Spans.Add(new TextSpan("u") {
				Font = new Font("sans-serif", size)
			});

			return name;
		}

		protected override Text GetUnit (Rect rect)
		{
			var size = GetFontSizeNormal (rect);

			var unit = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Top);
			unit.Spans.Add(new TextSpan("kg") {
				Font = new Font("sans-serif", size)
			});

			return unit;
		}
	}
}
