/*
 * Draws the clear key: a number button whose option strip takes the main background colour. Its
 * main face carries one stroked path, scaled from a 171.78 by 84.19 design box into the main area
 * that AbstractNumberBase.DrawGraphics hands to DrawMainGraphics.
 */
using NGraphics;
using NControl.Abstractions;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
	public class Clear : AbstractNumberBase
	{
		public Clear ()
		{
			HasOption = true;
			// Paints the option strip in the same colour as the main face's background.
			InverseBackgroundColor = COL_BASE_BACK;
		}

		protected override void DrawMainGraphics (ICanvas canvas, Rect rect)
		{
			const double baseWidth = 171.77954;
			const double baseHeight = 84.188965;
			// AspectFillRect maps the design box onto the main rect. The path's coordinates,
			// written in that box, therefore land in place at any key size.
			var transform = Transform.AspectFillRect(new Rect(0, 0, baseWidth, baseHeight), rect);

			// The 8.5 design stroke is multiplied by the transform's horizontal scale A, so line
			// thickness follows the shape; an A of 0.5 gives a 4.25 stroke.
			var penWidth = PEN_WIDTH * transform.A;
			var pen = new Pen(COL_AC_TEXT, penWidth);
			new Path (c, pen).TransformGeometry (transform).Draw (canvas);
		}

		/// <summary>
		/// One open stroke in design-box coordinates. It starts near (112, 29.6), runs up and left
		/// along the top near y 17.5, down the left side near x 61.6, along the bottom near y 60,
		/// and back up the right to (112, 45.6). This leaves the right side open between those two
		/// points. The list is static, so every Clear shares one copy.
		/// </summary>
		static IEnumerable<PathOp> c = new PathOp[] {
			new MoveTo(112.1133, 29.5737),
			new CurveTo(new Point(112.0407, 27.5964), new Point(112.28694, 25.25375), new Point(111.8955, 23.6411)),
			new CurveTo(new Point(111.5041, 22.0284), new Point(110.89753, 20.8326), new Point(109.76466, 19.8969)),
			new CurveTo(new Point(108.6318, 18.9613), new Point(108.9661, 18.4244), new Point(105.09767, 18.0268)),
			new CurveTo(new Point(101.22926, 17.6292), new Point(92.5772, 17.5257), new Point(86.55177, 17.5112)),
			new CurveTo(new Point(80.5263, 17.4967), new Point(72.59016, 17.4826), new Point(68.9414, 17.9399)),
			new CurveTo(new Point(65.29267, 18.3972), new Point(65.71394, 19.2086), new Point(64.65724, 20.2553)),
			new CurveTo(new Point(63.60053, 21.3021), new Point(63.06526, 22.2693), new Point(62.6006, 24.2212)),
			new CurveTo(new Point(62.13593, 26.1731), new Point(62.03724, 28.9278), new Point(61.86915, 31.9682)),
			new CurveTo(new Point(61.70106, 35.0086), new Point(61.54853, 39.352), new Point(61.5918, 42.4653)),
			new CurveTo(new Point(61.6351, 45.5786), new Point(61.65486, 48.3763), new Point(62.1289, 50.6499)),
			new CurveTo(new Point(62.603, 52.9234), new Point(63.4186, 54.77), new Point(64.43653, 56.1079)),
			new CurveTo(new Point(65.4545, 57.4458), new Point(66.3428, 58.0935), new Point(68.2373, 58.6782)),
			new CurveTo(new Point(70.13185, 59.2629), new Point(72.6426, 59.385), new Point(75.8047, 59.6167)),
			new CurveTo(new Point(78.9668, 59.8484), new Point(82.7973, 60.0453), new Point(87.2119, 60.0688)),
			new CurveTo(new Point(91.62654, 60.0924), new Point(98.79267, 60.03), new Point(102.29493, 59.7583)),
			new CurveTo(new Point(105.7972, 59.4865), new Point(106.71485, 59.1732), new Point(108.22755, 58.438)),
			new CurveTo(new Point(109.74024, 57.7027), new Point(110.7045, 57.4933), new Point(111.3721, 55.3462)),
			new CurveTo(new Point(112.0397, 53.1991), new Point(111.9463, 48.8178), new Point(112.2334, 45.5542)),
			};
	}
}
