/*
 * Draws the divide key. DrawMainGraphics strokes a long bar with a short bar above and below it,
 * scaled from a fixed 171.78 × 84.19 design space. The inverse label is a large italic x followed
 * by smaller subscript spans reading "1/" and an italic y.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
	public class Divide : AbstractNumberBase
	{
		#region Constants

		/// <summary>
		/// The middle stroke is the long bar at y 41.5. The two short strokes, 17 units wide, sit
		/// at y 26 and y 57.75.
		/// </summary>
		static IEnumerable<PathOp> divideSign = new PathOp [] {
			new MoveTo (54.5, 41.5),		new LineTo (114.5547, 41.5),
			new MoveTo (76.15076, 57.75),	new LineTo (93.20544, 57.75),
			new MoveTo (76.15076, 26),		new LineTo (93.20544, 26)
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

			// The pen width is scaled by transform.A, so line weight follows the key size.
			Transform transform = Transform.AspectFillRect (new Rect (X1, Y1, width, height), rect);
			double lineWidth = PEN_WIDTH * transform.A;
			Pen pen = new Pen (COL_TEXT, lineWidth);

			new Path (divideSign, pen)
				.TransformGeometry (transform)
				.Draw (canvas);	
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			// With fontSize 20, the x is drawn at 28 and both subscript spans at 16.
			double xFontSize = fontSize * 1.4;
			double yFontSize = fontSize * 0.8;

			Text fText = new Text (rect);
			fText.Spans.Add (new TextSpan ("x") {
				Font = new Font ("sans-serif", xFontSize, Typefaces.Regular, FontAttribute.Regular) {
					SpecifiedTypeface = GetTypefaceItalic ()
				}
			});
			// The leading space keeps the subscript from touching the enlarged x.
			fText.Spans.Add (new TextSpan (" 1/") {
				Font = new Font ("sans-serif", yFontSize, Typefaces.Regular, FontAttribute.Subscript)
            });
			fText.Spans.Add (new TextSpan ("y") {
                Font = new Font ("sans-serif", yFontSize, Typefaces.Italic, FontAttribute.Subscript) {
					SpecifiedTypeface = GetTypefaceItalic ()
				}
			});
			DrawText (canvas, rect, transform, offset, fText, COL_FUNC_TEXT);	
		}
	}
}
