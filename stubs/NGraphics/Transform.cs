// NGraphics の代役 (stand-in): 本物の NGraphics (アプリが使っていた独自の fork) ではない。
// アプリの呼び出し側から書き起こしたもの。図形の計算は本物、描画はプラットフォームの仕事。

using System;

namespace NGraphics
{
	// Affine transform: x' = A*x + C*y + E,  y' = B*x + D*y + F.
	public struct Transform
	{
		public double A;
		public double B;
		public double C;
		public double D;
		public double E;
		public double F;

		public Transform (double a, double b, double c, double d, double e, double f)
		{
			A = a;
			B = b;
			C = c;
			D = d;
			E = e;
			F = f;
		}

		public Point TransformPoint (Point p)
		{
			return new Point (A * p.X + C * p.Y + E, B * p.X + D * p.Y + F);
		}

		// Scales source uniformly so that it fits inside destination (the smaller of the two
		// ratios), and centres it there. A = D = scale, E/F = offset of the scaled source.
		public static Transform AspectFillRect (Rect source, Rect destination)
		{
			var scale = Math.Min (destination.Width / source.Width, destination.Height / source.Height);
			var e = destination.X + (destination.Width - source.Width * scale) / 2 - source.X * scale;
			var f = destination.Y + (destination.Height - source.Height * scale) / 2 - source.Y * scale;
			return new Transform (scale, 0, 0, scale, e, f);
		}
	}
}
