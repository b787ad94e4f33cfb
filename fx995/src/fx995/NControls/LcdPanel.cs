/*
 * Shows a calculator register value as an LCD. A silver frame grid holds the LCD area, which
 * stacks an Indicator above an 11-digit mantissa and a 3-digit raised exponent made of Digit
 * views. Text is bound to XRegisterValue; each change clears all digits, converts the value with
 * ValueUtil.GetDisplayValue, and writes the mantissa, the exponent and the bracket level into the
 * digit arrays. In both arrays index 0 is the rightmost digit, so the setters reverse their
 * strings. CalcHeight must be given the available width to fix the frame height and size the
 * indicator.
 */
using System;
using Xamarin.Forms;

using Core.Numbers;
using fx995.Models;
using fx995.Utils;
using Core;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using System.Linq;

namespace fx995.NControls
{
    public class LcdPanel : NControl.Abstractions.NControlView 
    {
        /// <summary>
        /// The frame columns are percentages derived from these: 33.4 / 37.7 ≈ 88.594% for the LCD,
        /// and (37.7 − 33.4) / 2 / 37.7 ≈ 5.703% for each side.
        /// </summary>
        private const double W = 37.7;
		private const double H = 8.64;
		private const double LCD_W = 33.4;
		private const double LCD_H = 7.36;
		private const double FrameHeightRatio = 7.407407407407408;
		private const double MarginRatio = 1;
		private const double IndicatorRatio = 38;
		private const double LcdHeightRatio = 51.111111111111114;
		private const double IndicatorHeightRatio = 32.370370370370374;
		private const double MarginHeightRatio = 0.8518518518518519;
		private const double FrameWidthRatio = 5.702917771883294;
		private const double LcdWidthRatio = 88.59416445623341;
		private const int ROW_NUM = 0;
		
		/// <summary>
		/// _segs[0] is _d1, the rightmost mantissa column, and _exps[0] is _e1, the rightmost
		/// exponent column.
		/// </summary>
		private Digit [] _segs;
		private Digit [] _exps;
		private Indicator _indicator;

		public LcdPanel() 
            : base()
		{
			// The _d and _e fields are created by their initializers before this body runs, so the
			// arrays hold the same instances that are later placed in the grids.
			InitializeDigits();

			_frame = CreateFramePart();
			_frame.BackgroundColor = Color.Silver;
			
			var lcd = CreateLCDPart();
			_frame.Children.Add(lcd, 1, 1);

			Content = _frame;
			// Each change of XRegisterValue on the binding context runs HandleTextPropertyChanged.
			this.SetBinding(LcdPanel.TextProperty, new Binding ("XRegisterValue"));
		}

		private void InitializeDigits ()
		{
			_segs = new Digit[] {
				_d1 , _d2 , _d3 , _d4  , _d5 ,  _d6 , _d7 , _d8 , _d9 , _d10 , _d11
			};
			_exps = new Digit[] {
				_e1 ,  _e2 ,  _e3
			};
		}

		private Grid CreateDefaultGrid ()
		{
			var grid = new Grid {
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0),
				Padding = new Thickness (0),
				RowSpacing = 0,
				ColumnSpacing = 0
			};

			return grid;
		}

		private Grid CreateFramePart ()
		{
			var grid = CreateDefaultGrid ();
			grid.RowDefinitions.Add (new RowDefinition () {
				Height = new GridLength (FrameHeightRatio , GridUnitType.Star)
			});
			grid.RowDefinitions.Add (new RowDefinition () { 
				Height = new GridLength (85.48148148148150 , GridUnitType.Star)
			});
			grid.RowDefinitions.Add (new RowDefinition () {
				Height  = new GridLength ( FrameHeightRatio , GridUnitType.Star)
			});

			grid.ColumnDefinitions.Add (new ColumnDefinition () {
				Width = new GridLength (FrameWidthRatio, GridUnitType.Star)
			});
			grid.ColumnDefinitions.Add (new ColumnDefinition () {
				Width = new GridLength (LcdWidthRatio, GridUnitType.Star)
			});
			grid.ColumnDefinitions.Add (new ColumnDefinition () {
				Width = new GridLength (FrameWidthRatio, GridUnitType.Star)
			});

			return grid;
		}

		private static Color LcdBackgroundColor = Color.FromHex("a5a687");

		/// <summary>
		/// Rows are an auto row for the top border line, then margin, indicator, number and margin
		/// weighted 1 : 32.37 : 51.11 : 1; an auto first column holds the left border line.
		/// </summary>
		private View CreateLCDPart ()
		{
			var grid = CreateDefaultGrid ();
			grid.BackgroundColor = LcdBackgroundColor;

			grid.RowDefinitions.Add (new RowDefinition () { Height = GridLength.Auto });
			grid.RowDefinitions.Add (new RowDefinition () { Height = new GridLength (MarginRatio , GridUnitType.Star) });
			grid.RowDefinitions.Add (new RowDefinition () { Height = new GridLength (IndicatorHeightRatio , GridUnitType.Star) });
			grid.RowDefinitions.Add (new RowDefinition () { Height = new GridLength (LcdHeightRatio , GridUnitType.Star) });
			grid.RowDefinitions.Add (new RowDefinition () { Height = new GridLength (MarginRatio , GridUnitType.Star) });

			grid.ColumnDefinitions.Add (new ColumnDefinition () { Width = GridLength.Auto});
			grid.ColumnDefinitions.Add (new ColumnDefinition ());

			var borderHorizontal = new BoxView {
				BackgroundColor = Color.Gray,
				HeightRequest = 1
			};
			var borderVertical = new BoxView {
				BackgroundColor = Color.Gray,
				WidthRequest = 1
			};

			// Add(view, left, right, top, bottom): the horizontal line spans both columns of row 0
			// and the vertical line spans all five rows of column 0, giving gray top and left
			// edges.
			grid.Children.Add (borderHorizontal, 0, 2, 0, 1);
			grid.Children.Add (borderVertical, 0, 1, 0, 5);

			// Indicator Part
			_indicator = new Indicator();
			grid.Children.Add (_indicator, 1, 2);

			// Number Part
			Body = CreateNumberPart ();
			grid.Children.Add (Body , 1 , 3);
			
			return grid;
		}

		private View CreateNumberPart ()
		{
			var grid = CreateDefaultGrid ();
			// Width is split 11 : 2 between three exponent columns and eleven mantissa columns, so
			// each exponent digit is two thirds as wide as a mantissa digit.
			grid.Margin = new Thickness (4 , 0 , 4 , 4);
			grid.RowDefinitions.Add (new RowDefinition ());
			
			grid.ColumnDefinitions.Add (new ColumnDefinition () {
				Width = new GridLength (11, GridUnitType.Star)
			});
			grid.ColumnDefinitions.Add (new ColumnDefinition () {
				Width = new GridLength (2, GridUnitType.Star)
			});

			grid.Children.Add (CreateMantissaPart () , 0 ,0);
			grid.Children.Add (CreateExponentPart() , 1 , 0);

			return grid;
		}

		private View CreateMantissaPart ()
		{
			var grid = CreateDefaultGrid ();

			grid.RowDefinitions.Add (new RowDefinition ());

			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());

			// Placed from _d11 at the left to _d1 at the right, so array order runs right to left
			// on screen.
			int i = 0;
			grid.Children.Add (_d11 , i++ , 0);
			grid.Children.Add (_d10 , i++ , 0);
			grid.Children.Add (_d9 , i++ , 0);
			grid.Children.Add (_d8 , i++ , 0);
			grid.Children.Add (_d7 , i++ , 0);
			grid.Children.Add (_d6 , i++ , 0);
			grid.Children.Add (_d5 , i++ , 0);
			grid.Children.Add (_d4 , i++ , 0);
			grid.Children.Add (_d3 , i++ , 0);
			grid.Children.Add (_d2 , i++ , 0);
			grid.Children.Add (_d1 , i++ , 0);

			return grid;
		}

		private Digit _d1 = new Digit ();
		private Digit _d2 = new Digit ();
		private Digit _d3 = new Digit ();
		private Digit _d4 = new Digit ();
		private Digit _d5 = new Digit ();
		private Digit _d6 = new Digit ();
		private Digit _d7 = new Digit ();
		private Digit _d8 = new Digit ();
		private Digit _d9 = new Digit ();
		private Digit _d10 = new Digit ();
		private Digit _d11 = new Digit ();
		private Digit _e1 = new Digit ();
		private Digit _e2 = new Digit ();
		private Digit _e3 = new Digit ();

		private View CreateExponentPart ()
		{
			var grid = CreateDefaultGrid ();
			// The exponent digits sit in the top row, three quarters of the height, so they appear
			// raised.
			grid.RowDefinitions.Add (new RowDefinition () { Height = new GridLength (3, GridUnitType.Star)});
			grid.RowDefinitions.Add (new RowDefinition ());

			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());

			int i =0;
			grid.Children.Add (_e3 , i ++ , 0);
			grid.Children.Add (_e2 , i ++ , 0);
			grid.Children.Add (_e1 , i ++ , 0);

			return grid;
		}

        public void CalcHeight(double width)
        {
   			// Height keeps the W : H aspect, e.g. width 377 gives 377 × 8.64 / 37.7 = 86.4; the
   			// indicator gets the LCD's 88.59% share of the width, about 334 here.
   			_frame.HeightRequest = 
                width * H / W;
   
            var lcdWidth = 
                width * LcdWidthRatio / 100.00;
   
            var r = 
                0.08373652694610780;
   
            _indicator.CalcHeight(lcdWidth , r);
        }

        private Grid _frame;
		private View Body;


		public IValue Text {
			get { return (IValue)GetValue (TextProperty); }
			set { SetValue (TextProperty, value); }
		}

		/// <summary>
		/// Two-way, with DecimalValue.DefaultValue as the initial value that the first change
		/// compares its type against.
		/// </summary>
		public static readonly BindableProperty TextProperty = BindableProperty.Create (
			"Text", typeof(IValue), typeof(LcdPanel), DecimalValue.DefaultValue, BindingMode.TwoWay , null,
			HandleTextPropertyChanged);

		protected override void OnBindingContextChanged ()
		{
			base.OnBindingContextChanged ();
			// Passes the context on so the indicator binds against the same model as the panel.
			_indicator.BindingContext = this.BindingContext;
		}

		private async static void HandleTextPropertyChanged (BindableObject bindable , object oldValue , object newValue)
		{
			var lcd = (LcdPanel)bindable;
			var value = (IValue)newValue;

			// A KeyValue that follows another KeyValue repaints at once; any other change hides
			// the digits for 100 ms first. If Text changes again during that wait, this call stops
			// and leaves the repaint to the newer change.
			if (!(newValue is KeyValue) ||
			    (oldValue.GetType () != newValue.GetType ())) {
				lcd.Body.IsVisible = false;
				await Task.Delay (100);
				if (lcd.Text != value) return;
			}

			// Clearing first is needed because SetMantissa and SetExponent only write as many
			// digits as their text holds and leave the rest untouched.
			lcd.Clear ();

			var dps = ValueUtil.GetDisplayValue (value);
			lcd.SetMantissa (dps.Mantissa);
			lcd.SetExponent (dps.Exponent);
			lcd.SetKakko (value.KakkoLevel);	
			lcd.Body.IsVisible = true;
		}

		private void Clear ()
		{
			// PadLeft on a single space yields 11 spaces for the mantissa and 3 for the exponent;
			// afterwards the rightmost digit shows '0' with its dot lit.
			var mantissa = " ".PadLeft (_segs.Length);
  			SetMantissa (mantissa);
			var exponent = " ".PadLeft (_exps.Length);
			SetExponent (exponent);
			
			_segs [0].SetText (new DigitData ('0' , true));
		}

		private void SetMantissa (string text)
		{
			var withDot = false;
			var textChar = text.ToCharArray ();
			// Up to 11 digits plus one point are taken from the left of the text, then reversed so
			// that tc[0] lands in _segs[0], the rightmost column.
			var len = 11 + (textChar.Contains ('.') ? 1 : 0);
			var tc = textChar.Take (len).Reverse ().ToArray ();
			var d = 0;
			for (var j = 0 ; j < tc.Length ; j ++) {
				// A point takes no digit of its own: it lights the dot on the next character
				// processed, the digit to its left, e.g. "12.5" puts 5 in _segs[0], 2 with a dot
				// in _segs[1], and 1 in _segs[2].
				if (tc [j] == '.') {
					withDot = true;
					continue;
				}
				var dd = new DigitData (tc [j] , withDot);
				_segs [d].SetText (dd);
				withDot = false;
				d ++;
			}
		}

		void SetExponent (string text)
		{
			// Reversed so the last character reaches the rightmost exponent digit; text must hold
			// at most three characters.
			var textChar = text.ToCharArray ().Reverse ().ToArray ();
			for (var i = 0 ; i < textChar.Length ; i ++) {
				_exps [i].SetText (new DigitData (textChar [i] , false));
			}
		}

		/// <summary>
		/// Level 0 leaves the display unchanged; otherwise "C" and the two-digit level are written
		/// from the leftmost digit rightwards over the mantissa, e.g. level 3 puts C, 0 and 3 in
		/// _segs[10], [9] and [8].
		/// </summary>
		private void SetKakko (int level)
		{
			if (level == 0)
				return;
			var chars = ("C" + level.ToString ("00")).ToCharArray ();
			var n = _segs.Length - 1;
			for (var i = 0 ; i < chars.Length ; i ++) {
				var dd = new DigitData (chars [i] , false);
				_segs [n].SetText (dd);
				n--;
			}
		}
    }
}
