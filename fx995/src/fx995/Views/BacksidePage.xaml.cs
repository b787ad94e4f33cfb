/*
 * A Xamarin.Forms page whose content is defined entirely in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace fx995.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BacksidePage : ContentPage
	{
		public BacksidePage()
		{
			InitializeComponent ();
		}
	}
}
