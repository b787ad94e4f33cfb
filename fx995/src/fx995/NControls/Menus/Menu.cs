/*
 * Builds a hidden pop-up list of five text items in a framed vertical stack. When a MainViewModel
 * arrives as binding context, each item is hooked to one of its commands. The items exist from
 * construction, but tapping one does nothing until OnBindingContextChanged has assigned its
 * command.
 */
using System.Resources;
using NControl;
using NControl.Abstractions;
using NGraphics;
using Xamarin.Forms;
using fx995.ViewModels;
using fx995.Resources;

namespace fx995.NControls.Menus
{
	public class Menu : NControlView
	{
		/// <summary>
		/// Labels are read from the resource strings once, when the Menu is constructed.
		/// </summary>
		MenuItem _menuAbout = new MenuItem (AppResources.About);
		MenuItem _menuHelp = new MenuItem (AppResources.Help);
		MenuItem _menuBack = new MenuItem (AppResources.Backside);
		MenuItem _menuShowAllIndicator = new MenuItem (AppResources.ShowAllIndicator);
		MenuItem _menuSetting = new MenuItem (AppResources.Settings);


		public Menu ()
		{
			InitializeComponent ();

			// Starts hidden; the menu appears only when something else sets IsVisible.
			this.IsVisible = false;
		}

		void InitializeComponent ()
		{
			// The frame color fills the whole stack, so it shows in the 4-unit padding and in the
			// gaps around the items.
			var v = new StackLayout
			{
				BackgroundColor = AbstractButtonBase.XCOL_FRAME,
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.Start,
				Padding = new Thickness (4),
				Margin = new Thickness (0),
				Spacing = 4,

				Children = {
					_menuSetting,
					_menuHelp,
					_menuBack,
					_menuAbout,	
					_menuShowAllIndicator,
				}
			};


			var h = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Start,
				Padding = new Thickness (0),
				Margin = new Thickness (0),

				Children = {
					v,					
				}
			};

			this.Content = h;
		}

		protected override void OnBindingContextChanged ()
		{
			// BindingContext must be a MainViewModel: any other type makes this cast throw, and
			// null makes the first property read throw.
			var vm = (MainViewModel)this.BindingContext;
			_menuAbout.Command = vm.ShowAboutCommand;
			_menuHelp.Command = vm.ShowHelpCommand;
			_menuSetting.Command = vm.ShowSettingCommand;
			_menuBack.Command = vm.ShowBacksideCommand;
			_menuShowAllIndicator.Command = vm.ShowAllIndicatorCommand;
		}
	}
}
