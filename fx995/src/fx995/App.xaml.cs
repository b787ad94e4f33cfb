/*
 * Starts the app on a DevPage whose binding context is a MainViewModel wired to that page, a new
 * MainModel and the page's number panel; when the app starts, the view model is cleared.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using fx995.ViewModels;

namespace fx995
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App ()
		{
			InitializeComponent();
            var page = new fx995.Views.DevPage();
            this.MainPage = page;
            
            var mainViewModel = new ViewModels.MainViewModel();
            mainViewModel.BindPageMethod(this.MainPage);
            mainViewModel.Model = new Models.MainModel();
            mainViewModel.NumPanel = page.NumberPanel;
            this.MainPage.BindingContext = mainViewModel;
            
		}

        protected override void OnStart ()
        {
            // The as-cast yields null if the binding context holds another type, and Clear is then
            // skipped instead of throwing.
            var model = this.MainPage.BindingContext as ViewModels.MainViewModel;
            if (model != null)
            {
                model.Clear();
            }
        }

        protected override void OnSleep ()
        {

        }

        protected override void OnResume ()
        {
        }
	}
}
