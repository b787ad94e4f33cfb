/*
 * Draws a key face as a single open stroke; unlike the other number keys shown, it draws no
 * inverse label and turns off HasOption.
 */
using NGraphics;
using System.Collections.Generic;

namespace fx995.NControls.Numbers
{
    public class N1 : AbstractNumberBase
    {
        /// <summary>
        /// Open polyline of three segments with no ClosePath: a diagonal up to (86.04, 49.57), a
        /// short run to the right, then a vertical drop to y 96.01.
        /// </summary>
        private static IEnumerable<PathOp> n1 = new PathOp[]
        {
            new MoveTo(68.67383,65.5884),
            new LineTo(86.03906,49.5728),
            new LineTo(92.98145,49.5728),
            new LineTo(92.98145,96.0103),
        };

        public N1() {
            HasOption = false;
        }

        protected override void DrawMainGraphics( ICanvas canvas,Rect rect )
        {
            var width = 171.77954;
            // This is taller than the 84.19 height used by the other keys shown, so the points
            // down to y 96.01 still lie inside the box.
            var height = 136.91333;
            var transform = Transform.AspectFillRect(
                new Rect(0, 0, width, height),
                rect);
            var penWidth = PEN_WIDTH * transform.A;

            var pen = new Pen(COL_TEXT, penWidth);

            var path = new Path(n1, pen,null);
            path = path.TransformGeometry(transform);
            path.Draw(canvas);
        }
    }
}
