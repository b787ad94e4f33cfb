/*
 * Draws the equals key as two parallel horizontal strokes, scaled from a fixed 171.78 × 84.19
 * design space. The inverse label is a "%" sign.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
	public class Equal : AbstractNumberBase
	{
		#region Constants

		/// <summary>
		/// The two bars span the same x range and are about 17.5 units apart vertically.
		/// </summary>
		static IEnumerable<PathOp> equalSign = new PathOp [] {
			new MoveTo (54.5, 30.4629),			new LineTo (114.5547, 30.4629),
			new MoveTo (54.5, 47.9492),			new LineTo (114.5547, 47.9492)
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

			Transform transform = Transform.AspectFillRect (new Rect (X1, Y1, width, height), rect);
			double lineWidth = PEN_WIDTH * transform.A;
			Pen pen = new Pen (COL_TEXT, lineWidth);

			new Path (equalSign, pen)
				.TransformGeometry (transform)
				.Draw (canvas);	
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
        {
            // The percent sign is enlarged by 1.2, for example from 20 to 24.
            double fontSizePer = fontSize * 1.2;

			Text fText = new Text (rect);
			fText.Spans.Add (new TextSpan ("%") {
				Font = new Font ("sans-serif", fontSizePer)
			});
			DrawText (canvas, rect, transform, offset, fText, COL_FUNC_TEXT);	
		}
	}
}
