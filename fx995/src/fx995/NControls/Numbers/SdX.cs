/*
 * Draws a frameless label that shows an italic x inside a three-sided outline, 46.70 × 33.92 in
 * design units. It zeroes all base offsets, returns null for the border and main rectangles, and
 * creates only the inverse frame in COL_BASE_BACK. DrawGraphics strokes the outline and
 * DrawInverseContent draws the x, both in COL_SD_TEXT. The touch overrides return true without
 * acting.
 */
using System.Collections.Generic;
using NGraphics;

namespace fx995.NControls.Numbers
{
	public class SdX : AbstractNumberBase
    {
		#region Constants

		/// <summary>
		/// _width equals X2 − X1 (46.7012). _height equals Y2 − Y1 including the gap (33.9177).
		/// </summary>
		const double X1 = 24.04297;
		const double X2 = 70.74417;
		const double Y1 = 11.292;
        const double Y2 = 45.207 + 0.0027; //Gap not to be zero-sized rectangle... 
		/// <summary>
		/// This is a design-unit stroke width, scaled by transform.A when drawn.
		/// </summary>
		const double LINE_WIDTH = 2.18;

		#endregion

        /// <summary>
        /// Zero bases anchor the label at its own origin, and the main bases repeat them.
        /// </summary>
        protected override double XBase
        {
            get { return 0; }
        }

        protected override double YBase
        {
            get { return 0; }
        }

        protected override double MainXBase
        {
            get { return XBase; }
        }

        protected override double MainYBase
        {
            get { return YBase; }
        }

        double _width = 46.70120;
		double _height = 33.917699999999996;

        public SdX()
        {
        }

        protected override NGraphics.Rectangle CreateBorder()
        {
            return null;
        }

        /// <summary>
        /// The inverse frame is the only rectangle created, so it defines the label's extent.
        /// </summary>
        protected override NGraphics.Rectangle CreateInverse()
        {
			var rect = new Rect (0, 0, _width, _height);
			return CreateFrame (rect, COL_BASE_BACK);
        }

        protected override NGraphics.Rectangle CreateMain()
        {
            return null;
        }

        protected override void DrawInverse(ICanvas canvas, NGraphics.Rect rect, NGraphics.Transform transform, NGraphics.Size offset)
        {
			//No delimiter

			//Key text
			var fontSize = GetFontSize (OPT_HEIGHT, transform) * 1.0;
			DrawInverseContent(canvas, rect, transform, offset, fontSize);		
        }

        protected override void DrawMain(ICanvas canvas, NGraphics.Rect rect, NGraphics.Transform transform, NGraphics.Size offset)
        {
			//No delimiter
        }

        protected override void DrawInverseContent(ICanvas canvas, Rect rect, Transform transform, Size offset, double  fontSize)
        {
			// The x is 1.4 times the scaled label height, about 95 when A = 2. A serif family with
			// the italic typeface keeps it consistent with the other x glyphs.
			double xFontSize = _height * transform.A * 1.4;
			Font xFont = new Font ("serif", xFontSize, Typefaces.Regular, FontAttribute.Regular) {
				SpecifiedTypeface = GetTypefaceItalic ()
			};

			Text fText = new Text (rect);
			fText.Spans.Add (new TextSpan ("x") {
				Font = xFont
			});
			DrawText (canvas, rect, transform, offset, fText, COL_SD_TEXT);	         
        }

        /// <summary>
        /// The open outline is drawn as left, bottom and right edges, with no top edge.
        /// </summary>
        protected override void DrawGraphics(ICanvas canvas, NGraphics.Rect rect)
        {
			// Border
			IEnumerable<PathOp> lineRect = new PathOp[] {
				new MoveTo (0, 0), new LineTo (0, _height), new LineTo (_width, _height), new LineTo (_width, 0)
			};

			Transform transform =  Transform.AspectFillRect (new Rect (0, 0,
				_width, _height), rect);
			// The stroke scales with the label, so A = 1.5 gives 3.27.
			double borderWidth = LINE_WIDTH * transform.A;
			Pen pen = new Pen (COL_SD_TEXT, borderWidth);

			new Path (lineRect, pen)
				.TransformGeometry(transform)
				.Draw (canvas);	           
        }    

		/// <summary>
		/// Returns true and does nothing, so touching the label changes no state here.
		/// </summary>
		public override bool TouchesBegan (IEnumerable<Point> points)
        {
			// Do Nothing
			return true;
        }

		public override bool TouchesEnded (IEnumerable<Point> points)
        {
			// Do Nothing
			return true;
        }

		public override bool TouchesCancelled (IEnumerable<Point> points)
        {
			// Do Nothing
			return true;
        }
    }
}
