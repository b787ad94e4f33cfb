/*
 * Lays out a page whose panels keep a fixed 37.7 by 57.9 mm design aspect, padding spare room with
 * side or top/bottom boxes. On each new width, OnSizeAllocated works out the usable width, has
 * each panel recompute its height from it, then builds the popup menu once. The panels and menu
 * share the page's binding context, which must be a MainViewModel.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using fx995.NControls;
using fx995.NControls.Menus;
using fx995.ViewModels;

namespace fx995.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DevPage : ContentPage
	{
		internal NControls.Numbers.NumberPanel NumberPanel
		{
			get { return NumPanel; }
		}

		// ==================================================
		// Screen Aspect
		// ==================================================
		const double W = 37.7;  // Requried Screen Width  [mm]
		const double H = 57.9;  // Requried Screen Height [mm]

		public int DebugOnSizeAllocatedCallCount = 0;
		double _prevWidth = 0;
		bool _calcNow;


		// ====================================================================================================
		// Page

		public DevPage()
		{
			InitializeComponent();
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

			if (width < 0) return;
			// Only width changes trigger recalculation; a change in height alone is ignored.
			if (Math.Abs(width - _prevWidth) < double.Epsilon) return;
			_prevWidth = width;
			// Guards against re-entry while the padding boxes and panels are being resized.
			if (_calcNow) return;
			_calcNow = true;

			double availableWidth = width;
			double availableHeight = height;
			if (IsWideDisplay(width, height)) {
				// Example: 800 wide by 400 high counts as wide, so usable width is 400*37.7/57.9 ≈
				// 260.4 and each side box gets ≈ 269.8.
				availableWidth = height * W / H;
				var w = (width - availableWidth) / 2.0;
				BoxLeft.WidthRequest = w;
				BoxRight.WidthRequest = w;
			}
			else {
				availableHeight = width * H / W;
				// Each of the top and bottom boxes gets a quarter of the spare height.
				var h = (height - availableHeight) / 4.0;
				BoxTop.HeightRequest = h;
				BoxBottm.HeightRequest = h;
			}

			// Calculate for design aspect 
			LcdPanel.CalcHeight(availableWidth);
			NotePanel.CalcHeight(availableWidth);
			FuncPanel.CalcHeight(availableWidth);
			NumPanel.CalcHeight(availableWidth);

			SetupPopupMenu();
			_calcNow = false;
			DebugOnSizeAllocatedCallCount++;
		}

		bool IsWideDisplay(double width, double height)
		{
			return (height / width <= H / W);
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			LcdPanel.  BindingContext = BindingContext;
			FuncPanel.BindingContext = BindingContext;
			NumPanel.  BindingContext = BindingContext;
		}


		// ==================================================
		// PopupMenu
		Menu _menu;

		void SetupPopupMenu()
		{
			if (_menu == null) {
				// Throws if the binding context is not a MainViewModel; this runs only once
				// because the menu is cached.
				var vm = (MainViewModel)BindingContext;
				_menu = new Menu();
				_menu.BindingContext = vm;
				vm.Menu = _menu;
				// Places the menu in column 1, spanning rows 5 through 8.
				MainGrid.Children.Add(_menu, 1, 2, 5, 9);
				NotePanel.Command = vm.ShowPopupMenuCommand;
			}
		}
	}
}
