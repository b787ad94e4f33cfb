/*
 * Draws one line of text into a custom-drawn view and scales the font to the view's height. Draw
 * converts the Xamarin.Forms alignment, bold/italic and color settings into their NGraphics
 * equivalents. It then wraps Text in a single span with a sans-serif font and passes it to
 * DrawText. DrawText measures the spans through CalcTextSpans, picks a horizontal start from the
 * alignment with a 5% side margin, and draws each span left-aligned, advancing the x position by
 * what each draw call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NControl.Abstractions;
using NGraphics;
using Xamarin.Forms;
using Matrix = NGraphics.Matrix;
using Point = NGraphics.Point;
using Color = NGraphics.Color;
using Size = NGraphics.Size;
using TextAlignment = NGraphics.TextAlignment;

namespace fx995.NControls
{
	public class GLabel : NControlView
	{
		public Xamarin.Forms.FontAttributes FontStyle {
			get;
			set;
		}

		public Xamarin.Forms.TextAlignment HorizontalTextAlignment {
			get;
			set;
		}

		public Xamarin.Forms.TextAlignment VerticalTextAlignment {
			get;
			set;
		}

		public NGraphics.FontAttribute FontAttr{
			get;
			set;
		}

		public Xamarin.Forms.Color TextColor {
			get;
			set;
		} = Xamarin.Forms.Color.Black;

		public string Text {
			get;
			set;
		} = "";

		/// <summary>
		/// The font size.
		/// </summary>
		public double FontSizeRatio
		{
			get;
			set;
		} = 1.0;

		public override void Draw (ICanvas canvas, Rect rect)
		{
			var xha = GetHorizontalTextAlignment ();
			var xva = GetVerticalTextAlignment ();

			var ftas = GetStyle ();

			var color = GetColor ();

			// The font size follows the drawing height: a rect 20 units high with the default
			// ratio of 1.0 gives a 20-point font, and a ratio of 0.5 gives 10.
			var fsize = rect.Height * FontSizeRatio;


			var text = new Text (rect, xha, xva);
			text.Spans.Add (new TextSpan (Text) {
				Font = new NGraphics.Font ("sans-serif", fsize, ftas, FontAttr),
			});

			DrawText (canvas, rect, text, color);
		}

		/// <summary>
		/// Maps Xamarin.Forms Start, Center and End onto NGraphics Left, Center and Right; any
		/// other value falls back to Left.
		/// </summary>
		TextAlignment GetHorizontalTextAlignment ()
		{
			switch (HorizontalTextAlignment) {
			case Xamarin.Forms.TextAlignment.Center:
				return TextAlignment.Center;
			case Xamarin.Forms.TextAlignment.Start:
				return TextAlignment.Left;
			case Xamarin.Forms.TextAlignment.End:
				return TextAlignment.Right;
			default:
				return TextAlignment.Left;
			}
		}

		/// <summary>
		/// Start maps to Top and End maps to Bottom; any unlisted value falls back to Top, as the
		/// horizontal mapping does.
		/// </summary>
		TextVerticalAlignment GetVerticalTextAlignment ()
		{
			switch (VerticalTextAlignment) {
			case Xamarin.Forms.TextAlignment.Center:
				return TextVerticalAlignment.Middle;
			case Xamarin.Forms.TextAlignment.Start:
				return TextVerticalAlignment.Top;
			case Xamarin.Forms.TextAlignment.End:
				return TextVerticalAlignment.Bottom;
			default:
				return TextVerticalAlignment.Top;
			}
		}

		/// <summary>
		/// Builds the typeface flags one bit at a time, so Bold plus Italic yields Bold|Italic and
		/// no flags yields None.
		/// </summary>
		Typefaces GetStyle ()
		{
			var style = Typefaces.None;

			if (FontStyle.HasFlag (Xamarin.Forms.FontAttributes.Bold))
				style |= Typefaces.Bold;
			if (FontStyle.HasFlag (Xamarin.Forms.FontAttributes.Italic))
				style |= Typefaces.Italic;

			return style;
		}

		FontAttribute GetFontAttribute(){
			return FontAttribute.None;
		}

		Color GetColor(){
			return new Color (TextColor.R, TextColor.G, TextColor.B, TextColor.A);
		}

		/// <summary>
		/// Measures each span once and combines the results: widths add up, while height, ascent
		/// and descent each keep the largest value over all spans. Spans 30 and 12 wide and 16 and
		/// 10 high give a size of 42 by 16. An empty list returns an empty list with zero size,
		/// ascent and descent.
		/// </summary>
		List<TextSpanSize> CalcTextSpans (ICanvas canvas, List<TextSpan> spans, out double ascent, out double descent, out Size size)
		{
			descent = 0;
			ascent = 0;
			var tspansizes = new List<TextSpanSize> ();
			var totalw = 0.0;
			var maxh = 0.0;

			foreach (var ddspan in spans) {

				var drawtextsize = canvas.MeasureText (ddspan.Text, ddspan.Font);
				totalw += drawtextsize.Width;


				maxh = Math.Max (maxh, drawtextsize.Size.Height);
				ascent = Math.Max (ascent, drawtextsize.Ascent);
				descent = Math.Max (descent, drawtextsize.Descent);

				tspansizes.Add (new TextSpanSize {
					TextSpan = ddspan,
					TextMetrics = drawtextsize,
				});
			}

			size = new Size (totalw, maxh);

			return tspansizes;
		}

		/// <summary>
		/// Draws the measured spans in order on one line. The horizontal start comes from
		/// text.Alignment, and the vertical line comes from the first span's height centred in
		/// rect. The returned value is the rect height plus one, whatever the text.
		/// </summary>
		protected double DrawText (ICanvas canvas, Rect rect, Text text, Color color)
		{

			var fheight = rect.Height + 1.0;
			var normalSize = Size.Zero;
			double descent = 0.0;
			double ascent = 0.0;
			var drawspan = CalcTextSpans (canvas, text.Spans, out ascent, out descent, out normalSize);

			// Coords for Text Alignment "Center", as well as other defaults if text size is smaller than rect size
			var textmargin = rect.Width * 0.05;
			var originx = 0.0;

			// Worked for rect X 0, width 100 and text width 40, which gives a margin of 5: Left
			// starts at 5, Center at 30 and Right at 55. Center uses the absolute difference, so a
			// text 120 wide starts at 10.
			switch (text.Alignment) {
			case TextAlignment.Left:
				originx = rect.X;
				originx += textmargin;
				break;
			case TextAlignment.Center:
				originx = rect.X + Math.Abs (rect.Width - normalSize.Width) / 2;
				break;
			case TextAlignment.Right:
				originx = rect.X + rect.Width - normalSize.Width;
				originx -= textmargin;
				break;
			}

			var normalheight = Math.Abs (normalSize.Height);
			var originy = rect.Y + (rect.Height - normalheight) / 2 + normalheight - descent;

			var solidBrush = new SolidBrush (color);
			var textdrawdrect = new Rect (originx, originy, rect.Width, rect.Height);
			var tsavex = textdrawdrect.Left;
			var tsavey = 0.0;

			foreach (var txtsp in drawspan) {

				// The first span sets tsavey to the bottom of a box of its own height centred in
				// rect. With rect Y 0, height 20 and a span height of 16, tsavey is 2 + 16 = 18.
				// Once tsavey is set above zero, later spans reuse it.
				if (tsavey < Double.Epsilon) {
					var txtsph = txtsp.TextMetrics.Size.Height;
					tsavey = (rect.Y + (rect.Height - txtsph) / 2) + txtsph;
				}

				double fttop = 0;
				var sp = txtsp.TextSpan;
				// None and Superscript spans sit at tsavey minus the span's own descent. Subscript
				// spans move further by the largest descent of all spans minus this span's ascent.
				switch (sp.Font.Attribute) {
				case FontAttribute.None:
					fttop = tsavey - txtsp.TextMetrics.Descent;
					break;
				case FontAttribute.Subscript:
					fttop = tsavey - txtsp.TextMetrics.Descent - (descent - txtsp.TextMetrics.Ascent);
					break;
				case FontAttribute.Superscript:
					fttop = tsavey - txtsp.TextMetrics.Descent;
					break;
				}

				var txtrect = new Rect (tsavex, fttop, textdrawdrect.Width, textdrawdrect.Height);


				// Each span is drawn left-aligned at the running x, since text.Alignment is
				// already folded into the start x. The x then advances by the value DrawTextEx
				// returns.
				var tsize = canvas.DrawTextEx (txtsp.TextSpan.Text, txtrect, txtsp.TextSpan.Font, TextAlignment.Left, text.VerticalAlignment, null, solidBrush);
				tsavex += tsize;

			}

			return fheight;
		}
	}
}
