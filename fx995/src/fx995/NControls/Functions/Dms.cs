/*
 * Draws a key face with two stacked text lines as main content and a filled arrow as optional
 * graphics. The lines go through two separate DrawText calls so each gets its own font size and
 * vertical offset. The arrow is scaled from a fixed design box into whatever rect the base class
 * passes.
 */
using System.Collections.Generic;
using NGraphics;

namespace fx995.NControls.Functions
{
	public class Dms : AbstractFunctionBase
	{
		public Dms () : base ()
		{
			HasCapitalLetter = true;
			LogicText = "B";
		}

		/// <summary>
		/// Design box the arrow coordinates were laid out in. AspectFillRect maps it onto the
		/// target rect.
		/// </summary>
		static double dmsArrowWidth = 163.24109;
		static double dmsArrowHeight = 62.9292;

		/// <summary>
		/// Closed single-headed arrow with its tip at (15, 31.75), so it points left. It sits
		/// within x 15 to 59.19 of the design box.
		/// </summary>
		static IEnumerable<PathOp> dmsArrow = new PathOp[] {
			new MoveTo (59.18652, 28.92777),
			new LineTo (33.83496, 28.92777),
			new LineTo (33.83496, 24.125),
			new LineTo (15, 31.748585),
			new LineTo (33.83496, 39.12405),
			new LineTo (33.83496, 34.5694),
			new LineTo (59.18652, 34.5694),
			new ClosePath()
		};



		protected override void DrawMainContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			// Both lines are enlarged, for example fontSize 10 gives 12 for the first line and 20
			// for the second.
			var fsFirstLine = fontSize * 1.2;
			var fsSecondLine = fontSize * 2;
			const double upMovingFactor = 3.5;
			// The offsets add a fraction of the rect height to the y offset: a rect 70 high moves
			// the first line by 20 and the second by about 38.9, placing the second line lower.
			var offsetFirstLine = new Size (offset.Width, offset.Height + rect.Height / upMovingFactor);
			var offsetSecondLine = new Size (offset.Width, offset.Height + rect.Height / 1.8);
			var strDot = UnicodeToString ("b0");
			var str2Marks1 = UnicodeToString ("2019");
			var str2Marks2 = UnicodeToString ("201d");

			var elem = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Baseline);
			elem.Spans.Add(new TextSpan(strDot + "     "){Font = new Font ("serif", fsFirstLine) {
					SpecifiedTypeface = GetTypefaceRegular() } });
			DrawText (canvas, rect, transform, offsetFirstLine, elem, COL_TEXT);

			var elem2 = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Baseline);
			elem2.Spans.Add(new TextSpan(" " + str2Marks1 + str2Marks2){Font = new Font ("serif", fsSecondLine) {
					SpecifiedTypeface = GetTypefaceRegular () } });
			DrawText (canvas, rect, transform, offsetSecondLine, elem2, COL_TEXT);
		}

		protected override void DrawOptGraphics (ICanvas canvas, Rect rect)
		{
			var brush = new SolidBrush (COL_FUNC_TEXT);
			var path = new Path (dmsArrow, null, brush);
			var t = Transform.AspectFillRect (new Rect (0, 0, dmsArrowWidth, dmsArrowHeight), rect);
			path.TransformGeometry (t).Draw (canvas);
		}
	}
}
