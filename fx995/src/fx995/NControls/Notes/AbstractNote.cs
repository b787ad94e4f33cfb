/*
 * Base for small drawn captions: subclasses supply a name text and a unit text, and DrawNote puts
 * the name at the top and starts the unit 45% of the way down. Each Text is a list of spans with
 * their own fonts. DrawText measures all spans first, then lays them out on one shared baseline,
 * raising superscript spans.
 */
using System;
using NControl;
using NControl.Abstractions;
using NGraphics;
using fx995.Common;

namespace fx995.NControls.Notes
{
	public abstract class AbstractNote: NControlView
	{
		protected const double UpperRatio = 0.45;

		public AbstractNote ()
		{
			this.BackgroundColor = AbstractButtonBase.XCOL_BASE_BACK;
			this.DrawingFunction = DrawNote;
		}

		protected abstract Text GetName (Rect rect);

		protected abstract Text GetUnit (Rect rect);

		/// <summary>
		/// Font sizes scale with the control height: for a 50-unit height, normal text is 18 and
		/// superscript text is about 14.
		/// </summary>
		protected double GetFontSizeNormal(Rect rect)
		{
			return rect.Height * 0.36;
		}

		protected double GetFontSizeSuper(Rect rect)
		{
			return rect.Height * 0.27999999999999997;
		}

		void DrawNote (ICanvas canvas, Rect rect)
		{
			double b = 0.275;

			var rName = new Rect(rect.X,rect.Y + b,rect.Width,rect.Height - b);
			DrawText(canvas, rName, this.GetName(rect));

			// Example: a 40-unit height gives rUnitY 18, so the unit area starts 18.275 below the
			// top and is 21.725 high.
			var rUnitY = rect.Height * UpperRatio;
			var rUnit = new Rect(rect.X,rect.Y + rUnitY + b,rect.Width, rect.Height - rUnitY - b);
			DrawText (canvas, rUnit, this.GetUnit (rect));
		}

		/// <summary>
		/// Draws the text.
		/// </summary>
		/// <param name="canvas">Canvas.</param>
		/// <param name="rect">Rect.</param>
		/// <param name="text">Text.</param>
		void DrawText (ICanvas canvas, Rect rect, Text text)
		{
			var list = new System.Collections.Generic.List<TextSpanSize> ();

			// Get the width of the complete text
			double width = 0, height = 0;
			double maxAscent = 0, maxDecent = 0;
			foreach (var span in text.Spans) {
				var metric = canvas.MeasureText (span.Text, span.Font);
				width += metric.Width;

				height = Math.Max (height, metric.Size.Height);
				maxAscent = Math.Max (maxAscent, metric.Ascent);
				maxDecent = Math.Max (maxDecent, metric.Descent);

				list.Add (new TextSpanSize {
					TextSpan = span,
					TextMetrics = metric,
				});
			}

			var size = new Size (width, height);

			// 水平位置
			double x = 0;
			// Any alignment other than these three leaves x at 0 rather than at rect.X.
			switch (text.Alignment) {
			case TextAlignment.Start:
				x = rect.X;
				break;
			case TextAlignment.Center:
				x = rect.X + (rect.Width - size.Width) / 2;
				break;
			case TextAlignment.End:
				x = rect.Right - size.Width;
				break;
			}


			// テキストをいっせいに描画
			var brush = new SolidBrush (AbstractButtonBase.COL_TEXT);
			double dx = x;
			// Reference line: the top of the area plus the tallest span height; each span is then
			// raised above it by its own descent.
			var dy = rect.Y + size.Height;
			foreach (var ts in list) {
				double dy_ = 0;
				switch (ts.TextSpan.Font.Attribute) {
				case FontAttribute.Regular:
					dy_ = dy - ts.TextMetrics.Descent;
					break;
				case FontAttribute.Super:
					// Superscript spans are lifted by how much smaller their ascent is than the
					// largest one, so their tops line up with the tallest span; subscripts are
					// placed like regular text.
					dy_ = (dy - ts.TextMetrics.Descent) - (maxAscent - ts.TextMetrics.Ascent);
					break;
				case FontAttribute.Sub:
					dy_ = dy - ts.TextMetrics.Descent;
					break;
				}

				var _rect = new Rect (dx, dy_, size.Width, size.Height);
				// Spans go left to right by adding whatever DrawTextEx returns to dx; alignment is
				// passed as Start because x already holds the aligned position.
				dx += canvas.DrawTextEx (ts.TextSpan.Text, _rect, ts.TextSpan.Font, TextAlignment.Start, text.VerticalAlignment, null, brush);
			}

		}


		/// <summary>
		/// TypefaceRegular のオブジェクトを返す
		/// </summary>
		/// <returns>The typeface regular.</returns>
		protected object GetTypefaceRegular()
		{
			// Resolves IFont through the DependencyService on every call and returns its typeface
			// untyped.
			var f = Xamarin.Forms.DependencyService.Get<IFont>();
			return f.GetTypefaceRegular ();
		}


		/// <summary>
		/// TypefaceItalic のオブジェクトを返す
		/// </summary>
		/// <returns>The typeface italic.</returns>
		protected object GetTypefaceItalic()
		{
			var f = Xamarin.Forms.DependencyService.Get<IFont>();
			return f.GetTypefaceItalic ();
		}
	}
}
