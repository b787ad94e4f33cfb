using System.Collections.Generic;
using Xamarin.Forms.Xaml;
using NGraphics;

namespace fx995.NControls.Functions
{
    /// <summary>
    /// Button whose option strip shows "6" and whose face shows a bracket glyph with six bars. All
    /// base offsets are 0, so its content is drawn at the origin of the design box.
    /// </summary>
    public class Kakko : AbstractButtonBase
    {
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


        protected override double MainYBase
        {
            get
            {
                return YBase;
            }
        }

        public Kakko():base()
        {

        }

        /// <summary>
        /// Design units are 11.92 wide and BUTTON_HEIGHT tall. The option strip sits below
        /// OPT_HEIGHT and is 2.61 tall.
        /// </summary>
        protected override void DrawButton(ICanvas canvas, Rect rect)
        {
            double outerWidth = 11.92;

            var list = new List<Element>();

            Rect optRect = new Rect(0, AbstractFunctionBase.OPT_HEIGHT, outerWidth, 2.61);
            list.Add(CreateFrame(optRect, COL_BASE_BACK));
           
            // The frame and the "6" share this transform so they stay aligned. Changing outerWidth
            // changes the aspect ratio for both.
            var transform = Transform.AspectFillRect(new Rect(0, 0, outerWidth, AbstractFunctionBase.BUTTON_HEIGHT), rect);

            foreach (var item in list)
            {
                item.TransformGeometry(transform).Draw(canvas);
            }

            {
                Size offset = new Size(0, AbstractFunctionBase.OPT_HEIGHT);
                DrawMain(canvas, optRect, transform, offset);


                // Converts OPT_HEIGHT from design units to pixels. For example, with rect 100 tall
                // and OPT_HEIGHT a quarter of BUTTON_HEIGHT, upHeight is 25 and the glyph gets the
                // 75 below it.
                double upHeight = (rect.Height * AbstractFunctionBase.OPT_HEIGHT) / AbstractFunctionBase.BUTTON_HEIGHT;
                Rect main = new Rect(rect.X, rect.Y + upHeight, rect.Width, rect.Height - upHeight);
                DrawGraphics(canvas, main);
            }

        }

        /// <summary>
        /// The path and the bars use one transform over the kakkoWidth x kakkoHeight box, so the
        /// bars stay between the brackets at any size.
        /// </summary>
        protected override void DrawGraphics(ICanvas canvas, Rect rect)
        {

            var brush = new SolidBrush(COL_TEXT);
            var path = new Path(kakko, null, brush);
            var transform = Transform.AspectFillRect(new Rect(0, 0, kakkoWidth, kakkoHeight), rect);
            path.TransformGeometry(transform).Draw(canvas);

            // Three bars on each side, all the same size and brush. Their order does not affect
            // the result.
            var c = new Rectangle[]
              {
                new Rectangle (new Point (84.59668, 33.0371), new Size (15.126953, 6.1914062), null, brush),
                new Rectangle (new Point (107.79834, 33.0371), new Size (15.126953, 6.1914062), null, brush),
                new Rectangle (new Point (131,33.0371), new Size (15.126953, 6.1914062), null, brush),

                new Rectangle (new Point (237.1533, 33.0371), new Size (15.126953, 6.1914062), null, brush),
                new Rectangle (new Point (213.95166, 33.0371), new Size (15.126953, 6.1914062), null, brush),
                new Rectangle (new Point (190.75, 33.0371), new Size (15.126953, 6.1914062), null, brush)
              };

            foreach (var item in c)
            {
                item.TransformGeometry(transform).Draw(canvas);
            }
            
        }

        /// <summary>
        /// Draws nothing, so this button shows no inverse label.
        /// </summary>
        protected override void DrawInverse(ICanvas canvas, Rect rect, Transform transform, Size offset)
        {
            
        }

        protected override void DrawMain(ICanvas canvas, Rect rect, Transform transform, Size offset)
        {
            // 2.61 matches the option strip height in optRect. The 0.7 shrinks the text to leave a
            // margin inside the strip.
            double fontSize = GetFontSize(2.61, transform) * 0.7;

            var text = new Text(rect, alignment: TextAlignment.Center, verticalAlignment: TextVerticalAlignment.Bottom);
            text.Spans.Add(new TextSpan("6")
            {
                Font = new Font("sans-serif", fontSize)
            });

            DrawText(canvas, rect, transform, offset, text, COL_TEXT);
           
        }

        protected override Rectangle CreateBorder()
        {
            return null;
           
        }

        protected override Rectangle CreateInverse()
        {
            return null;
        }

        protected override Rectangle CreateMain()
        {
            return null;
        }

        /// <summary>
        /// These must match the coordinate space of kakko and the bar rectangles. Changing them
        /// rescales the whole glyph.
        /// </summary>
        private static double kakkoWidth = 338.79492;
        private static double kakkoHeight = 73.98413;

        /// <summary>
        /// Four closed subpaths, filled with no pen. The right pair mirrors the left pair about x ≈
        /// 168.44, e.g. 42.2987 + 294.57825 ≈ 336.88.
        /// </summary>
        private static IEnumerable<PathOp> kakko = new PathOp[] 
        {
              new MoveTo (53.93353, 59.9474),
              new LineTo (56.91577, 56.5411),
              new CurveTo (new Point (56.91577, 56.5411), new Point (47.82318, 52.0669), new Point (47.82318, 52.1321)),
              new CurveTo (new Point (47.82318, 52.1954), new Point (47.82318, 20.5758), new Point (47.82318, 20.5758)),
              new LineTo (56.65265, 16.3672),
              new LineTo (54.85852, 12.8175),
              new LineTo (42.2987, 17.1035),
              new LineTo (42.29883, 55.0298),
              new ClosePath (),
              new MoveTo (69.37683, 16.8491),
              new CurveTo (new Point (69.37683, 16.8489), new Point (65.9236, 20.918), new Point (63.8628, 25.44055)),
              new CurveTo (new Point (61.8017, 29.9531), new Point (61.49365, 30.3567), new Point (61.3443, 36.5588)),
              new CurveTo (new Point (61.19635, 42.76355), new Point (62.56848, 44.672), new Point (64.72656, 48.7361)),
              new CurveTo (new Point (66.8853, 52.7985), new Point (71.18988, 56.21216), new Point (71.18988, 56.2778)),
              new CurveTo (new Point (71.18988, 56.3429), new Point (73.95264, 54.015), new Point (73.95264, 54.015)),
              new CurveTo (new Point (73.95264, 54.015), new Point (70.61957, 50.1752), new Point (68.14996, 45.4957)),
              new CurveTo (new Point (65.67657, 40.8058), new Point (66.03204, 33.5109), new Point (67.60492, 28.6323)),
              new CurveTo (new Point (69.17682, 23.7445), new Point (72.6377, 18.54456), new Point (72.63763, 18.5433)),
              new ClosePath (),
              new MoveTo (282.9434, 59.9474),
              new LineTo (279.9612, 56.5411),
              new CurveTo (new Point (279.9612, 56.5411), new Point (289.05377, 52.0669), new Point (289.05377, 52.1321)),
              new CurveTo (new Point (289.05377, 52.1954), new Point (289.05377, 20.5758), new Point (289.05377, 20.5758)),
              new LineTo (280.2243, 16.3672),
              new LineTo (282.01843, 12.8175),
              new LineTo (294.57825, 17.1035),
              new LineTo (294.57812, 55.0298),
              new ClosePath (),
              new MoveTo (267.5001, 16.8495),
              new CurveTo (new Point (267.5001, 16.8489), new Point (270.95337, 20.918), new Point (273.01416, 25.44055)),
              new CurveTo (new Point (275.07526, 29.9531), new Point (275.3833, 30.3567), new Point (275.53265, 36.5588)),
              new CurveTo (new Point (275.6806, 42.76355), new Point (274.30847, 44.672), new Point (272.1504, 48.7361)),
              new CurveTo (new Point (269.99164, 52.7985), new Point (265.68707, 56.21216), new Point (265.68707, 56.2778)),
              new CurveTo (new Point (265.68707, 56.3429), new Point (262.9243, 54.015), new Point (262.9243, 54.015)),
              new CurveTo (new Point (262.9243, 54.015), new Point (266.2574, 50.1752), new Point (268.727, 45.4957)),
              new CurveTo (new Point (271.2004, 40.8058), new Point (270.8449, 33.5109), new Point (269.27203, 28.6323)),
              new CurveTo (new Point (267.70013, 23.7445), new Point (264.23926, 18.54456), new Point (264.2393, 18.5433)),
              new ClosePath ()
        };
    }
}
