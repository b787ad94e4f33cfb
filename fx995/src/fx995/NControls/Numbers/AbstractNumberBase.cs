/*
 * Lays out number-key buttons inside a 6.80 by 5.55 frame, with a 6.06 by 4.83 button centred in
 * it. When HasOption is set, the button splits into a 1.86-high option strip on top and the main
 * face below. The Create methods build the border, strip and main rectangles. The Draw overrides
 * choose font sizes from each region's height, and DrawGraphics divides the drawing rect the same
 * way before passing each part to the subclass hooks.
 */
using NGraphics;
using NControl.Abstractions;

namespace fx995.NControls.Numbers
{
	public abstract class AbstractNumberBase : AbstractButtonBase
	{
		public const double FRAME_WIDTH = 6.80;
		public const double FRAME_HEIGHT = 5.55;

		public const double BUTTON_WIDTH = 6.06;
		public const double BUTTON_HEIGHT = 4.83;

		public const double OPT_HEIGHT = 1.86;

		public const double PEN_WIDTH = 8.5;

		protected override double XBase
		{
			get
			{
				// Centres the button horizontally: (6.80 - 6.06) / 2 = 0.37 on each side. YBase
				// likewise gives (5.55 - 4.83) / 2 = 0.36.
				return (FRAME_WIDTH - BUTTON_WIDTH) / 2.0;
			}
		}

		protected override double YBase
		{
			get
			{
				return (FRAME_HEIGHT - BUTTON_HEIGHT) / 2.0;
			}
		}

		protected override double MainXBase
		{
			get
			{
				return XBase;
			}
		}

		protected override double MainYBase
		{
			get
			{
				// With a strip, the main face starts below it: 0.36 + 1.86 = 2.22.
				return YBase + (HasOption ? OPT_HEIGHT : 0);
			}
		}

		public AbstractNumberBase ()
            :
            base()
		{
			HasOption = true;
		}

		protected override Rectangle CreateBorder ()
		{
			var rect = new Rect(0, 0, FRAME_WIDTH, FRAME_HEIGHT);
			return CreateFrame (rect, COL_FRAME);
		}

		protected override Rectangle CreateInverse ()
		{
			// Without an option there is no strip to build, so null is returned.
			if (!HasOption) {
				return null;
			}
			var rect = new Rect(XBase, YBase, BUTTON_WIDTH, OPT_HEIGHT);

			return CreateFrame (rect, InverseBackgroundColor);
		}

		protected override Rectangle CreateMain ()
		{
			var y = MainYBase;
			// The main face gets what the strip leaves: 4.83 - 1.86 = 2.97. This is the same
			// figure DrawMain passes as its font size rate.
			var h = BUTTON_HEIGHT - (HasOption ? OPT_HEIGHT : 0);
			var rect = new Rect(XBase, y, BUTTON_WIDTH, h);

			return CreateFrame (rect, COL_BASE_BACK);
		}

		protected override void DrawInverse (ICanvas canvas, Rect rect, Transform transform, Size offset)
		{
			const double fontSizeRate = OPT_HEIGHT;
			var fontSize = GetFontSize (fontSizeRate, transform) * 0.7;

			DrawInverseContent (canvas, rect, transform, offset, fontSize);
		}

		protected override void DrawMain (ICanvas canvas, Rect rect, Transform transform, Size offset)
		{
			const double fontSizeRate = 2.97;
			var fontSize = GetFontSize (fontSizeRate, transform) * 0.7;

			DrawMainContent (canvas, rect, transform, offset, fontSize);
		}

		protected override void DrawGraphics (ICanvas canvas, Rect rect)
		{
			// The strip takes its share of the button, 1.86 / 4.83 ≈ 0.385 of the rect height. A
			// 100-high rect gives a 38.5 strip at the top and a 61.5 main area below it. The main
			// area is drawn before the strip.
			var optHeight = HasOption ? (OPT_HEIGHT / BUTTON_HEIGHT) * rect.Height : 0;
			var mainRect = new Rect(0, optHeight, rect.Width, rect.Height - optHeight);
			DrawMainGraphics (canvas, mainRect);

			var optRect = new Rect (0, 0, rect.Width, optHeight);
			DrawOptGraphics (canvas, optRect);
		}

		protected virtual void DrawMainGraphics(ICanvas canvas, Rect rect)
		{
		}

		protected virtual void DrawOptGraphics(ICanvas canvas, Rect rect)
		{
		}
	}
}
