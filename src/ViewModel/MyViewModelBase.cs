/*
 * Base for the app's view models. PageBase fills in NavigationService and NavigationContext and
 * forwards page events to the virtual hooks here. The class also offers lazily built navigation
 * commands and an IsBusy flag.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Memory4Fun.ViewModel;
using System.Windows.Navigation;

namespace Memory4Fun.ViewModel {
	public class MyViewModelBase: ViewModelBase {
		public const string IsBusyPropertyName = "IsBusy";

		private RelayCommand _navigateBackCommand;
		private RelayCommand<string> _NavigateToCommand;
		private bool _isBusy;

		protected bool RemoveBackEntries {
			get;
			set;
		}

		public NavigationService NavigationService {
			get;
			set;
		}

		public NavigationContext NavigationContext {
			get;
			set;
		}

		/// <summary>
		/// View models that set RemoveBackEntries empty the whole back stack on load.
		/// NavigationService must already be set, which PageBase does before calling this.
		/// </summary>
		public virtual void Loaded() {
			if (RemoveBackEntries) {
				while (NavigationService.CanGoBack)
					NavigationService.RemoveBackEntry();
			}

		}

		public virtual void OnNavigatedTo(NavigationEventArgs e) {
		}

		public virtual void OnNavigatingFrom(NavigatingCancelEventArgs e) {
		}

		public virtual void OnNavigatedFrom(NavigationEventArgs e) {
		}

		public RelayCommand NavigateBackCommand {
			get {
				return _navigateBackCommand ?? (_navigateBackCommand = new RelayCommand(() => { NavigationService.GoBack(); }));
			}
		}

		public RelayCommand<string> NavigateToCommand {
			get {
				// The command takes a relative or absolute URI string.
				return _NavigateToCommand ?? (_NavigateToCommand = new RelayCommand<string>(ExecuteNavigateToCommand));
			}
		}

		private void ExecuteNavigateToCommand(object param) {

			NavigationService.Navigate(new System.Uri(param.ToString(), System.UriKind.RelativeOrAbsolute));
		}

		public MainViewModel MainViewModel {
			get {
				// In design mode, each read returns a new MainViewModel instead of the shared
				// instance.
				if (ViewModelBase.IsInDesignModeStatic) {
					return new MainViewModel();
				} else {

					return Memory4Fun.ViewModel.MainViewModel.Instance;
				}
			}
		}


		public bool IsBusy {
			get {
				return _isBusy;
			}
			set {
				// Raises the change only when the value actually differs.
				if (_isBusy == value) {
					return;
				}

				_isBusy = value;


				RaisePropertyChanged(IsBusyPropertyName);
			}
		}
	}
}
