/*
 * Builds the INV key. It has no shifted strip and no logic label, so its main frame fills the
 * whole key height on the function background colour, with "INV" centred along the bottom edge.
 */
using fx995.Enums;
using NGraphics;

namespace fx995.NControls.Functions
{
    public class Inverse : AbstractFunctionBase
    {
        public Inverse() : base()
        {
            HasOption = false;
            HasLogic = false;
            MainBackgroundColor = COL_FUNC_BACK;
        }

        protected override void DrawMainContent(ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
        {

            var text = new Text(rect, alignment: TextAlignment.Center, verticalAlignment: TextVerticalAlignment.Bottom);
            text.Spans.Add(new TextSpan("INV")
            {
                Font = new Font("sans-serif", fontSize)
            });

            DrawText(canvas, rect, transform, offset, text, COL_FUNC_TEXT);

        }

    }
}
