/*
 * Lays out 19 function keys in a fixed 3-by-6 grid. The keys are separated by 1-unit gaps where
 * the frame-coloured grid background shows through as lines. Each key is given a Buttons value as
 * its CommandParameter when the field is created. Once a MainViewModel arrives as the binding
 * context, every key is pointed at its single KeyCommand, so the parameter alone tells which key
 * was pressed. CalcHeight keeps the view's height at the 16 : 37.7 aspect ratio for a given width.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using fx995.NControls.Functions;
using fx995.ViewModels;
using NGraphics;
using fx995.NControls;
using fx995.Enums;
using fx995.Models;


namespace fx995.NControls.Functions
{
    public class FunctionPanel : ContentView
    {
        /// <summary>
        /// Reference aspect for CalcHeight. The grid's absolute size is 7 × 1 + 6 × 14.5417 = 94.25
        /// wide and 4 × 1 + 3 × 12 = 40 high, which is exactly 2.5 times W by H.
        /// </summary>
        private const double W = 37.7;
        private const double H = 16;

        private const double LINE = 0.4;

        double BodyWidth { get => 14.541666666666668; }
        double BodyHeight { get => 11.999999999999998; }

        /// <summary>
        /// Exposes the INV key itself, so outside code can reach that one key directly.
        /// </summary>
        public Inverse InverseKey { get => _inverse; }

        private Inverse _inverse = new Inverse() { CommandParameter = Buttons.Inverse };
        private Mode _mode = new Mode() { CommandParameter = Buttons.Mode };
        private SquareRoot _squareRoot = new SquareRoot() { CommandParameter = Buttons.SquareRoot };
        private Log _log = new Log() { CommandParameter = Buttons.Log };
        private Ln _ln = new Ln() { CommandParameter = Buttons.Ln };
        private On _on = new On() { CommandParameter = Buttons.On };
        private Fraction _fraction = new Fraction() { CommandParameter = Buttons.Fraction };
        private Dms _dms = new Dms() { CommandParameter = Buttons.HourMinuteSecond };
        private Hyperbolic _hyperbolic = new Hyperbolic() { CommandParameter = Buttons.Hyperbolic };
        private Sin _sin = new Sin() { CommandParameter = Buttons.Sin };
        private Cos _cos = new Cos() { CommandParameter = Buttons.Cos };
        private Tan _tan = new Tan() { CommandParameter = Buttons.Tan };
        private SignChange _signChange = new SignChange() { CommandParameter = Buttons.SignChange };
        private Xy _xy = new Xy() { CommandParameter = Buttons.X2Y };
        /// <summary>
        /// Created without a CommandParameter, unlike the other keys.
        /// </summary>
        private Kakko _kakko = new Kakko();
        private Permutation _permutation = new Permutation() { CommandParameter = Buttons.KakkoOpen };
        private Combination _combination = new Combination() { CommandParameter = Buttons.KakkoClose };
        private MemoryIn _memoryIn = new MemoryIn() { CommandParameter = Buttons.MemoryIn };
        private MemoryRecall _memoryRecall = new MemoryRecall() { CommandParameter = Buttons.MemoryRecall };

        public FunctionPanel ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Rows and columns alternate between 1-unit line tracks and body tracks. Keys go only at
		/// odd indices (rows 1, 3, 5 and columns 1 to 11), so every even track stays an empty gap.
		/// </summary>
		void InitializeComponent ()
		{
			var grid = new Xamarin.Forms.Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0,0),
				Padding = new Thickness(0),
				RowSpacing = 0,
				ColumnSpacing = 0
				
			};
		

			var gridLine = new GridLength(1, GridUnitType.Absolute);
			var gridHeight = new GridLength(BodyHeight, GridUnitType.Absolute);

			var gridWidth = new GridLength(BodyWidth, GridUnitType.Absolute);

			grid.RowDefinitions.Add (new RowDefinition { Height = gridLine});
			grid.RowDefinitions.Add (new RowDefinition { Height = gridHeight});
			grid.RowDefinitions.Add (new RowDefinition { Height = gridLine});
			grid.RowDefinitions.Add (new RowDefinition { Height = gridHeight});
			grid.RowDefinitions.Add (new RowDefinition { Height = gridLine});
			grid.RowDefinitions.Add (new RowDefinition { Height = gridHeight});
			grid.RowDefinitions.Add (new RowDefinition { Height = gridLine});

			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridLine });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridWidth});
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridLine });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridWidth});
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridLine });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridWidth});
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridLine });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridWidth});
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridLine });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridWidth});
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridLine });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridWidth});
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = gridLine });

			// The gaps show this colour, which draws the grid lines between keys.
			grid.BackgroundColor = AbstractButtonBase.XCOL_FRAME;

			grid.Children.Add(_inverse, 1, 1);
			grid.Children.Add(_mode, 3, 1);
			grid.Children.Add(_squareRoot, 5, 1);
			grid.Children.Add(_log, 7, 1);
			grid.Children.Add(_ln, 9, 1);
			grid.Children.Add(_on, 11, 1);

			grid.Children.Add(_fraction, 1, 3);
			grid.Children.Add(_dms, 3, 3);
			grid.Children.Add(_hyperbolic, 5, 3);
			grid.Children.Add(_sin, 7, 3);
			grid.Children.Add(_cos, 9, 3);
			grid.Children.Add(_tan, 11, 3);

			grid.Children.Add(_signChange, 1, 5);
			grid.Children.Add(_xy, 3, 5);
			// Spans columns 5 to 7 of the bottom row, the gap between them included. It is added
			// before the two keys placed in columns 5 and 7, so those keys come after it in the
			// child order.
			grid.Children.Add(_kakko, 5, 8, 5, 6);
			grid.Children.Add(_permutation, 5, 5);
			grid.Children.Add(_combination, 7, 5);
			grid.Children.Add(_memoryIn, 9, 5);
			grid.Children.Add(_memoryRecall, 11, 5);


			this.Content = grid;
		}

        /// <summary>
        /// Example: a width of 377 gives 377 × 16 / 37.7 = 160.
        /// </summary>
        public void CalcHeight(double width)
        {
            HeightRequest = (width * H) / W;
        }

        /// <summary>
        /// Every key shares one command. A null binding context causes a NullReferenceException at
        /// the first KeyCommand read, and a context of any other type throws InvalidCastException
        /// at the cast.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var viewModel = (MainViewModel)BindingContext;

            _inverse.Command = viewModel.KeyCommand;
            _mode.Command = viewModel.KeyCommand;
            _squareRoot.Command = viewModel.KeyCommand;
            _log.Command = viewModel.KeyCommand;
            _ln.Command = viewModel.KeyCommand;
            _on.Command = viewModel.KeyCommand;
            _fraction.Command = viewModel.KeyCommand;
            _dms.Command = viewModel.KeyCommand;
            _hyperbolic.Command = viewModel.KeyCommand;
            _sin.Command = viewModel.KeyCommand;
            _cos.Command = viewModel.KeyCommand;
            _tan.Command = viewModel.KeyCommand;
            _signChange.Command = viewModel.KeyCommand;
            _xy.Command = viewModel.KeyCommand;
            _kakko.Command = viewModel.KeyCommand;
            _permutation.Command = viewModel.KeyCommand;
            _combination.Command = viewModel.KeyCommand;
            _memoryIn.Command = viewModel.KeyCommand;
            _memoryRecall.Command = viewModel.KeyCommand;
            

        }
    }

}
