/*
 * Draws a key face purely from stroked vector paths: a cross, a bar and a slash as main graphics,
 * and an open polyline and a curve-built glyph as optional graphics. Each method maps its own
 * design box onto the target rect with AspectFillRect. Stroke widths are taken from the
 * transform's A component, so strokes keep their proportion at any size.
 */
using System.Collections.Generic;
using NGraphics;

namespace fx995.NControls.Functions
{
	public class SignChange : AbstractFunctionBase
	{
		public SignChange () : base ()
		{
			HasCapitalLetter = true;
			LogicText = "NEG";
		}

		/// <summary>
		/// Three open subpaths: a horizontal and a vertical line crossing at (50.67, 36.77), then a
		/// separate horizontal line at y 52.5 from x 94.27 to 127.96.
		/// </summary>
		static IEnumerable<PathOp> signChange = new PathOp[] {
			new MoveTo (32.25, 36.7744),
			new LineTo (68.96191, 36.7744),
			new MoveTo (50.6748, 19.3594),
			new LineTo (50.6748, 53.7344),
			new MoveTo (94.27344, 52.5),
			new LineTo (127.96191, 52.5),
		};

		/// <summary>
		/// A single line from (100.41, 19.75) down to (74.10, 57.47), lying horizontally between
		/// the cross and the bar.
		/// </summary>
		static IEnumerable<PathOp> slash = new PathOp[] {
			new MoveTo (100.40527, 19.75),
			new LineTo (74.0957, 57.4717),
		};

		protected override void DrawMainGraphics (ICanvas canvas, Rect rect)
		{
			// This design box is taller than the one DrawOptGraphics uses, so the two groups scale
			// independently.
			var originalWidth = 163.2756;
			var originalHeight = 73.98419;
			var transform = Transform.AspectFillRect (new Rect (0.0, 0.0, originalWidth, originalHeight), rect);
			// use relative (to element size) line width
			var lineWidth = 7.37 * transform.A;
			// For example, with A = 0.5 the cross and bar get width 3.685 and the slash gets 2.5,
			// so the slash stays thinner.
			var pen = new Pen (COL_TEXT, lineWidth);
			// The brush is null, so the path is stroked and never filled.
			var plusMinusPath = new Path (signChange, pen, null);
			plusMinusPath.TransformGeometry (transform).Draw (canvas);

			// use relative (to element size) line width
			var lineWidth2 = 5.0 * transform.A;
			var pen2 = new Pen (COL_TEXT, lineWidth2);
			var plusMinusPath2 = new Path (slash, pen2, null);
			plusMinusPath2.TransformGeometry (transform).Draw (canvas);
		}

		protected override void DrawOptGraphics (ICanvas canvas, Rect rect)
		{
			var originalWidth = 163.27557;
			var originalHeight = 62.9292;
			var transform = Transform.AspectFillRect (new Rect (0.0, 0.0, originalWidth, originalHeight), rect);
			// use relative (to element size) line width
			var lineWidth = 3.97 * transform.A;
			var pen = new Pen (COL_FUNC_TEXT, lineWidth);
			// Both optional shapes share this width, and both are open paths drawn with a null
			// brush.
			var cubeRootPath = new Path (cuberoot, pen, null);

			var pen2 = new Pen (COL_FUNC_TEXT, lineWidth);
			var cubePath = new Path (cube, pen2, null);

			cubeRootPath.TransformGeometry (transform).Draw (canvas);
			cubePath.TransformGeometry (transform).Draw (canvas);
		}

		/// <summary>
		/// An open polyline from (21.26, 37.37) down to (30.89, 44.76), then up to a horizontal run
		/// ending at (62.16, 23.99).
		/// </summary>
		static IEnumerable<PathOp> cuberoot = new PathOp[] {
			new MoveTo (21.26172, 37.37304),
			new LineTo (27.58984, 44.75974),
			new LineTo (30.88672, 44.75974),
			new LineTo (42.27441, 23.99314),
			new LineTo (62.16309, 23.99314)
		};

		/// <summary>
		/// Two chains of cubic curves without ClosePath. The first runs from (13.86, 17.78) to
		/// (19.06, 23.56); the second restarts at (13.72, 28.78) and ends at (18.92, 23.62), close
		/// to where the first ends.
		/// </summary>
		static IEnumerable<PathOp> cube = new PathOp[] {
			new MoveTo (13.85791, 17.77584),
			new CurveTo (
				new Point (14.36339, 17.0343),
				new Point (14.58951, 16.05554),
				new Point (15.37451, 15.55078)
			),
			new CurveTo (
				new Point (16.15952, 15.04604),
				new Point (17.40205, 14.74134),
				new Point (18.56836, 14.74704)
			),
			new CurveTo (
				new Point (19.73466, 14.75284),
				new Point (21.48828, 14.89489),
				new Point (22.37305, 15.58544)
			),
			new CurveTo (
				new Point (23.25781, 16.276),
				new Point (23.93765, 17.86974),
				new Point (23.87744, 18.89064)
			),
			new CurveTo (
				new Point (23.81723, 19.9115),
				new Point (22.81477, 20.93374),
				new Point (22.01172, 21.71144)
			),
			new CurveTo (
				new Point (21.20866, 22.48914),
				new Point (20.04288, 22.94204),
				new Point (19.05859, 23.55714)
			),
			new MoveTo (13.71582, 28.77834),
			new CurveTo (
				new Point (14.18777, 29.58274),
				new Point (14.34683, 30.66624),
				new Point (15.13184, 31.19189)
			),
			new CurveTo (
				new Point (15.91684, 31.71754),
				new Point (17.15988, 31.96934),
				new Point (18.42627, 31.93214)
			),
			new CurveTo (
				new Point (19.69266, 31.89489),
				new Point (21.80453, 31.70094),
				new Point (22.73096, 30.96874)
			),
			new CurveTo (
				new Point (23.65738, 30.23654),
				new Point (24.10806, 28.58034),
				new Point (23.98535, 27.53854)
			),
			new CurveTo (
				new Point (23.86264, 26.49684),
				new Point (22.83936, 25.37048),
				new Point (21.99463, 24.71774)
			),
			new CurveTo (
				new Point (21.1499, 24.06504),
				new Point (19.94244, 23.9873),
				new Point (18.9165, 23.62204)
			)

		};
	}
}
