// NGraphics の代役 (stand-in): 本物の NGraphics (アプリが使っていた独自の fork) ではない。
// アプリの呼び出し側から書き起こしたもの。図形の計算は本物、描画はプラットフォームの仕事。

using System.Collections.Generic;

namespace NGraphics
{
	public abstract class Element
	{
		protected Element (Pen pen, Brush brush)
		{
			Pen = pen;
			Brush = brush;
		}

		public Pen Pen { get; set; }
		public Brush Brush { get; set; }

		// Returns a new element whose geometry is mapped by the transform; this one is unchanged.
		public abstract Element TransformGeometry (Transform transform);

		public abstract void Draw (ICanvas canvas);

		// Maps the corners of a frame (the transforms here only scale and move).
		internal static Rect TransformFrame (Rect frame, Transform transform)
		{
			var p1 = transform.TransformPoint (new Point (frame.Left, frame.Top));
			var p2 = transform.TransformPoint (new Point (frame.Right, frame.Bottom));
			var x = System.Math.Min (p1.X, p2.X);
			var y = System.Math.Min (p1.Y, p2.Y);
			return new Rect (x, y, System.Math.Abs (p2.X - p1.X), System.Math.Abs (p2.Y - p1.Y));
		}
	}

	public class Path : Element
	{
		public Path (IEnumerable<PathOp> operations, Pen pen, Brush brush = null)
			: base (pen, brush)
		{
			Operations = new List<PathOp> (operations);
		}

		public List<PathOp> Operations { get; private set; }

		public override Path TransformGeometry (Transform transform)
		{
			var ops = new List<PathOp> (Operations.Count);
			foreach (var op in Operations)
				ops.Add (op.TransformOp (transform));
			return new Path (ops, Pen, Brush);
		}

		public override void Draw (ICanvas canvas)
		{
			canvas.DrawPath (Operations, Pen, Brush);
		}
	}

	public class Rectangle : Element
	{
		public Rectangle (Rect frame, Pen pen, Brush brush)
			: base (pen, brush)
		{
			Frame = frame;
		}

		public Rectangle (Point position, Size size, Pen pen, Brush brush)
			: this (new Rect (position.X, position.Y, size.Width, size.Height), pen, brush)
		{
		}

		public Rect Frame { get; private set; }

		public override Element TransformGeometry (Transform transform)
		{
			return new Rectangle (TransformFrame (Frame, transform), Pen, Brush);
		}

		public override void Draw (ICanvas canvas)
		{
			canvas.DrawRectangle (Frame, Pen, Brush);
		}
	}

	public class Ellipse : Element
	{
		// A circle whose bounding box starts at position.
		public Ellipse (Point position, double diameter)
			: this (new Rect (position.X, position.Y, diameter, diameter), null, null)
		{
		}

		internal Ellipse (Rect frame, Pen pen, Brush brush)
			: base (pen, brush)
		{
			Frame = frame;
		}

		internal Rect Frame { get; private set; }

		public override Element TransformGeometry (Transform transform)
		{
			return new Ellipse (TransformFrame (Frame, transform), Pen, Brush);
		}

		public override void Draw (ICanvas canvas)
		{
			canvas.DrawEllipse (Frame, Pen, Brush);
		}
	}
}
