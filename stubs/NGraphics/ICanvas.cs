// NGraphics の代役 (stand-in): 本物の NGraphics (アプリが使っていた独自の fork) ではない。
// アプリの呼び出し側から書き起こしたもの。図形の計算は本物、描画はプラットフォームの仕事。
// Only the interface: the platform canvases that implement it are not part of this build.

using System.Collections.Generic;

namespace NGraphics
{
	public interface ICanvas
	{
		TextMetrics MeasureText (string text, Font font);

		// Draws text in frame and returns the width drawn.
		double DrawTextEx (string text, Rect frame, Font font, TextAlignment alignment, TextVerticalAlignment verticalAlignment, Pen pen, Brush brush);

		// Used by Element.Draw.
		void DrawPath (IEnumerable<PathOp> ops, Pen pen, Brush brush);
		void DrawRectangle (Rect frame, Pen pen, Brush brush);
		void DrawEllipse (Rect frame, Pen pen, Brush brush);
	}
}
