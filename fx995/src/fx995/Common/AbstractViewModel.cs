/*
 * Base class for view models: raises property-change notifications and, once BindPageMethod gets a
 * page, keeps that page, its navigation and its alert dialogs in protected fields.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace fx995.Common
{
	public abstract class AbstractViewModel : INotifyPropertyChanged
	{
		protected INavigation Navigation;
		protected Func<string, string, string, string, Task<bool>> DisplayAlertYN;
		protected Func<string, string, string, Task> DisplayAlertY;
		protected Page View;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public virtual void BindPageMethod(Page page)
		{
			View = page;
			Navigation = page.Navigation;
			DisplayAlertY = page.DisplayAlert;
			// The two delegate types pick different DisplayAlert overloads: cancel button only, or
			// accept plus cancel returning a bool.
			DisplayAlertYN = page.DisplayAlert;
		}
	}
}
