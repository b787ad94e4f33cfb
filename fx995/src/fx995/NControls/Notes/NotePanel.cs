/*
 * Draws a framed legend strip: a one-unit line above and below an area that holds either a
 * twelve-column label grid or a two-line first-launch guide. The grid and the guide share one
 * cell, and only one of them is visible. Which one starts visible comes from
 * SettingModel.IsFirstLaunch, which the constructor clears and stores at once. The owner sizes the
 * panel by calling CalcHeight with its width. A touch runs Command and, the first time, swaps the
 * guide for the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using NControl;
using NControl.Abstractions;
using Xamarin.Forms;

using fx995.Resources;
using fx995.Models;

namespace fx995.NControls.Notes
{
	public class NotePanel: NControlView
	{
		/// <summary>
		/// Width-to-height proportions used by CalcHeight.
		/// </summary>
		const double W = 37.7;
		const double H = 5.4;

		GLabel _tri;
		GLabel _period;
		GLabel _n0;
		GLabel _n1;
		GLabel _n2;
		GLabel _n3;
		GLabel _n4;
		GLabel _n5;
		GLabel _n6;
		GLabel _n7;
		GLabel _n8;
		GLabel _n9;

		GLabel _mode;
		GLabel _sd;
		GLabel _dec;
		GLabel _bin;
		GLabel _oct;
		GLabel _hex;
		GLabel _deg;
		GLabel _rad;
		GLabel _gra;
		GLabel _fix;
		GLabel _sci;
		GLabel _norm;
		GLabel _inv;

		Inv1 _inv1;
		Inv2 _inv2;
		Inv3 _inv3;
		Inv4 _inv4;
		Inv5 _inv5;
		Inv6 _inv6;
		Inv7 _inv7;
		Inv8 _inv8;
		Inv9 _inv9;

		Label _keyViewer;
			
		View _note;
		View _guide;

		/// <summary>
		/// Returns the 25 text labels in grid order, without the Inv controls; entries are null
		/// until SetupLabels has run, which the constructor does through CreateGrid.
		/// </summary>
		GLabel[] GetLabels()
		{
			return new GLabel[]
			{
				_tri,
				_period,
				_n0,
				_n1,
				_n2,
				_n3,
				_n4,
				_n5,
				_n6,
				_n7,
				_n8,
				_n9,
				_mode,
				_sd,
				_dec,
				_bin,
				_oct,
				_hex,
				_deg,
				_rad,
				_gra,
				_fix,
				_sci,
				_norm,
				_inv,
			};
		}

		public NotePanel ()
		{
			InitializeComponent ();
		}

		void InitializeComponent ()
		{
			var root = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = 0,
			};

			var topLine = new BoxView { HeightRequest = 1, Color = AbstractButtonBase.XCOL_TEXT };

			var bottomLine = new BoxView { HeightRequest = 1, Color = AbstractButtonBase.XCOL_TEXT };

			// The flag is read before it is cleared, so this instance still shows the guide; a
			// later NotePanel in the same run reads false and shows the grid.
			bool isfirst = SettingModel.IsFirstLaunch;
			_note = CreateGrid ();
			_note.IsVisible = !isfirst;

			// ガイド
			_guide = CreateGuide ();
			_guide.IsVisible = isfirst;

			if (isfirst) {
				SettingModel.IsFirstLaunch = false;
				SettingModel.StoreIsFirstLaunch ();
			}

			// Neither child gets a row or column, so both land in cell 0,0 and overlap; visibility
			// decides which one is seen.
			var pwrapper = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0),
				Padding = new Thickness (0),
				RowSpacing = 0,
				ColumnSpacing = 0,

				Children = {

					_note,
					_guide,

				}
			};

			root.Children.Add (topLine);
			root.Children.Add (pwrapper);
			root.Children.Add (bottomLine);


			this.Content = root;
		}

		/// <summary>
		/// One row and two equal star columns on the base background color.
		/// </summary>
		Grid CreateTwoColumnGrid ()
		{
			var grid = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0),
				Padding = new Thickness (0),
				RowSpacing = 0,
				ColumnSpacing = 0,

				BackgroundColor = AbstractButtonBase.XCOL_BASE_BACK,
			};

			grid.RowDefinitions.Add (new RowDefinition ());

			grid.ColumnDefinitions.Add (new ColumnDefinition ());
			grid.ColumnDefinitions.Add (new ColumnDefinition ());

			return grid;
		}


		View CreateGuide()
		{
			var grid = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0),
				Padding = new Thickness (0),
				RowSpacing = 0,
				ColumnSpacing = 1,

				BackgroundColor = AbstractButtonBase.XCOL_SPLASH,
			};

			// Two equal rows, one per guide string, filling the area.
			grid.RowDefinitions.Add (new RowDefinition{ Height = GridLength.Star });
			grid.RowDefinitions.Add (new RowDefinition{ Height = GridLength.Star });

			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = GridLength.Star });

            var label_guide1 = new GLabel
            {
                Text = AppResources.Guide1,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = AbstractButtonBase.XCOL_TEXT,
                FontSizeRatio = 0.6,
            };

			grid.Children.Add (label_guide1, 0, 0);

            var label_guide2 = new GLabel
            {
                Text = AppResources.Guide2,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = AbstractButtonBase.XCOL_TEXT,
                FontSizeRatio = 0.6,
            };
            
			grid.Children.Add (label_guide2, 0, 1);

			return grid;
		}

		View CreateGrid ()
		{

			// The grid background is the text color and cells are one unit apart, so the label
			// backgrounds leave one-unit text-colored lines between cells.
			var grid = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0),
				Padding = new Thickness (0),
				RowSpacing = 1,
				ColumnSpacing = 1,
				BackgroundColor = AbstractButtonBase.XCOL_TEXT,
			};
			var r1 = new GridLength (1, GridUnitType.Star);
			var r2 = new GridLength (2, GridUnitType.Star);

			// Star rows 1:1:2, so the bottom row takes half the height.
			grid.RowDefinitions.Add (new RowDefinition{ Height = r1 });
			grid.RowDefinitions.Add (new RowDefinition{ Height = r1 });
			grid.RowDefinitions.Add (new RowDefinition{ Height = r2 });


			double a1 = 3.3744;
			double a2 = 3.0776;
			double a3 = 3.1035;

			// The twelve star widths sum to about 39.49, and each column gets its share of the
			// width left after spacing; for example, column 0 gets 3.3744 / 39.49, about 8.5%.
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (a1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (3.0712, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (a3, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (a3, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (a3, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (4.35, GridUnitType.Star) });

			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (a2, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (a2, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (a2, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (a2, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (a2, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (4.0, GridUnitType.Star) });


			// Must run before the Children.Add calls below, since the label fields are null until
			// it creates them.
			SetupLabels ();

			var c = 0;
			grid.Children.Add (_tri, c++, 0);
			grid.Children.Add (_period, c++, 0);
			grid.Children.Add (_n0, c++, 0);
			grid.Children.Add (_n1, c++, 0);
			grid.Children.Add (_n2, c++, 0);
			grid.Children.Add (_n3, c++, 0);
			grid.Children.Add (_n4, c++, 0);
			grid.Children.Add (_n5, c++, 0);
			grid.Children.Add (_n6, c++, 0);
			grid.Children.Add (_n7, c++, 0);
			grid.Children.Add (_n8, c++, 0);
			grid.Children.Add (_n9, c++, 0);

			c = 0;
			grid.Children.Add (_mode, c++, 1);
			grid.Children.Add (_sd, c++, 1);
			grid.Children.Add (_dec, c++, 1);
			grid.Children.Add (_bin, c++, 1);
			grid.Children.Add (_oct, c++, 1);
			grid.Children.Add (_hex, c++, 1);
			grid.Children.Add (_deg, c++, 1);
			grid.Children.Add (_rad, c++, 1);
			grid.Children.Add (_gra, c++, 1);
			grid.Children.Add (_fix, c++, 1);
			grid.Children.Add (_sci, c++, 1);
			grid.Children.Add (_norm, c++, 1);

			c = 3;
			// Spans columns 0 to 2 of row 2 (right and bottom are exclusive), leaving columns 3 to
			// 11 for the nine Inv controls added next.
			grid.Children.Add (_inv, 0, 3, 2, 3);
			grid.Children.Add (_inv1, c++, 2);
			grid.Children.Add (_inv2, c++, 2);
			grid.Children.Add (_inv3, c++, 2);
			grid.Children.Add (_inv4, c++, 2);
			grid.Children.Add (_inv5, c++, 2);
			grid.Children.Add (_inv6, c++, 2);
			grid.Children.Add (_inv7, c++, 2);
			grid.Children.Add (_inv8, c++, 2);
			grid.Children.Add (_inv9, c++, 2);

			return grid;
		}

		/// <summary>
		/// Wraps one centered, non-wrapping label, kept in _keyViewer, in a horizontally centered
		/// stack inside a vertically centered one.
		/// </summary>
		View CreateKeyViewer()
		{
			var fontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));

			_keyViewer = new Label
			{
				Text = "hogehoge",
				FontSize = fontSize,
				Margin = new Thickness (0),

				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				LineBreakMode = LineBreakMode.NoWrap,
				TextColor = fx995.NControls.AbstractButtonBase.XCOL_TEXT,
				BackgroundColor = AbstractButtonBase.XCOL_BASE_BACK,
			};

			var inner = new StackLayout
			{
				HorizontalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Spacing = 0,

				Children = {
					_keyViewer,
				}
			};

			var outer = new StackLayout
			{
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Vertical,
				Spacing = 0,

				Children = {
					inner,
				}
			};

			return outer;
		}


		void SetupLabels()
		{
			// Parses the hex string as a character code and turns it into a one-character string
			// for the first label.
			var code = Convert.ToInt32 ("25ba", 16);
			var tri = System.Convert.ToChar (code).ToString ();

			_tri = CreateLabel(tri);
			_period = CreateLabel ("・");

			_n0 = CreateLabel ("0");
			_n1 = CreateLabel ("1");
			_n2 = CreateLabel ("2");
			_n3 = CreateLabel ("3");
			_n4 = CreateLabel ("4");
			_n5 = CreateLabel ("5");
			_n6 = CreateLabel ("6");
			_n7 = CreateLabel ("7");
			_n8 = CreateLabel ("8");
			_n9 = CreateLabel ("9");


			_mode = CreateLabel ("MODE ");
			_sd = CreateLabel ("SD");
			// The SD label alone gets its own text color.
			_sd.TextColor = AbstractButtonBase.XCOL_SD_TEXT;
			_dec = CreateLabel ("DEC");
			_bin = CreateLabel ("BIN");
			_oct = CreateLabel ("OCT");
			_hex = CreateLabel ("HEX");

			_deg = CreateLabel ("DEG");
			_rad = CreateLabel ("RAD");
			_gra = CreateLabel ("GRA");

			_fix = CreateLabel ("FIX");
			_sci = CreateLabel("SCI");
			_norm = CreateLabel(" NORM");

			_inv = CreateLabel ("INV");
			// Replaces the 0.8 ratio set by CreateLabel with a smaller one for this label only.
			_inv.FontSizeRatio = 0.5;

			_inv1 = new Inv1 ();
			_inv2 = new Inv2 ();
			_inv3 = new Inv3 ();
			_inv4 = new Inv4 ();
			_inv5 = new Inv5 ();
			_inv6 = new Inv6 ();
			_inv7 = new Inv7 ();
			_inv8 = new Inv8 ();
			_inv9 = new Inv9 ();
		}

		/// <summary>
		/// Every label is centered both ways on the base background; callers override color or
		/// ratio afterwards where needed.
		/// </summary>
		GLabel CreateLabel (string text)
		{
			return new GLabel {
				Text = text,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = fx995.NControls.AbstractButtonBase.XCOL_TEXT,
				BackgroundColor = AbstractButtonBase.XCOL_BASE_BACK,
				FontSizeRatio = 0.8,
			};
		}

		public void CalcHeight(double width){
			// Keeps height = width × 5.4 / 37.7; a width of 377 requests a height of 54, border
			// lines included.
			this.HeightRequest = width * H / W;
		}

		public ICommand Command {
			get;
			set;
		}

		public object CommandParameter {
			get;
			set;
		}

		public override bool TouchesBegan (System.Collections.Generic.IEnumerable<NGraphics.Point> points)
		{
			// The command runs as soon as a touch begins, not on release; without a Command the
			// touch does nothing and the guide stays up.
			if (this.Command != null) {
				this.Command.Execute (this.CommandParameter);

				// Once the guide is hidden, nothing here shows it again.
				if(_guide.IsVisible){
					_note.IsVisible = true;
					_guide.IsVisible = false;
				}
			}

			return true;
		}
	}
}
