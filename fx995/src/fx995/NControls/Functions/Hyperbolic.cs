/*
 * Draws only a main face reading "hyp" in sans-serif with COL_TEXT and sets LogicText to "C".
 * Unlike every other key in these files, it never assigns HasCapitalLetter.
 */
using NGraphics;

namespace fx995.NControls.Functions
{
	public class Hyperbolic : AbstractFunctionBase
	{
		public Hyperbolic () : base ()
		{
			LogicText = "C";
		}

		protected override void DrawMainContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			var elem = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Baseline);
			elem.Spans.Add(new TextSpan("hyp"){Font = new Font ("sans-serif", fontSize) });
			DrawText (canvas, rect, transform, offset, elem, COL_TEXT);
		}
	}
}
