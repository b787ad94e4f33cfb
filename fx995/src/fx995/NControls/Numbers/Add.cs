/*
 * Draws the plus key. DrawMainGraphics strokes a plus sign that is defined in a fixed 171.78 ×
 * 84.19 design space and scaled into the target rect. The inverse label is the text "R    P", and
 * DrawOptGraphics fills a small right-pointing arrow that is scaled from its own design box.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
	public class Add : AbstractNumberBase
	{

		#region Constants

		/// <summary>
		/// Two strokes, one horizontal and one vertical, cross at x 83.5. The coordinates are in
		/// the design space set up by DrawMainGraphics.
		/// </summary>
		static IEnumerable<PathOp> addSign = new PathOp [] {
			new MoveTo (54.0122, 41.8291),		new LineTo (112.9878, 41.8291),
			new MoveTo (83.5, 17.25),			new LineTo (83.5, 67.9082)
		};

		static double rpArrowWidth = 171.77148;
		static double rpArrowHeight = 52.724365;
		/// <summary>
		/// A closed seven-point outline forming an arrow shaft with a triangular head. It is drawn
		/// filled rather than stroked.
		/// </summary>
		static IEnumerable<PathOp> rpArrow = new PathOp[] {
			new MoveTo (74.22968, 33.353),		new LineTo (85.94398, 33.353),
			new LineTo (85.94398, 37.1348),		new LineTo (96.64738, 31.5903),
			new LineTo (85.94398, 26.0458),		new LineTo (85.94298, 29.8276),
			new LineTo (74.22968, 29.8276),		new ClosePath ()
		};

		#endregion Constants

		protected override void DrawMainGraphics (ICanvas canvas, Rect rect)
		{
			double X1 = 0;
			double Y1 = 0;
			double X2 = 171.77954;
			double Y2 = 84.188965;
			double width = X2 - X1;
			double height = Y2 - Y1;

			// AspectFillRect maps the design box onto rect. transform.A is its horizontal scale,
			// and it widens the pen so strokes keep their proportion. For example, a rect twice
			// the design size gives A = 2 and a pen of 2 × PEN_WIDTH.
			Transform transform = Transform.AspectFillRect (new Rect (X1, Y1, width, height), rect);
			double lineWidth = PEN_WIDTH * transform.A;
			Pen pen = new Pen (COL_TEXT, lineWidth);

			new Path (addSign, pen)
				.TransformGeometry (transform)
				.Draw (canvas);	
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			Text fText = new Text (rect);
			fText.Spans.Add (new TextSpan ("R    P") {
				Font = new Font ("sans-serif", fontSize) {
				}
			});
			DrawText (canvas, rect, transform, offset, fText, COL_FUNC_TEXT);	
		}

		protected override void DrawOptGraphics (ICanvas canvas, Rect rect)
		{
			SolidBrush brush = new SolidBrush (COL_FUNC_TEXT);
			// A null pen with a brush fills the arrow with no outline.
			Path path = new Path (rpArrow, null, brush);

			Transform transform = Transform.AspectFillRect (new Rect (0, 0, rpArrowWidth, rpArrowHeight), rect);
			path.TransformGeometry (transform)
				.Draw (canvas);	
		}
	}
}
