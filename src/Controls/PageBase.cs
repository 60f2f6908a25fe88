/*
 * Connects phone pages to their view models: on load and on each navigation event, a DataContext
 * deriving from MyViewModelBase receives the page's NavigationService or NavigationContext and
 * then the matching call. Pages with any other DataContext skip these hand-offs.
 */
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Memory4Fun.ViewModel;


namespace Memory4Fun.Controls {
	public class PageBase: PhoneApplicationPage {
		protected PageBase() {
			Loaded += OnLoaded;
		}

		/// <summary>
		/// NavigationService is handed over before Loaded() runs, because the view model's Loaded
		/// can clear the back stack through it.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e) {
			var viewModelBase = DataContext as MyViewModelBase;
			if (viewModelBase != null) {
				viewModelBase.NavigationService = NavigationService;
				viewModelBase.Loaded();
			}
		}

		protected override void OnNavigatedTo(NavigationEventArgs e) {
			base.OnNavigatedTo(e);
			// Recorded on the shared MainViewModel even when the DataContext is not a
			// MyViewModelBase.
			MainViewModel.Instance.CurrentPage = this;
			var viewModelBase = DataContext as MyViewModelBase;
			if (viewModelBase != null) {
				viewModelBase.NavigationContext = NavigationContext;
				viewModelBase.OnNavigatedTo(e);
			}
		}

		protected override void OnNavigatingFrom(NavigatingCancelEventArgs e) {
			base.OnNavigatingFrom(e);
			var viewModelBase = DataContext as MyViewModelBase;
			if (viewModelBase != null) {
				viewModelBase.NavigationContext = NavigationContext;
				viewModelBase.OnNavigatingFrom(e);
			}
		}

		protected override void OnNavigatedFrom(NavigationEventArgs e) {
			base.OnNavigatedFrom(e);
			var viewModelBase = DataContext as MyViewModelBase;
			if (viewModelBase != null) {
				viewModelBase.NavigationContext = NavigationContext;
				viewModelBase.OnNavigatedFrom(e);
			}
		}
	}
}
