// NGraphics の代役 (stand-in): 本物の NGraphics (アプリが使っていた独自の fork) ではない。
// アプリの呼び出し側から書き起こしたもの。図形の計算は本物、描画はプラットフォームの仕事。

namespace NGraphics
{
	// Components are doubles from 0 to 1.
	public struct Color
	{
		public double R;
		public double G;
		public double B;
		public double A;

		public Color (double r, double g, double b, double a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		public static Color FromRGB (double r, double g, double b, double a)
		{
			return new Color (r, g, b, a);
		}
	}

	public abstract class Brush
	{
	}

	public class SolidBrush : Brush
	{
		public SolidBrush (Color color)
		{
			Color = color;
		}

		public Color Color { get; private set; }
	}

	public class Pen
	{
		public Pen (Color color, double width)
		{
			Color = color;
			Width = width;
		}

		public Color Color { get; private set; }
		public double Width { get; private set; }
	}
}
