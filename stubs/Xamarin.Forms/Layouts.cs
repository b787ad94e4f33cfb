// Xamarin.Forms の代役 (stand-in): 本物の Xamarin.Forms ではない。
// 子を持つビュー (ContentView, StackLayout, Grid, ScrollView)。子の親子関係と Grid の添付プロパティだけを持ち、
// 子の位置や大きさの計算はしない (プラットフォームの仕事)。
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms
{
    [ContentProperty("Content")]
    public class ContentView : View
    {
        View _content;

        public View Content
        {
            get { return _content; }
            set { _content = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return OneOrNone(_content); }
        }
    }

    [ContentProperty("Content")]
    public class ScrollView : ContentView
    {
        public ScrollOrientation Orientation { get; set; }
    }

    /// <summary>追加された子を親に結びつけるリスト</summary>
    public class ElementCollection<T> : Collection<T> where T : Element
    {
        readonly Element _owner;

        internal ElementCollection(Element owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// In this stub, only insertion adopts the item: a child put in through the indexer keeps
        /// its old Parent, while Xamarin.Forms layouts also parent replaced children.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, _owner.Adopt(item));
        }
    }

    [ContentProperty("Children")]
    public abstract class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    [ContentProperty("Children")]
    public class StackLayout : Layout
    {
        public StackLayout()
        {
            Children = new ElementCollection<View>(this);
        }

        public IList<View> Children { get; private set; }
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; } = 6;

        public override IEnumerable<Element> LogicalChildren
        {
            get { return Children; }
        }
    }

    public sealed class RowDefinition
    {
        public GridLength Height { get; set; } = GridLength.Star;
    }

    public sealed class ColumnDefinition
    {
        public GridLength Width { get; set; } = GridLength.Star;
    }

    [ContentProperty("Children")]
    public class Grid : Layout
    {
        public static readonly BindableProperty RowProperty = BindableProperty.Create("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.Create("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnProperty = BindableProperty.Create("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.Create("ColumnSpan", typeof(int), typeof(Grid), 1);

        public Grid()
        {
            Children = new GridChildren(this);
        }

        public GridChildren Children { get; private set; }
        public IList<RowDefinition> RowDefinitions { get; set; } = new List<RowDefinition>();
        public IList<ColumnDefinition> ColumnDefinitions { get; set; } = new List<ColumnDefinition>();
        public double RowSpacing { get; set; } = 6;
        public double ColumnSpacing { get; set; } = 6;

        public override IEnumerable<Element> LogicalChildren
        {
            get { return Children; }
        }

        public class GridChildren : ElementCollection<View>
        {
            internal GridChildren(Grid owner)
                : base(owner)
            {
            }

            public void Add(View view, int left, int top)
            {
                Add(view, left, left + 1, top, top + 1);
            }

            /// <summary>
            /// This stub accepts any bounds, whereas Xamarin.Forms throws
            /// ArgumentOutOfRangeException when left or top is negative, or when right or bottom
            /// does not exceed left or top.
            /// </summary>
            public void Add(View view, int left, int right, int top, int bottom)
            {
                view.SetValue(ColumnProperty, left);
                view.SetValue(ColumnSpanProperty, right - left);
                view.SetValue(RowProperty, top);
                view.SetValue(RowSpanProperty, bottom - top);
                Add(view);
            }
        }
    }
}
