/*
 * Base for drawn calculator keys: a subclass supplies up to three shapes in its own design units
 * plus text-drawing overrides. DrawButton is installed as the view's drawing function and fits all
 * shapes into the view with one transform, which it also hands to those overrides. DrawText scales
 * design offsets by the transform's A factor and lays mixed-font spans on one shared baseline.
 * Touch overrides run the command on press and raise OnTapped on release, with an optional scale
 * pulse set by SettingModel.IsScaleEffect.
 */
using System;
using NControl.Abstractions;
using NGraphics;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Linq;
using fx995.Common;
using System.Windows.Input;
using fx995.Models;
using XColor = Xamarin.Forms.Color;
using Color = NGraphics.Color;
using Size = NGraphics.Size;
using Point = NGraphics.Point;
using Rectangle = NGraphics.Rectangle;
using TextAlignment = NGraphics.TextAlignment;

namespace fx995.NControls
{
	public abstract class AbstractButtonBase : NControlView
	{
		#region Color Definition

		public static XColor XCOL_FUNC_BACK = XColor.FromHex ("4d4d4d");
		public static XColor XCOL_FRAME = XColor.FromHex ("828282");
		public static XColor XCOL_BASE_BACK = XColor.FromHex ("1a1a1a");
		public static XColor XCOL_TEXT = XColor.FromHex("ffffff");
		public static XColor XCOL_SD_TEXT = XColor.FromHex ("80cff0");
		public static XColor XCOL_SPLASH = XColor.FromHex("fa5f27");
		
		/// <summary>
		/// Static initializers run in textual order, so the COL_ fields that call this must stay
		/// after the XCOL_ fields they read.
		/// </summary>
		private static Color GenColor (XColor c)
		{
			return Color.FromRGB (c.R , c.G , c.B , c.A);
		}
		
		public static Color COL_FRAME = GenColor (XCOL_FRAME);
		protected static Color COL_BASE_BACK = GenColor (XCOL_BASE_BACK);
		protected static Color COL_FUNC_BACK = GenColor (XCOL_FUNC_BACK);
		protected static Color COL_SD_TEXT = GenColor (XCOL_SD_TEXT);
		protected static Color COL_FUNC_TEXT = GenColor (XColor.FromHex ("ff8000"));
		protected static Color COL_LOGIC_TEXT = GenColor (XColor.FromHex ("96dc84"));
		protected static Color COL_AC_TEXT = GenColor (XColor.FromHex ("ff4040"));
		public static Color COL_TEXT = GenColor (XCOL_TEXT);
		
		protected abstract double XBase { get; }
		protected abstract double YBase { get; }
		protected abstract double MainXBase { get; }
		protected abstract double MainYBase { get; }
		
		/// <summary>
		/// Any of these may return null and is then skipped by DrawButton, but at least one must be
		/// non-null, since Max over an empty sequence throws.
		/// </summary>
		protected abstract Rectangle CreateBorder ();
		protected abstract Rectangle CreateInverse ();
		protected abstract Rectangle CreateMain ();
		
		protected abstract void DrawInverse (ICanvas canvas, Rect rect, Transform transform, Size offset);
		protected abstract void DrawMain (ICanvas canvas, Rect rect, Transform transform, Size offset);
		/// <summary>
		/// When true, CreateInverse must return a shape, because DrawButton passes its frame to
		/// DrawInverse.
		/// </summary>
		public bool HasOption { get; set; }

		protected Color InverseBackgroundColor { get; set; } = COL_FUNC_BACK;

		#endregion

		#region Drawing

		public AbstractButtonBase ()
			: base ()
		{
			DrawingFunction = DrawButton;
		}

		protected virtual void DrawButton (ICanvas canvas, Rect rect)
		{
			var border = CreateBorder ();
			var invert = CreateInverse ();
			var main = CreateMain ();

			var list = new List<Rectangle> ();
			list.Add (border);
			list.Add (invert);
			list.Add (main);

			var lst = list.Where (r => r != null);
			// The design box runs from the origin to the largest Right and Bottom, e.g. shapes
			// reaching x=40 and y=30 give a 40×30 box that is then mapped onto rect.
			var w = lst.Max (r => r.Frame.Right);
			var h = lst.Max (r => r.Frame.Bottom);

			var transform = Transform.AspectFillRect (new Rect (0 , 0 , w , h) , rect);
			// The border paints first so later shapes cover it; text follows all shapes, and
			// DrawGraphics draws last, on top, with the untransformed rect.
			foreach (var r in lst) {
				r.TransformGeometry (transform).Draw (canvas);
			}
			
			if (HasOption) {
				var offset = new Size (XBase , YBase);
				DrawInverse (canvas , invert.Frame , transform , offset);
			}

			if (main != null) {
				var offset = new Size (MainXBase , MainYBase);
				DrawMain (canvas , main.Frame , transform , offset);
			}

			DrawGraphics (canvas , rect);
		}

		/// <summary>
		/// Uses A as the scale for both sides, which fits the uniform aspect transform; the origin
		/// is the translation alone, so placement inside the design box comes from the offset that
		/// DrawText adds.
		/// </summary>
		protected Rect CreateViewRect (Rect src , Transform transform)
		{
			return new Rect (transform.E , transform.F , src.Width * transform.A , src.Height * transform.A);
		}

		protected double GetFontSize (double originalSize , Transform transform)
		{
			return originalSize * transform.A;
		}
		
		/// <summary>
		/// Measures every span for total width and the largest height, ascent and descent, picks a
		/// start x by alignment, then draws the spans left to right, advancing by the width each
		/// DrawTextEx call reports. Returns the view height of rect plus one, not the text height.
		/// </summary>
		protected double DrawText (ICanvas canvas , Rect rect , Transform transform , Size offset , Text text , Color color)
		{
			var offsetX = offset.Width * transform.A;
			var offsetY = offset.Height* transform.A;
			var ra = CreateViewRect (rect , transform);
			var resultheight = ra.Height + 1; // テキストが１ピクセル落ちているようにみえるので仕方なく1を追加。
			
			Size size;
			var descent = 0.0;
			var ascent = 0.0;
			var tsizeList = new List<TextSpanSize> ();
			var width = 0.0;
			var height = 0.0;
			foreach (var sp in text.Spans) {
				var tm = canvas.MeasureText (sp.Text , sp.Font);
				width += tm.Width;
				height = Math.Max (height , tm.Size.Height);
				ascent = Math.Max (ascent , tm.Ascent);
				descent = Math.Max (descent , tm.Descent);
				
				tsizeList.Add (new TextSpanSize {
					TextSpan = sp ,
					TextMetrics = tm
				});
			}
			size = new Size (width , height);
			// Left and right alignment keep a 5% margin, 5 units on a 100-wide rect; centring has
			// none, e.g. ra.X 10, width 100 and text 40 wide give 10 + 30 = 40 before the offset.
			var left = ra.Width * 0.05;
			
			var rx = 0.0;
			switch (text.Alignment) {
			case TextAlignment.Left :
				rx = ra.X;
				rx += offsetX;
				rx += left;
				break;
			case TextAlignment.Center :
				rx = ra.X + ((ra.Width - size.Width) / 2.0);
				rx += offsetX;
				break;
			case TextAlignment.Right :
				rx = ra.X + ra.Width - size.Width;
				rx += offsetX;
				rx -= left;
				break;
			}
			
			var rh = Math.Abs (size.Height);
			
			var ry = ra.Y + ((ra.Height - rh) / 2d) + rh + offsetY - descent;
			var brush = new SolidBrush (color);
			var rect2 = new Rect (rx , ry , ra.Width , ra.Height);
			var tx = rect2.Left;
			var y2 = 0.0;
			foreach (var ts in tsizeList) {
				// The baseline is set once, centring the first span vertically, and every later
				// span reuses it.
				if (y2 < double.Epsilon) {
					var h = ts.TextMetrics.Size.Height;
					y2 = ra.Y + (ra.Height - h) / 2d + h + offsetY;
				}
				var y3 = 0.0;
				switch (ts.TextSpan.Font.Attribute) {
				case FontAttribute.Regular :
					y3 = y2 - ts.TextMetrics.Descent;
					break;
				// Italic spans move up by how far the largest ascent among all spans exceeds their
				// own.
				case FontAttribute.Italic :
					y3 = y2 - ts.TextMetrics.Descent - (ascent - ts.TextMetrics.Ascent);
					break;
				case FontAttribute.Bold :
					y3 = y2 - ts.TextMetrics.Descent;
					break;
				}
				var rect3 = new Rect (tx , y3 , rect2.Width , rect2.Height);
				tx += canvas.DrawTextEx (ts.TextSpan.Text , rect3 , ts.TextSpan.Font , TextAlignment.Left , text.VerticalAlignment , null , brush);
			}
			return resultheight;
		}

		protected Rectangle CreateFrame ( Rect rect , Color c)
		{
			var brush = new SolidBrush (c);
			return new Rectangle (rect , null , brush);
		}

		
		protected virtual void DrawInverseContent (ICanvas canvas , Rect rect , Transform transform , Size offset , double fontSize)
		{
		}

		protected virtual void DrawLogicContent (ICanvas canvas , Rect rect , Transform transform , Size offset , double fontSize)
		{
		}

		protected virtual void DrawMainContent (ICanvas canvas , Rect rect , Transform transform , Size offset , double fontSize)
		{
		}

		protected virtual void DrawGraphics (ICanvas canvas , Rect rect)
		{
		}

		#endregion

		#region Size , Position

		#endregion

		#region Command

		public ICommand Command { get; set; }
		public object CommandParameter { get; set; }
		
		public event EventHandler<EventArgs> OnTapped;

		/// <summary>
		/// The command fires at press, and only when both Command and CommandParameter are set.
		/// </summary>
		public override bool TouchesBegan (IEnumerable<Point> points)
		{
			base.TouchesBegan (points);
			if (SettingModel.IsScaleEffect) {
				this.ScaleTo (1.1 , 100 , Easing.CubicInOut);
			}
			if (Command != null && CommandParameter != null)
				Command.Execute (CommandParameter);
			return true;
		}
		
		/// <summary>
		/// OnTapped fires at release, so one tap can run the command and also raise this event.
		/// </summary>
		public override bool TouchesEnded (IEnumerable<Point> points)
		{
			base.TouchesEnded (points);
			if (SettingModel.IsScaleEffect) {
				this.ScaleTo (1 , 100 , Easing.CubicInOut);
			}
			if (OnTapped != null)
				OnTapped (this , new EventArgs ());
			return true;
		}
		
		/// <summary>
		/// Restores the scale without raising OnTapped.
		/// </summary>
		public override bool TouchesCancelled (IEnumerable<Point> points)
		{
			if (SettingModel.IsScaleEffect) {
				this.ScaleTo (1 , 100 , Easing.CubicInOut);
			}
			return base.TouchesCancelled (points);
		}
		#endregion
		
		#region For Platform

		/// <summary>
		/// Resolves IFont through DependencyService on every call.
		/// </summary>
		protected object GetTypefaceRegular ()
		{
			return DependencyService.Get<IFont> ().GetTypefaceRegular ();
		}

		protected object GetTypefaceItalic ()
		{
			return DependencyService.Get<IFont> ().GetTypefaceItalic ();
		}

		/// <summary>
		/// Parses hex text to one character, e.g. "41" → 65 → "A"; Convert throws on non-hex text
		/// or on values above 0xFFFF.
		/// </summary>
		protected string UnicodeToString (string unicode)
		{
			return Convert.ToChar (Convert.ToInt32 (unicode , 16)).ToString ();
		}

		#endregion
	}

	/// <summary>
	/// Lets DrawText measure each span once and reuse the metrics while drawing.
	/// </summary>
	class TextSpanSize {
		public TextSpan TextSpan;
		public TextMetrics TextMetrics;
	}
}
