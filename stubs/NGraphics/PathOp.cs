// NGraphics の代役 (stand-in): 本物の NGraphics (アプリが使っていた独自の fork) ではない。
// アプリの呼び出し側から書き起こしたもの。図形の計算は本物、描画はプラットフォームの仕事。

namespace NGraphics
{
	public abstract class PathOp
	{
		// Returns a copy of this operation with its points mapped by the transform.
		internal abstract PathOp TransformOp (Transform transform);
	}

	public class MoveTo : PathOp
	{
		public MoveTo (Point point)
		{
			Point = point;
		}

		public MoveTo (double x, double y)
			: this (new Point (x, y))
		{
		}

		public Point Point { get; private set; }

		internal override PathOp TransformOp (Transform transform)
		{
			return new MoveTo (transform.TransformPoint (Point));
		}
	}

	public class LineTo : PathOp
	{
		public LineTo (Point point)
		{
			Point = point;
		}

		public LineTo (double x, double y)
			: this (new Point (x, y))
		{
		}

		public Point Point { get; private set; }

		internal override PathOp TransformOp (Transform transform)
		{
			return new LineTo (transform.TransformPoint (Point));
		}
	}

	// Cubic Bezier curve from the current point to Point.
	public class CurveTo : PathOp
	{
		public CurveTo (Point control1, Point control2, Point point)
		{
			Control1 = control1;
			Control2 = control2;
			Point = point;
		}

		public Point Control1 { get; private set; }
		public Point Control2 { get; private set; }
		public Point Point { get; private set; }

		internal override PathOp TransformOp (Transform transform)
		{
			return new CurveTo (transform.TransformPoint (Control1), transform.TransformPoint (Control2), transform.TransformPoint (Point));
		}
	}

	public class ClosePath : PathOp
	{
		internal override PathOp TransformOp (Transform transform)
		{
			return new ClosePath ();
		}
	}
}
