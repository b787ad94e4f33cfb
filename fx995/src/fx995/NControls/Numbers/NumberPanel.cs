/*
 * Lays out the key pad as a vertical stack with no spacing: a grid of twenty keys in five columns
 * and four rows, above a thin strip that holds SdX and SdDel under the last column. Rows and
 * columns are star-sized from the constants W, H and the gap sizes, so the proportions hold at any
 * size, and CalcHeight sets heights from the width to keep the aspect ratio. When the binding
 * context arrives, each grid key receives the view model's KeyCommand. The keys are told apart by
 * the Enums.Buttons CommandParameter set when each field is initialised.
 */
using NGraphics;
using Xamarin.Forms;

namespace fx995.NControls.Numbers
{
    public class NumberPanel : ContentView
    {
        /// <summary>
        /// Overall width and height of the key grid in design units. Five button widths plus four
        /// gaps give 37.7, and four button heights plus three gaps give 23.9.
        /// </summary>
        private const double W = 37.7;
        private const double H = 23.9;
        /// <summary>
        /// Height of the X/DEL strip in the same units as W.
        /// </summary>
        private const double XDEL_H = 1.64;
        private const double GAP_W = 0.85;
        private const double GAP_H = 0.55;

        private Grid _numGrid;
        private Grid _delGrid;
        private Grid _xDelGrid;

        private double BodyWidth { get { return 8.07058823529412; } }
        private double BodyHeight { get { return 10.113636363636363; } }
        private double ButtonWidth { get { return 6.860000000000001; } }
        private double ButtonHeight { get { return 5.5625; } }
        /// <summary>
        /// Percent of W: 6.86 / 37.7 × 100 ≈ 18.20, and the gap is 0.85 / 37.7 × 100 ≈ 2.25. Five
        /// buttons plus four gaps therefore total 100 stars and fill the width exactly.
        /// </summary>
        private double ButtonWidthRatio { get { return ButtonWidth / W * 100; } }
        /// <summary>
        /// Rows work the same way: 4 × 5.5625 + 3 × 0.55 = 23.9 = H, so the seven rows total 100
        /// stars.
        /// </summary>
        private double ButtonHeightRatio { get { return ButtonHeight / H * 100; } }

        private double GapWidthRatio { get { return GAP_W / W * 100; } }
        private double GapHeightRatio { get { return GAP_H / H * 100; } }

        /// <summary>
        /// Each key's CommandParameter is its Enums.Buttons value. Once every key shares
        /// KeyCommand, this value is the only thing that differs between them.
        /// </summary>
        N7 _n7 = new N7 { CommandParameter = Enums.Buttons.Num7 };
        N8 _n8 = new N8 { CommandParameter = Enums.Buttons.Num8 };
        N9 _n9 = new N9 { CommandParameter = Enums.Buttons.Num9 };
        Clear _clear = new Clear { CommandParameter = Enums.Buttons.Clear };
        AllClear _allClear = new AllClear { CommandParameter = Enums.Buttons.AllClear };

        N4 _n4 = new N4 { CommandParameter = Enums.Buttons.Num4 };
        N5 _n5 = new N5 { CommandParameter = Enums.Buttons.Num5 };
        N6 _n6 = new N6 { CommandParameter = Enums.Buttons.Num6 };
        Multiply _multiply = new Multiply { CommandParameter = Enums.Buttons.Multiply };
        Divide _divide = new Divide { CommandParameter = Enums.Buttons.Divide };

        N1 _n1 = new N1 { CommandParameter = Enums.Buttons.Num1 };
        N2 _n2 = new N2 { CommandParameter = Enums.Buttons.Num2 };
        N3 _n3 = new N3 { CommandParameter = Enums.Buttons.Num3 };
        Add _add = new Add { CommandParameter = Enums.Buttons.Add };
        Subtract _subtract = new Subtract { CommandParameter = Enums.Buttons.Subtract };

        N0 _n0 = new N0 { CommandParameter = Enums.Buttons.Num0 };
        Period _period = new Period { CommandParameter = Enums.Buttons.Period };
        Exp _exp = new Exp { CommandParameter = Enums.Buttons.Exp };
        Equal _equal = new Equal { CommandParameter = Enums.Buttons.Equal };
        MemoryPlus _memoryPlus = new MemoryPlus { CommandParameter = Enums.Buttons.MemoryPlus };

        public NumberPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Children.Add takes the column first, then the row. Keys sit only in even columns and
        /// rows, and the odd ones are gaps. _delGrid repeats the same column widths so that its
        /// only child, the X/DEL grid in column 8, lines up under the last key column.
        /// </summary>
        void InitializeComponent()
        {
            _numGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions = 
                {
                    new RowDefinition { Height = new GridLength(ButtonHeightRatio, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(GapHeightRatio, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(ButtonHeightRatio, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(GapHeightRatio, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(ButtonHeightRatio, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(GapHeightRatio, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(ButtonHeightRatio, GridUnitType.Star) },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(GapWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(GapWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(GapWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(GapWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) }
                },
                Children = { 
                    { _n7, 0, 0}, { _n8, 2, 0 }, { _n9, 4, 0 }, { _clear, 6, 0 }, { _allClear, 8, 0 },
                    { _n4, 0, 2}, { _n5, 2, 2 }, { _n6, 4, 2 }, { _multiply, 6, 2 }, { _divide, 8, 2 },
                    { _n1, 0, 4}, { _n2, 2, 4 }, { _n3, 4, 4 }, { _add, 6, 4 }, { _subtract, 8, 4 },
                    { _n0, 0, 6}, { _period, 2, 6 }, { _exp, 4, 6 }, { _equal, 6, 6 }, { _memoryPlus, 8, 6 },
                }
            };
            _xDelGrid = CreateXDelInnerGrid();
            _delGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions = 
                {
                    new RowDefinition(),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(GapWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(GapWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(GapWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(GapWidthRatio, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(ButtonWidthRatio, GridUnitType.Star) }
                },
                Children = {
                    { _xDelGrid, 8, 0 },
                }
            };
            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = AbstractButtonBase.XCOL_BASE_BACK,
                Spacing = 0,
            };
            stackLayout.Children.Add(_numGrid);
            stackLayout.Children.Add(_delGrid);
            Content = stackLayout;
        }

        /// <summary>
        /// X,DELボタンのレイアウトは、周囲のボタンの罫線がはみ出さない様に中央ボタンは22mmから10mmに縮めて下付きの文字に収まる十分なスペースを作る。
        /// </summary>
        /// <remarks>
        /// しかし、高さは普通にボタンが狭くなる分だけ落とすので、下付きの文字は更に小さくする。
        /// </remarks>
        Grid CreateXDelInnerGrid()
        {
            // The inner column stars 10 + 23 + 10 + 47 + 10 total 100. SdX gets 23% of the last
            // column's width and SdDel gets 47%, with 10% margins around and between them.
            var w10 = new GridLength(10, GridUnitType.Star);
            var w23 = new GridLength(23, GridUnitType.Star);
            var w47 = new GridLength(47, GridUnitType.Star);

            return new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions = 
                {
                    new RowDefinition(),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = w10 },
                    new ColumnDefinition { Width = w23 },
                    new ColumnDefinition { Width = w10 },
                    new ColumnDefinition { Width = w47 },
                    new ColumnDefinition { Width = w10 },
                },
                Children = {
                    { new SdX(), 1, 0 },
                    { new SdDel(), 3, 0 },
                }
            };
        }

        public void CalcHeight(double width)
        {
            // Heights follow the width at the W:H ratio. For a width of 377, the key grid gets 239
            // and each X/DEL grid gets 16.4. Both del grids get the same value because _xDelGrid
            // fills _delGrid's single row.
            _numGrid.HeightRequest = width * H / W;
            _delGrid.HeightRequest = width * XDEL_H / W;
            _xDelGrid.HeightRequest = width * XDEL_H / W;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The binding context must be a non-null MainViewModel: any other type fails the cast,
            // and null fails at vm.KeyCommand.
            var vm = (ViewModels.MainViewModel)BindingContext;
            // All twenty grid keys share one command. SdX and SdDel are created without fields, so
            // they get no command here.
            _n7.Command = vm.KeyCommand;
            _n8.Command = vm.KeyCommand;
            _n9.Command = vm.KeyCommand;
            _clear.Command = vm.KeyCommand;
            _allClear.Command = vm.KeyCommand;

            _n4.Command = vm.KeyCommand;
            _n5.Command = vm.KeyCommand;
            _n6.Command = vm.KeyCommand;
            _multiply.Command = vm.KeyCommand;
            _divide.Command = vm.KeyCommand;

            _n1.Command = vm.KeyCommand;
            _n2.Command = vm.KeyCommand;
            _n3.Command = vm.KeyCommand;
            _add.Command = vm.KeyCommand;
            _subtract.Command = vm.KeyCommand;

            _n0.Command = vm.KeyCommand;
            _period.Command = vm.KeyCommand;
            _exp.Command = vm.KeyCommand;
            _equal.Command = vm.KeyCommand;
            _memoryPlus.Command = vm.KeyCommand;
        }

        /// <summary>
        /// ドット記号が直ぐに再描画されないので、無理矢理再描画する
        /// </summary>
        internal void RedrawPeriod()
        {
            // Visibility is switched off and back on within one call, leaving the key visible
            // afterwards.
            _period.IsVisible = false;
            _period.IsVisible = true;
        }
    }
}
