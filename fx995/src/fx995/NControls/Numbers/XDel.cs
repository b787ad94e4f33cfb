/*
 * Draws a button made of two open bracket outlines, with an italic x in the first and bold "DEL"
 * beside the second, in a 192.76 × 46.49 design space. It derives from AbstractButtonBase and
 * returns null for every rectangle, and its DrawInverse and DrawMain are empty, so DrawButton does
 * all the drawing. DrawButton strokes the brackets and then calls DrawX and DrawDel with one
 * shared transform.
 */
using System.Collections.Generic;
using NGraphics;

namespace fx995.NControls.Numbers
{
	public class XDel : AbstractButtonBase
	{
		#region Constants

		/// <summary>
		/// The two three-sided outlines share their bounds with the SdX and SdDel labels. The first
		/// spans x 24.04 to 70.74 and the second spans x 87.87 to 176.82, both covering y 11.29 to
		/// 45.21.
		/// </summary>
		static IEnumerable<PathOp> xDelMark = new PathOp [] {
			new MoveTo (24.04297, 11.292), new LineTo (24.04297, 45.207), 
			new LineTo (70.74417, 45.207), new LineTo (70.74417, 11.292),
			new MoveTo (87.87107, 11.292), new LineTo (87.87107, 45.207),
			new LineTo (176.82227, 45.207), new LineTo (176.82227, 11.292)
		};

		#endregion Constants

        public XDel()
        {
        }

        protected override void DrawButton(ICanvas canvas, Rect rect)
        {
			double X1 = 0;
			double Y1 = 0;
			double X2 = 192.75586;
			double Y2 = 46.48828;
			double width = X2 - X1;
			double height = Y2 - Y1;

			// The pen width is a fixed 2 and is not multiplied by transform.A.
			Pen pen = new Pen (COL_SD_TEXT, 2);

			new Path (xDelMark, pen)
				.TransformGeometry (Transform.AspectFillRect (new Rect (X1, Y1, width, height), rect))
				.Draw (canvas);	

			// The same design-to-rect mapping is rebuilt here so that DrawX and DrawDel can
			// position text with it.
			Transform transform = Transform.AspectFillRect (new Rect (X1, Y1, width, height), rect);
			DrawX (canvas, rect, transform);
			DrawDel (canvas, rect, transform);
        }

        void DrawX(ICanvas canvas, Rect rect, Transform transform)
        {
			var x1 = 24.04297;
			var y1 = 11.292;
			var x2 = 70.74417;
			var y2 = 45.207;

            // rect1 is the first bracket's box, with each value multiplied by transform.A.
            var rect1 = new Rect (
                x1 * transform.A, 
                y1 * transform.A,
                (x2 - x1) * transform.A,
                (y2 - y1) * transform.A);
			
            // The font height is the bracket height, 33.915, times the scale. For example, A = 2
            // gives about 67.8.
            var fFontSize = (y2 - y1) * transform.A * 1.0;
			var fFont = new Font ("serif", fFontSize, Typefaces.Regular, FontAttribute.Regular) {
				SpecifiedTypeface = GetTypefaceItalic ()
			};

			Text fText = new Text (rect, TextAlignment.Center, TextVerticalAlignment.Top);
			fText.Spans.Add (new TextSpan ("x") {
				Font = fFont
			});

            Size offset = new Size (0, 0);

            // The text is drawn into rect1 with a zero offset and colored COL_SD_TEXT.
            DrawText(canvas, rect1, transform, offset, fText, COL_SD_TEXT);	
        }

        void DrawDel(ICanvas canvas, Rect rect, Transform transform)
        {
			// The size comes from the button's rect, not from the transform. A 40-high rect gives
			// 26.
			var fFontSize = rect.Height * 0.65;
			var fFont = new Font ("sans-serif", fFontSize, Typefaces.Bold, FontAttribute.Regular);

			Text fText = new Text (rect, TextAlignment.Left, TextVerticalAlignment.Top);
			fText.Spans.Add (new TextSpan ("DEL") {
				Font = fFont
			});

			// For a 200 × 40 rect, xFac is 10 and yFac is 4. That gives an offset of (97.87107,
			// 7.2129), which starts just right of the second bracket's design x.
			double yFac = rect.Height * 0.1;
			double xFac = rect.Width / 20.0;
			Size offset = new Size (87.87107 + xFac, 11.2129 - yFac);
            DrawText(canvas, rect, transform, offset, fText, COL_FUNC_TEXT);	
        }

        protected override NGraphics.Rectangle CreateBorder()
        {
            return null;
        }

        protected override NGraphics.Rectangle CreateInverse()
        {
            return null;
        }

        protected override NGraphics.Rectangle CreateMain()
        {
            return null;
        }

        /// <summary>
        /// Left empty because DrawButton draws all content.
        /// </summary>
        protected override void DrawInverse(ICanvas canvas, NGraphics.Rect rect, NGraphics.Transform transform, NGraphics.Size offset)
        {
        }

        protected override void DrawMain(ICanvas canvas, NGraphics.Rect rect, NGraphics.Transform transform, NGraphics.Size offset)
        {
        }

        /// <summary>
        /// All bases are zero, so everything is placed relative to the button's own origin.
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
            get { return 0; }
        }

        protected override double MainYBase
        {
            get { return 0; }
        }
    }
}
