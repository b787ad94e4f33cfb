/*
 * Draws a key face and its inverse label. The face is a closed outline, stroked but not filled,
 * held in one static path and mapped from a fixed design box into the key's rectangle on each
 * draw. The label is the text "RND". Both overrides rely on the AbstractNumberBase class for
 * PEN_WIDTH, the colour constants and DrawText; that class decides when each override runs.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
    public class N0 : AbstractNumberBase
    {
        /// <summary>
        /// Design-space outline: one MoveTo, seventeen cubic CurveTo segments and a ClosePath,
        /// looping through roughly x 59.5 to 110.2 and y 18.1 to 61.4. The last curve ends at
        /// (59.50, 42.20), so ClosePath adds a straight left edge back up to the start at y 36.66.
        /// </summary>
        private static IEnumerable<PathOp> n0 = new PathOp[]
        {
            new MoveTo(59.50293,36.6591),
            new CurveTo(
                new Point(59.81963,32.762),
                new Point(59.73656,27.743),
                new Point(60.45313,24.9668)),
            new CurveTo(
                new Point(61.16969,22.1905),
                new Point(61.90953,21.0732),
                new Point(63.80274,20)),
            new CurveTo(
                new Point(65.69594,18.9267),
                new Point(68.39911,18.8355),
                new Point(71.81348,18.5263)),
            new CurveTo(
                new Point(75.22785,18.2171),
                new Point(79.97179,18.1622),
                new Point(84.29102,18.14450)),
            new CurveTo(
                new Point(88.61025,18.12680),
                new Point(94.30487,18.13120),
                new Point(97.73145,18.41990)),
            new CurveTo(
                new Point(101.15802,18.70860),
                new Point(102.94876,18.83390),
                new Point(104.85254,19.87690)),
            new CurveTo(
                new Point(106.75632,20.91990),
                new Point(108.29160,22.369),
                new Point(109.15527,24.6787)),
            new CurveTo(
                new Point(110.01895,26.98840),
                new Point(109.87697,30.29390),
                new Point(110.03516,33.73630)),
            new CurveTo(
                new Point(110.19333,37.17870),
                new Point(110.36765,41.82590),
                new Point(110.10449,45.3349)),
            new CurveTo(
                new Point(109.84134,48.844),
                new Point(109.78909,52.335),
                new Point(108.45606,54.7929)),
            new CurveTo(
                new Point(107.12302,57.25080),
                new Point(104.87766,59.01860),
                new Point(102.10547,60.08390)),
            new CurveTo(
                new Point(99.33328,61.14920),
                new Point(95.85344,60.99310),
                new Point(91.82129,61.1855)),
            new CurveTo(
                new Point(87.78914,61.37790),
                new Point(81.86337,61.35630),
                new Point(77.91016,61.2382)),
            new CurveTo(
                new Point(73.95694,61.12020),
                new Point(70.75543,61.08850),
                new Point(68.09961,60.47750)),
            new CurveTo(
                new Point(65.44379,59.86650),
                new Point(63.34198,59.01220),
                new Point(61.97363,57.5722)),
            new CurveTo(
                new Point(60.60529,56.13230),
                new Point(60.30058,54.39800),
                new Point(59.88867,51.8369)),
            new CurveTo(
                new Point(59.47676,49.27570),
                new Point(59.63085,45.41460),
                new Point(59.50195,42.2041)),
            new ClosePath(),
        };

        protected override void DrawMainGraphics( ICanvas canvas,Rect rect )
        {
            // Size of the design box the path coordinates are written in; AspectFillRect maps this
            // box onto rect.
            var width = 171.77954;
            var height = 84.188965;
            var transform = Transform.AspectFillRect(
                new Rect(0, 0, width, height),
                rect);
            // A is the transform's horizontal scale, so the stroke grows and shrinks with the
            // outline: with A = 0.5 the pen is half of PEN_WIDTH wide.
            var penWidth = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, penWidth);

            // The null brush leaves the outline unfilled, so only the pen's stroke is drawn.
            var path = new Path(n0, pen,null);
            // Maps the path from design units into rect's coordinates; the returned path is the
            // one drawn.
            path = path.TransformGeometry(transform);
            path.Draw(canvas);
        }

        /// <summary>
        /// Draws "RND" centred both ways in rect, in sans-serif at the caller's fontSize. Unlike
        /// the labels of the other keys shown, it sets no SpecifiedTypeface and uses COL_FUNC_TEXT
        /// rather than COL_SD_TEXT.
        /// </summary>
        protected override void DrawInverseContent( ICanvas canvas, Rect rect, Transform transform, Size offset, double fontSize )
        {
            var text = new Text(rect, TextAlignment.Center, TextVerticalAlignment.Middle, null, null);
            text.Spans.Add(new TextSpan("RND")
            {
                Font = new Font(
                    family: "sans-serif",
                    size: fontSize,
                    typefaces: Typefaces.None,
                    attributes: FontAttribute.None )
            });
            DrawText(canvas, rect, transform, offset, text, COL_FUNC_TEXT);
        }
    }
}
