/*
 * Draws a number key whose main face is one stroked figure and whose option strip carries a text
 * label. DrawMainGraphics fits the n9 path from a 171.78 by 84.19 design box into the main area.
 * DrawInverseContent builds a three-span Text and passes it to DrawText in COL_SD_TEXT. The strip
 * exists because AbstractNumberBase's constructor sets HasOption.
 */
using NGraphics;
using NControl.Abstractions;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
	public class N9 : AbstractNumberBase
	{
		protected override void DrawMainGraphics (ICanvas canvas, Rect rect)
		{
			const double baseWidth = 171.77954;
			const double baseHeight = 84.188965;
			// AspectFillRect maps the design box onto the main rect so the path keeps its layout
			// at any key size.
			var transform = Transform.AspectFillRect(new Rect(0, 0, baseWidth, baseHeight), rect);

			// Stroke width scales with the transform's horizontal factor A: 8.5 at full design
			// size, 4.25 when A is 0.5.
			var penWidth = PEN_WIDTH * transform.A;
			var pen = new Pen(COL_TEXT, penWidth);
			// The figure is stroked in COL_TEXT, where Clear uses COL_AC_TEXT.
			new Path (n9, pen).TransformGeometry (transform).Draw (canvas);
		}

		protected override void DrawInverseContent (ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
		{
			// Sizes derive from the strip font size that DrawInverse passes in. With a fontSize of
			// 10, the sigma span is 12, the " n" span is 10 and the " -1" span is 8.
			var sigmaFontSize = fontSize * 1.2;
			var fontSizeSmaller = fontSize * 0.8;

			// UnicodeToString turns "3c3" into the string used as the first span.
			var sigma = UnicodeToString("3c3");

			var super = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Top);
			super.Spans.Add(new TextSpan(sigma) {
				Font = new Font("sans-serif", sigmaFontSize) { SpecifiedTypeface = GetTypefaceRegular() }
			});
			// The leading spaces in " n" and " -1" separate the spans, which are placed one after
			// another.
			super.Spans.Add(new TextSpan(" n") {
				Font = new Font("sans-serif", fontSize) { SpecifiedTypeface = GetTypefaceItalic() }
			});
			// Unlike the unit exponents in the note classes, this span gets no superscript
			// attribute, only the 0.8 size.
			super.Spans.Add(new TextSpan(" -1") {
				Font = new Font("sans-serif", fontSizeSmaller),

			});

			// Rect, transform and offset pass through unchanged from DrawInverse; only the colour
			// is chosen here.
			DrawText (canvas, rect, transform, offset, super, COL_SD_TEXT);
		}

		/// <summary>
		/// Open stroke in design-box coordinates. From (60.2, 49.9) it curves down around the
		/// bottom near y 62 to the right side near x 107.5, then climbs to the top near y 19. It
		/// sweeps left and down the left side to near (62, 37.7), then runs right along a bar near
		/// y 42 and ends at (105.7, 37.8). The list is static, so all N9 instances share it.
		/// </summary>
		static IEnumerable<PathOp> n9 = new PathOp[] {
			new MoveTo(60.20844, 49.865),
			new CurveTo(new Point(60.2594, 51.3458), new Point(59.99837, 52.8212), new Point(60.36139, 54.308)),
			new CurveTo(new Point(60.72443, 55.7948), new Point(61.34754, 57.6732), new Point(62.38703, 58.7865)),
			new CurveTo(new Point(63.42651, 59.8998), new Point(64.8974, 60.521), new Point(66.59887, 60.9885)),
			new CurveTo(new Point(68.30037, 61.4561), new Point(69.80897, 61.4298), new Point(72.59674, 61.5922)),
			new CurveTo(new Point(75.38452, 61.7545), new Point(79.69887, 61.918), new Point(83.32707, 61.9628)),
			new CurveTo(new Point(86.95532, 62.0076), new Point(91.53681, 62.0729), new Point(94.36823, 61.8607)),
			new CurveTo(new Point(97.19965, 61.6486), new Point(98.63941, 61.199), new Point(100.31745, 60.6898)),
			new CurveTo(new Point(101.99547, 60.1807), new Point(103.41187, 59.8041), new Point(104.43762, 58.8058)),
			new CurveTo(new Point(105.46337, 57.8075), new Point(106.00372, 56.1836), new Point(106.47272, 54.6996)),
			new CurveTo(new Point(106.94171, 53.2156), new Point(107.08027, 52.2283), new Point(107.25202, 49.9008)),
			new CurveTo(new Point(107.42377, 47.5733), new Point(107.50702, 43.5518), new Point(107.5033, 40.7334)),
			new CurveTo(new Point(107.49957, 37.91505), new Point(107.42163, 35.6547), new Point(107.22957, 32.9887)),
			new CurveTo(new Point(107.03747, 30.32265), new Point(107.14757, 26.7842), new Point(106.35065, 24.7357)),
			new CurveTo(new Point(105.55371, 22.6873), new Point(103.99011, 21.5873), new Point(102.44763, 20.6968)),
			new CurveTo(new Point(100.90517, 19.8063), new Point(100.03107, 19.669), new Point(97.09477, 19.392)),
			new CurveTo(new Point(94.15851, 19.115), new Point(89.17207, 19.0282), new Point(84.82807, 19.0346)),
			new CurveTo(new Point(80.48407, 19.0409), new Point(74.28369, 19.1206), new Point(71.02837, 19.4301)),
			new CurveTo(new Point(67.77307, 19.7395), new Point(66.78259, 19.9721), new Point(65.29407, 20.89125)),
			new CurveTo(new Point(63.80554, 21.8104), new Point(62.719, 23.1941), new Point(62.0965, 24.9456)),
			new CurveTo(new Point(61.474, 26.697), new Point(61.53662, 29.2763), new Point(61.55867, 31.4008)),
			new CurveTo(new Point(61.58069, 33.5253), new Point(61.44251, 36.08205), new Point(62.22864, 37.6939)),
			new CurveTo(new Point(63.01477, 39.3057), new Point(64.15112, 40.314), new Point(66.276, 41.0723)),
			new CurveTo(new Point(68.40087, 41.8306), new Point(71.88953, 42.016), new Point(74.97925, 42.2443)),
			new CurveTo(new Point(78.06897, 42.47255), new Point(81.33313, 42.5136), new Point(84.81635, 42.442)),
			new CurveTo(new Point(88.29957, 42.3705), new Point(92.39752, 42.5851), new Point(95.88067, 41.8148)),
			new CurveTo(new Point(99.36383, 41.0446), new Point(102.43872, 39.1515), new Point(105.71723, 37.8201)),
		};
	}
}
