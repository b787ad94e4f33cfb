/*
 * Shows a fixed text label in a grid with no margin, padding or spacing, and runs a bound command
 * when a touch begins. The label reads two spaces followed by three copies of a single character
 * built from a hex code point at construction.
 */
using System;
using NGraphics;
using NControl.Abstractions;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace fx995.NControls.Notes
{
	public class MenuKey : NControlView
	{
		GLabel _label;

	  public MenuKey ()
		{
			InitializeComponent ();
		}

		void InitializeComponent ()
		{
			// Convert.ToInt32 with base 16 reads the string as hexadecimal, and the resulting int
			// is converted to one char.
			var c = Convert.ToChar(Convert.ToInt32("2022", 16));
			var str = c.ToString();

			_label = new GLabel {
				Text = string.Format("  {0}{1}{2}", str, str, str),
				TextColor = AbstractButtonBase.XCOL_TEXT,
				BackgroundColor = AbstractButtonBase.XCOL_BASE_BACK,
			};

			var grid = new Grid {
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(0.0),
				Padding = new Thickness(0.0),
				RowSpacing = 0.0,
				ColumnSpacing = 0.0,
			};

			grid.Children.Add(_label);
			Content = grid;
		}

		public ICommand Command { get; set; }

		public object CommandParameter { get; set; }

		/// <summary>
		/// Each touch start runs Command with CommandParameter when a command is set. It returns
		/// true whether or not a command ran.
		/// </summary>
		public override bool TouchesBegan (System.Collections.Generic.IEnumerable<NGraphics.Point> points)
		{
			if (Command != null) {
				Command.Execute (CommandParameter);
			}

			return true;
		}
	}
}
