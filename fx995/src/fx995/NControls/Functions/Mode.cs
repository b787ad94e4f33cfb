/*
 * Builds the MODE key: no strip and no logic label, with "MODE" in the normal text colour on the
 * default background, centred along the bottom of a main area that fills the full key.
 */
using NGraphics;

namespace fx995.NControls.Functions
{
    public class Mode : AbstractFunctionBase
    {

        public Mode() : base()
        {
            HasOption = false;
            HasLogic = false;
        }

        protected override void DrawMainContent(ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize)
        {

            var text = new Text(rect, alignment: TextAlignment.Center, verticalAlignment: TextVerticalAlignment.Bottom);
            text.Spans.Add(new TextSpan("MODE")
            {
                Font = new Font("sans-serif", fontSize)
            });

            DrawText(canvas, rect, transform, offset, text, COL_TEXT);

        }

    }
}
