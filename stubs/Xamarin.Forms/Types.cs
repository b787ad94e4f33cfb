// Xamarin.Forms の代役 (stand-in): 本物の Xamarin.Forms ではない。
// アプリと XAML が使う値の型 (色、余白、グリッドの幅、配置) と列挙型、小さなインターフェース。
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    public struct Color
    {
        public double R { get; private set; }
        public double G { get; private set; }
        public double B { get; private set; }
        public double A { get; private set; }

        /// <summary>
        /// Components are kept as given, without the clamping to 0–1 that Xamarin.Forms applies.
        /// </summary>
        public Color(double r, double g, double b, double a = 1)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>"rrggbb" / "#rrggbb" / "aarrggbb" を読む</summary>
        public static Color FromHex(string hex)
        {
            hex = hex.TrimStart('#');
            // Shorthand is not expanded: "fff" parses as 0x000fff, giving red 0, green 15/255,
            // blue 1.0 and alpha 1, whereas Xamarin.Forms reads it as white.
            var argb = uint.Parse(hex, NumberStyles.HexNumber);
            var a = hex.Length == 8 ? (argb >> 24) & 0xff : 0xff;
            return new Color(((argb >> 16) & 0xff) / 255.0, ((argb >> 8) & 0xff) / 255.0, (argb & 0xff) / 255.0, a / 255.0);
        }

        /// <summary>
        /// Only these named colors exist, so XAML naming any other, such as Red, finds no field
        /// here, while Xamarin.Forms defines many more.
        /// </summary>
        public static readonly Color Default = new Color(-1, -1, -1, -1);
        public static readonly Color Black = FromHex("000000");
        public static readonly Color White = FromHex("ffffff");
        public static readonly Color Gray = FromHex("808080");
        public static readonly Color Silver = FromHex("c0c0c0");
    }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;

        public Thickness(double uniformSize)
            : this(uniformSize, uniformSize, uniformSize, uniformSize)
        {
        }

        public Thickness(double horizontalSize, double verticalSize)
            : this(horizontalSize, verticalSize, horizontalSize, verticalSize)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto,
    }

    public struct GridLength
    {
        public double Value { get; private set; }
        public GridUnitType GridUnitType { get; private set; }

        public GridLength(double value, GridUnitType type = GridUnitType.Absolute)
        {
            Value = value;
            GridUnitType = type;
        }

        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
        public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);
    }

    public enum LayoutAlignment
    {
        Start,
        Center,
        End,
        Fill,
    }

    public struct LayoutOptions
    {
        public LayoutAlignment Alignment { get; private set; }
        public bool Expands { get; private set; }

        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }

        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public enum StackOrientation
    {
        Vertical,
        Horizontal,
    }

    public enum ScrollOrientation
    {
        Vertical,
        Horizontal,
    }

    public enum TextAlignment
    {
        Start,
        Center,
        End,
    }

    [Flags]
    public enum FontAttributes
    {
        None = 0,
        Bold = 1,
        Italic = 2,
    }

    public enum LineBreakMode
    {
        NoWrap,
        WordWrap,
    }

    public enum NamedSize
    {
        Default,
        Micro,
        Small,
        Medium,
        Large,
    }

    public enum TableIntent
    {
        Settings,
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public string Name { get; private set; }

        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }
    }
}
