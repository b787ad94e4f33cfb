/*
 * Combines text and filled vector arrows on both faces of one key. The main face shows "X    Y"
 * with a double-headed arrow in COL_TEXT; the inverse face shows "X    M" with a shorter
 * double-headed arrow in COL_FUNC_TEXT. Each arrow has its own design box, which AspectFillRect
 * scales into the rect the base class passes.
 */
using System.Collections.Generic;
using NGraphics;

namespace fx995.NControls.Functions
{
	public class Xy : AbstractFunctionBase
	{
		public Xy () : base ()
		{
			HasCapitalLetter = true;
		}

		static double xyArrowWidth = 163.27557;
		static double xyArrowHeight = 73.98413;

		/// <summary>
		/// Closed double-headed arrow with tips at x 57.30 and 103.30. Its midpoint is near x 80.3
		/// of the 163.28-wide box, close to the middle.
		/// </summary>
		static IEnumerable<PathOp> xyArrow = new PathOp[] {
			new MoveTo (71.19296, 43.78306),
			new LineTo (71.19296, 38.9839),
			new LineTo (89.4067, 38.9839),
			new LineTo (89.4067, 43.78306),
			new LineTo (103.29531, 36.72082),
			new LineTo (89.4067, 29.65804),
			new LineTo (89.4067, 34.45774),
			new LineTo (71.19296, 34.45774),
			new LineTo (71.19296, 29.65804),
			new LineTo (57.30435, 36.72082),
			new ClosePath()
		};

		protected override void DrawMainContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			// Only the local copy shrinks to 90%, so 20 becomes 18. The double is passed by value,
			// so the caller's size is unchanged.
			fontSize *= 0.9;
			var elem = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Baseline);
			elem.Spans.Add(new TextSpan("X    Y"){ Font = new Font ("sans-serif", fontSize) });
			DrawText (canvas, rect, transform, offset, elem, COL_TEXT);
		}

		protected override void DrawMainGraphics (ICanvas canvas, Rect rect)
		{
			var brush = new SolidBrush (COL_TEXT);
			var path = new Path (xyArrow, null, brush);
			var t = Transform.AspectFillRect (new Rect (0, 0, xyArrowWidth, xyArrowHeight), rect);
			path.TransformGeometry (t).Draw (canvas);
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			var elem = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Center);
			// The inverse label keeps the full font size and is vertically centred rather than
			// baseline-aligned.
			elem.Spans.Add(new TextSpan("X    M"){Font = new Font ("sans-serif", fontSize) });
			DrawText (canvas, rect, transform, offset, elem, COL_FUNC_TEXT);
		}

		static double xmArrowWidth = 163.24109;
		static double xmArrowHeight = 62.9292;

		/// <summary>
		/// Shorter double-headed arrow with tips at x 55.94 and 90.43, centred near x 73.2.
		/// </summary>
		static IEnumerable<PathOp> xmArrow = new PathOp[] {
			new MoveTo (66.32776, 38.5184),
			new LineTo (66.32776, 34.7195),
			new LineTo (80.04178, 34.7195),
			new LineTo (80.04178, 38.5184),
			new LineTo (90.4303, 32.706675),
			new LineTo (80.04178, 26.89495),
			new LineTo (80.0478, 30.69385),
			new LineTo (66.32776, 30.69385),
			new LineTo (66.32776, 26.89495),
			new LineTo (55.93924, 32.706675),
			new ClosePath()
		};
		protected override void DrawOptGraphics (ICanvas canvas, Rect rect)
		{
			var brush = new SolidBrush (COL_FUNC_TEXT);
			var path = new Path (xmArrow, null, brush);
			// The box height matches the Dms arrow box, so this arrow scales differently from the
			// main-face arrow.
			var t = Transform.AspectFillRect (new Rect (0, 0, xmArrowWidth, xmArrowHeight), rect);
			path.TransformGeometry (t).Draw (canvas);
		}
	}
}
