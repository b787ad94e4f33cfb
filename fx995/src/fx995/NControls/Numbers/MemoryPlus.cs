/*
 * Draws a key whose main face strokes the letter M and a plus sign, both scaled from a fixed
 * 171.78 × 84.19 design space. Its inverse label is "M", a narrow space and an enlarged minus
 * sign.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
	public class MemoryPlus : AbstractNumberBase 
	{
		#region Constants

		/// <summary>
		/// The M is one open polyline of seven segments. The plus is two separate strokes placed to
		/// its right.
		/// </summary>
		static IEnumerable<PathOp> memoryPlusSign = new PathOp [] {
			//m
			new MoveTo (36.8457, 64.1885),		new LineTo (36.8457, 17.6914),
			new LineTo (42.75586, 17.6914),		new LineTo (59.15137, 60.7305),
			new LineTo (61.8838, 60.7305),		new LineTo (78.0869, 18.3535),
			new LineTo (84.0469, 18.3535),		new LineTo (84.0469, 64.7471),

			//+
			new MoveTo (93.5, 39.7275),			new LineTo (139.9756, 39.7275),
			new MoveTo (116.9878, 15.6484),		new LineTo (116.9878, 65.0566)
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
			// The pen width scales with transform.A, just as in the other number keys.
			double lineWidth = PEN_WIDTH * transform.A;
			Pen pen = new Pen (COL_TEXT, lineWidth);

			new Path (memoryPlusSign, pen)
				.TransformGeometry (transform)
				.Draw (canvas);	
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			// With fontSize 20, the spacer is 6 and the minus is 24. The small spacer gives only a
			// slight gap before the minus.
			double smFontSize = fontSize * 0.3;
			double minusFontSize = fontSize * 1.2; 
			
			// The argument is the hex code of the Unicode minus sign, which is a different
			// character from the ASCII hyphen.
			string minus = UnicodeToString("2212");

			Text fText = new Text (rect);
			fText.Spans.Add (new TextSpan ("M") {
				Font = new Font ("sans-serif", fontSize)
			});
			fText.Spans.Add (new TextSpan (" ") {
				Font = new Font("sans-serif", smFontSize)
			});
			fText.Spans.Add (new TextSpan (minus) {
				Font = new Font ("sans-serif", minusFontSize) {
					SpecifiedTypeface = GetTypefaceRegular()
				}
			});
			DrawText (canvas, rect, transform, offset, fText, COL_FUNC_TEXT);	
		}

	}
}
