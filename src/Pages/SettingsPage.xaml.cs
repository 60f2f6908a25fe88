/*
 * Settings page whose behavior comes from its XAML and the navigation hand-offs inherited from
 * PageBase.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Memory4Fun.Controls;
using Memory4Fun.ViewModel;
using Microsoft.Phone.Shell;

namespace Memory4Fun.Pages {
	public partial class SettingsPage: PageBase {
		public SettingsPage() {
			InitializeComponent();
		}
	}
}
