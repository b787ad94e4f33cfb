/*
 * Draws a key labelled "ON" in COL_TEXT. The constructor switches off the base class's option and
 * logic parts, so this class overrides only the main content.
 */
using NGraphics;

namespace fx995.NControls.Functions
{
	public class On : AbstractFunctionBase
	{
		public On ()
		{
			HasOption = false;
			HasLogic = false;
		}

		protected override void DrawMainContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			Text onText = new Text (rect);
			onText.Spans.Add (new TextSpan ("ON") {
				Font = new Font ("sans-serif", fontSize)
			});
			DrawText (canvas, rect, transform, offset, onText, COL_TEXT);	
		}
	}
}
