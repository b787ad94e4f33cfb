/*
 * Draws a calculator function key as two stacked areas: an optional strip along the top edge for
 * the shifted label and a main area below it for the key's own label. When HasOption is set, the
 * top 2.22 of the 4.83-unit height goes to the strip and the main area takes the remaining 2.61.
 * Subclasses switch the flags in their constructors and override the content and graphics hooks.
 * Every font size is scaled from the strip height, so the main, shifted and logic labels keep
 * fixed proportions to one another.
 */
using NGraphics;

namespace fx995.NControls.Functions
{
    /// <summary>
    /// ボタンコントロールスーパークラス
    /// </summary>
    public abstract class AbstractFunctionBase : AbstractButtonBase
    {
        /// <summary>
        /// Button size in design units. The main and strip frames are cut from this box, and
        /// DrawGraphics uses the same proportions to split a pixel rectangle.
        /// </summary>
        public const double BUTTON_WIDTH = 5.76;
        public const double BUTTON_HEIGHT = 4.83;
        public const double BORDRE_WIDTH = 0.4;
        public const double OPT_HEIGHT = 2.22;

        /// <summary>
        /// Multipliers applied to GetFontSize(OPT_HEIGHT, transform). All three text areas start
        /// from the strip height, so their sizes stay in ratio even when the strip is hidden.
        /// </summary>
        double MAIN_FONT_RATIO = 0.9;
        double LOGIC_FONT_RATIO = 0.6;
        double FUNC_FONT_RATIO_CAPITAL = 0.65;
        double FUNC_FONT_RATIO_NO_CAPITAL = 0.85;

        /// <summary>
        /// Label drawn in the bottom-right corner of the strip. When it is empty, DrawLogicContent
        /// draws nothing.
        /// </summary>
        protected string LogicText { get; set; } = string.Empty;

        /// <summary>
        /// Chooses the shifted-label font ratio: 0.65 when true, 0.85 when false (the default).
        /// </summary>
        protected bool HasCapitalLetter { get; set; }
        protected bool HasLogic { get; set; }

        protected override double XBase
        {
            get
            {
                return 0;
            }
        }

        protected override double YBase
        {
            get
            {
                return 0;
            }
        }

        protected override double MainXBase
        {
            get
            {
                return XBase;
            }
        }

        /// <summary>
        /// Moves the main area down by the strip height when the strip exists, matching the frame
        /// that CreateMain builds.
        /// </summary>
        protected override double MainYBase
        {
            get
            {
                return YBase + (HasOption ? OPT_HEIGHT : 0);
            }
        }

        /// <summary>
        /// Subclasses may replace this before the frames are created, as Inverse does.
        /// </summary>
        protected Color MainBackgroundColor { get; set; } = COL_BASE_BACK;

        /// <summary>
        /// By default a key has both the strip and the logic label. Subclass constructors run after
        /// this and may turn either off.
        /// </summary>
        public AbstractFunctionBase()
        {
            HasOption = true;
            HasLogic = true;
        }


        /// <summary>
        /// Returning null means this kind of key gets no separate border frame.
        /// </summary>
        protected override Rectangle CreateBorder()
        {
            return null;
        }

        /// <summary>
        /// With no strip there is no frame, so the main frame alone covers the key.
        /// </summary>
        protected override Rectangle CreateInverse()
        {
            if (!HasOption) return null;

            Rect rect = new Rect(0, 0, BUTTON_WIDTH, OPT_HEIGHT);

            return CreateFrame(rect, InverseBackgroundColor);
        }

        /// <summary>
        /// Example: with the strip, the main frame spans y from 2.22 to 4.83 (height 2.61); without
        /// it, y from 0 to 4.83.
        /// </summary>
        protected override Rectangle CreateMain()
        {
            double bottomY = HasOption ? OPT_HEIGHT : 0;
            double height = BUTTON_HEIGHT - bottomY;

            Rect rect = new Rect(0, bottomY, BUTTON_WIDTH, height);

            return CreateFrame(rect, MainBackgroundColor);
        }

        private double GetFontRatio()
        {

            if (!HasCapitalLetter)
            {
                return FUNC_FONT_RATIO_NO_CAPITAL;
            }
            else
            {
                return FUNC_FONT_RATIO_CAPITAL;
            }
        }

        /// <summary>
        /// The logic label is drawn after the shifted label with a zero offset, not the offset that
        /// was passed in, so it sits over the same rectangle.
        /// </summary>
        protected override void DrawInverse(ICanvas canvas, Rect rect, Transform transform, Size offset)
        {
            double fontSize = GetFontSize(OPT_HEIGHT, transform) * GetFontRatio();

            DrawInverseContent(canvas, rect, transform, offset, fontSize);

            if (HasLogic) DrawLogic(canvas, rect, transform, new Size(0, 0));
        }

        private void DrawLogic(ICanvas canvas, Rect rect, Transform transform, Size offset)
        {
            double fontSize = GetFontSize(OPT_HEIGHT, transform) * LOGIC_FONT_RATIO;

            DrawLogicContent(canvas, rect, transform, offset, fontSize);
        }

        protected override void DrawMain(ICanvas canvas, Rect rect, Transform transform, Size offset)
        {
            double fontSize = GetFontSize(OPT_HEIGHT, transform) * MAIN_FONT_RATIO;

            DrawMainContent(canvas, rect, transform, offset, fontSize);
        }

        /// <summary>
        /// Right and bottom alignment places the logic label in the strip's lower-right corner,
        /// beside the left-aligned shifted label used by subclasses.
        /// </summary>
        protected override void DrawLogicContent(ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
        {
            if (string.IsNullOrEmpty(LogicText)) return;

            var text = new Text(rect, alignment: TextAlignment.Right, verticalAlignment: TextVerticalAlignment.Bottom);
            text.Spans.Add(new TextSpan(LogicText)
            {
                Font = new Font("sans-serif", fontSize)
            });

            DrawText(canvas, rect, transform, offset, text, COL_LOGIC_TEXT);
        }

        /// <summary>
        /// Splits a pixel rectangle in the same 2.22 : 4.83 ratio as the frames. Example: for a
        /// height of 48.3, the strip is 22.2 high and the main area starts at 22.2 with height
        /// 26.1. Without a strip, optRect has zero height.
        /// </summary>
        protected override void DrawGraphics(ICanvas canvas, Rect rect)
        {
            double optHeight = HasOption ? (OPT_HEIGHT / BUTTON_HEIGHT) * rect.Height : 0;
            Rect mainRect = new Rect(0, optHeight, rect.Width, rect.Height - optHeight);
            DrawMainGraphics(canvas, mainRect);

            Rect optRect = new Rect(0, 0, rect.Width, optHeight);
            DrawOptGraphics(canvas, optRect);
        }

        /// <summary>
        /// Empty by default, so keys that draw only text need no override.
        /// </summary>
        protected virtual void DrawMainGraphics(ICanvas canvas, Rect rect)
        {
           
        }

        protected virtual void DrawOptGraphics(ICanvas canvas, Rect rect)
        {
            
        }
    }
}
