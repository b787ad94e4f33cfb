/*
 * Shows one padded text label that inverts its colors while pressed and runs its Command when the
 * touch ends. TouchesBegan saves the current colors, and TouchesCancelled or TouchesEnded put the
 * saved ones back, so each release relies on a press before it.
 */
using System.Windows.Input;
using NControl;
using NControl.Abstractions;
using Xamarin.Forms;

using fx995.Resources;

namespace fx995.NControls.Menus
{
	public class MenuItem : NControlView
	{
		private StackLayout _v;
		private Label _label;
		/// <summary>
		/// Colors saved by TouchesBegan; before any press they hold their default values, and a
		/// release would apply those.
		/// </summary>
		private Color _textColor;
		private Color _backColor;

		public ICommand Command
		{
			get;
			set;
		}

		public object CommandParameter
		{
			get;
			set;
		}

		public MenuItem (string labelText)
		{
			InitializeComponent (labelText);
		}

		void InitializeComponent (string labelText)
		{
			_v = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.Start,
				Padding = new Thickness (4),
				Margin = new Thickness (0),
			};

			var fontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));

			_label = new Label
			{
				Text = " " + labelText + " ",
				Margin = new Thickness (4),

				HorizontalTextAlignment = TextAlignment.Start,
				LineBreakMode = LineBreakMode.NoWrap,
				FontSize = fontSize,

				TextColor = AbstractButtonBase.XCOL_TEXT,
			};

			_v.Children.Add (_label);

			this.Content = _v;
		}

		public override bool TouchesBegan (System.Collections.Generic.IEnumerable<NGraphics.Point> points)
		{
			_textColor = _label.TextColor;
			_backColor = _v.BackgroundColor;

			// Swaps text and background colors for the pressed look.
			_label.TextColor = _backColor;
			_v.BackgroundColor = _textColor;

			return true;
		}

		public override bool TouchesCancelled (System.Collections.Generic.IEnumerable<NGraphics.Point> points)
		{
			_label.TextColor = _textColor;
			_v.BackgroundColor = _backColor;

			return true;
		}

		public override bool TouchesEnded (System.Collections.Generic.IEnumerable<NGraphics.Point> points)
		{
			_label.TextColor = _textColor;
			_v.BackgroundColor = _backColor;

			// Runs only on release, not on cancel, and CanExecute is not consulted; with no
			// Command the touch only restores the colors.
			if (this.Command != null) {
				this.Command.Execute (this.CommandParameter);
			}

			return true;
		}
	}
}
