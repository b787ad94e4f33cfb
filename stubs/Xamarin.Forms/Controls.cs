// Xamarin.Forms の代役 (stand-in): 本物の Xamarin.Forms ではない。
// XAML とアプリが使うコントロール。値を持つだけで、描画はプラットフォームの仕事。
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class Span
    {
        public string Text { get; set; }
    }

    [ContentProperty("Spans")]
    public class FormattedString
    {
        public IList<Span> Spans { get; } = new List<Span>();

        public override string ToString()
        {
            return string.Concat(Spans.Select(s => s.Text));
        }
    }

    public class Label : View
    {
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create("FontSize", typeof(double), typeof(Label), -1.0);

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// In this stub, Text is a plain property, so setting it raises no PropertyChanged and it
        /// cannot take a binding; in Xamarin.Forms, Text is a bindable property.
        /// </summary>
        public string Text { get; set; }
        public FormattedString FormattedText { get; set; }
        public Color TextColor { get; set; } = Color.Default;
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public LineBreakMode LineBreakMode { get; set; }
    }

    public class BoxView : View
    {
        public Color Color { get; set; } = Color.Default;
    }

    public abstract class WebViewSource
    {
    }

    public class HtmlWebViewSource : WebViewSource
    {
        public string Html { get; set; }
        public string BaseUrl { get; set; }
    }

    public class WebView : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create("Source", typeof(WebViewSource), typeof(WebView), null);

        public WebViewSource Source
        {
            get { return (WebViewSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }

    public class Switch : View
    {
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create("IsToggled", typeof(bool), typeof(Switch), false, BindingMode.TwoWay);

        public bool IsToggled
        {
            get { return (bool)GetValue(IsToggledProperty); }
            set { SetValue(IsToggledProperty, value); }
        }
    }

    public class Slider : View
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create("Value", typeof(double), typeof(Slider), 0.0, BindingMode.TwoWay);

        /// <summary>
        /// This stub does not clamp Value to Minimum and Maximum, unlike Xamarin.Forms, which
        /// coerces it into that range.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double Minimum { get; set; }
        public double Maximum { get; set; } = 1;
    }

    public class Button : View
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(ICommand), typeof(Button), null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter { get; set; }
        public string Text { get; set; }

        /// <summary>プラットフォームが押されたことを知らせる</summary>
        public void SendClicked()
        {
            // This stub only runs the command; Xamarin.Forms also raises the Button's Clicked
            // event when it is pressed.
            if (IsEnabled && Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }

    public abstract class Cell : Element
    {
    }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View _view;

        public View View
        {
            get { return _view; }
            set { _view = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return OneOrNone(_view); }
        }
    }

    /// <summary>セル (TableSection) やセクション (TableRoot) を並べる要素</summary>
    public abstract class TableSectionBase<T> : Element, IEnumerable<T> where T : Element
    {
        readonly ElementCollection<T> _items;

        protected TableSectionBase()
        {
            _items = new ElementCollection<T>(this);
        }

        public string Title { get; set; }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return _items; }
        }

        public void Add(T item)
        {
            _items.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class TableSection : TableSectionBase<Cell>
    {
    }

    public class TableRoot : TableSectionBase<TableSection>
    {
    }

    [ContentProperty("Root")]
    public class TableView : View
    {
        TableRoot _root;

        public TableRoot Root
        {
            get { return _root; }
            set { _root = Adopt(value); }
        }

        public TableIntent Intent { get; set; }
        public bool HasUnevenRows { get; set; }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return OneOrNone(_root); }
        }
    }

    public class ImageSource
    {
        /// <summary>埋め込みリソース名</summary>
        public string Resource { get; private set; }

        /// <summary>
        /// This stub only keeps the resource name, whereas Xamarin.Forms returns an image source
        /// that loads the embedded resource.
        /// </summary>
        public static ImageSource FromResource(string resource)
        {
            return new ImageSource { Resource = resource };
        }
    }
}
