// NGraphics の代役 (stand-in): 本物の NGraphics (アプリが使っていた独自の fork) ではない。
// アプリの呼び出し側から書き起こしたもの。図形の計算は本物、描画はプラットフォームの仕事。
// Text is plain data here: the app measures and draws each span itself through ICanvas.

using System;
using System.Collections.Generic;

namespace NGraphics
{
	public enum TextAlignment
	{
		Left,
		Center,
		Right,
		Start,
		End,
	}

	public enum TextVerticalAlignment
	{
		Top,
		Middle,
		Center,
		Bottom,
		Baseline,
	}

	[Flags]
	public enum Typefaces
	{
		None = 0,
		Regular = 1,
		Bold = 2,
		Italic = 4,
		Oblique = 8,
		SansSerif = 16,
	}

	// How a span sits relative to the others. The app's three text drawers switch over
	// different subsets (Regular/Italic/Bold, Regular/Super/Sub, None/Subscript/Superscript),
	// so every name is a distinct value. None is 0, the value of an unset FontAttribute.
	public enum FontAttribute
	{
		None = 0,
		Regular,
		Italic,
		Bold,
		Sub,
		Super,
		Subscript,
		Superscript,
	}

	public class Font
	{
		public Font (string family, double size, Typefaces typefaces = Typefaces.Regular, FontAttribute attributes = FontAttribute.Regular)
		{
			Name = family;
			Size = size;
			Typeface = typefaces;
			Attribute = attributes;
		}

		public string Name { get; private set; }
		public double Size { get; private set; }
		public Typefaces Typeface { get; private set; }
		public FontAttribute Attribute { get; private set; }

		// A platform typeface object chosen by the app (e.g. an Android Typeface); null if none.
		public object SpecifiedTypeface { get; set; }
	}

	public class TextSpan
	{
		public TextSpan (string text)
		{
			Text = text;
		}

		public string Text { get; private set; }
		public Font Font { get; set; }
	}

	public class Text
	{
		public Text (Rect frame, TextAlignment alignment = TextAlignment.Center, TextVerticalAlignment verticalAlignment = TextVerticalAlignment.Baseline, Pen pen = null, Brush brush = null)
		{
			Frame = frame;
			Alignment = alignment;
			VerticalAlignment = verticalAlignment;
			Pen = pen;
			Brush = brush;
			Spans = new List<TextSpan> ();
		}

		public Rect Frame { get; private set; }
		public TextAlignment Alignment { get; private set; }
		public TextVerticalAlignment VerticalAlignment { get; private set; }
		public Pen Pen { get; private set; }
		public Brush Brush { get; private set; }
		public List<TextSpan> Spans { get; private set; }
	}

	// Filled in by the platform canvas. Size is the width by the full line height (ascent + descent).
	public class TextMetrics
	{
		public double Width { get; set; }
		public double Ascent { get; set; }
		public double Descent { get; set; }

		public Size Size { get { return new Size (Width, Ascent + Descent); } }
	}
}
