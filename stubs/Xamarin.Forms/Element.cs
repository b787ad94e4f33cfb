// Xamarin.Forms の代役 (stand-in): 本物の Xamarin.Forms ではない。
// 要素ツリー (親子、BindingContext の継承、名前の登録) と VisualElement / View の、アプリが使うプロパティだけ。
// 描画もレイアウト計算もしない: それはプラットフォームの仕事。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Element : BindableObject
    {
        Element _parent;
        internal readonly Dictionary<string, object> NameScope = new Dictionary<string, object>();

        public Element Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                if (value != null) SetInheritedBindingContext(value.BindingContext);
            }
        }

        /// <summary>論理ツリーの子 (プラットフォームがたどる)</summary>
        public virtual IEnumerable<Element> LogicalChildren
        {
            get { return Enumerable.Empty<Element>(); }
        }

        protected override void OnBindingContextChanged()
        {
            foreach (var child in LogicalChildren)
            {
                child.SetInheritedBindingContext(BindingContext);
            }
            base.OnBindingContextChanged();
        }

        /// <summary>子が一つの要素の LogicalChildren</summary>
        internal static IEnumerable<Element> OneOrNone(Element child)
        {
            return child == null ? Enumerable.Empty<Element>() : new[] { child };
        }

        /// <summary>子を受け入れる (親を設定し BindingContext を渡す)</summary>
        internal T Adopt<T>(T child) where T : Element
        {
            if (child != null) child.Parent = this;
            return child;
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            object found;
            return element.NameScope.TryGetValue(name, out found) ? (T)found : default(T);
        }
    }

    public struct Rectangle
    {
        public double X, Y, Width, Height;

        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public class VisualElement : Element
    {
        public static readonly BindableProperty IsEnabledProperty =
            BindableProperty.Create("IsEnabled", typeof(bool), typeof(VisualElement), true);

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        /// <summary>
        /// In this stub, IsVisible is a plain property, so changing it notifies nothing; in
        /// Xamarin.Forms it is bindable and raises PropertyChanged.
        /// </summary>
        public bool IsVisible { get; set; } = true;
        public double Opacity { get; set; } = 1;
        public double Scale { get; set; } = 1;
        public double WidthRequest { get; set; } = -1;
        public double HeightRequest { get; set; } = -1;
        public Color BackgroundColor { get; set; } = Color.Default;

        /// <summary>プラットフォームが領域を割り当てる</summary>
        public void Layout(Rectangle bounds)
        {
            // This stub only passes the width and height to OnSizeAllocated; Xamarin.Forms also
            // sets Bounds, X, Y, Width and Height from the rectangle.
            OnSizeAllocated(bounds.Width, bounds.Height);
        }

        protected virtual void OnSizeAllocated(double width, double height)
        {
        }
    }

    public class View : VisualElement
    {
        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
        public Thickness Margin { get; set; }
    }

    /// <summary>アニメーションの緩急 (描画しないので名前だけ)</summary>
    public class Easing
    {
        public static readonly Easing CubicInOut = new Easing();
    }

    public static class ViewExtensions
    {
        /// <summary>拡大率の変化: 描画のない代役では、すぐに最終値になる</summary>
        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null)
        {
            view.Scale = scale;
            return Task.FromResult(true);
        }
    }
}
