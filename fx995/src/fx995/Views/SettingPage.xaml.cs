/*
 * Code-behind for a Xamarin.Forms page whose content is declared in XAML.
 */
using Xamarin.Forms;

namespace fx995.Views
{
	public partial class SettingPage : ContentPage
	{
		public SettingPage()
		{
			// Builds the XAML-declared content; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
