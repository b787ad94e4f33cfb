// NGraphics の代役 (stand-in): 本物の NGraphics (アプリが使っていた独自の fork) ではない。
// アプリの呼び出し側から書き起こしたもの。図形の計算は本物、描画はプラットフォームの仕事。

namespace NGraphics
{
	public struct Point
	{
		public double X;
		public double Y;

		public Point (double x, double y)
		{
			X = x;
			Y = y;
		}
	}

	public struct Size
	{
		public static readonly Size Zero = new Size (0, 0);

		public double Width;
		public double Height;

		public Size (double width, double height)
		{
			Width = width;
			Height = height;
		}
	}

	public struct Rect
	{
		public double X;
		public double Y;
		public double Width;
		public double Height;

		public Rect (double x, double y, double width, double height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public double Left { get { return X; } }
		public double Top { get { return Y; } }
		public double Right { get { return X + Width; } }
		public double Bottom { get { return Y + Height; } }
		public Size Size { get { return new Size (Width, Height); } }
	}

	// Only named by an unused alias in the app (GLabel.cs); the alias needs the type to exist.
	public class Matrix
	{
	}
}
