/*
 * Creates the Telerik frame that hosts the pages, makes it the visual root and hands it to the
 * MainViewModel singleton, then forwards each of the four phone lifecycle handlers to that
 * singleton. Only the closing handler passes its event arguments on.
 */
using System.Windows;
using Memory4Fun.ViewModel;
using Microsoft.Phone.Shell;
using Telerik.Windows.Controls;

namespace Memory4Fun
{
    public partial class App : Application
    {
        /// <summary>
        /// The frame that shows the pages; the tiles navigate through it as MainViewModel.MainFrame.
        /// </summary>
        public RadPhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();

            RootFrame = new RadPhoneApplicationFrame();
            // The frame becomes what the phone displays, so each page navigated to inside it is
            // what shows on screen.
            RootVisual = RootFrame;
            MainViewModel.Instance.MainFrame = RootFrame;
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            MainViewModel.Instance.OnApplicationLaunching();
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            MainViewModel.Instance.OnApplicationActivated();
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            MainViewModel.Instance.OnApplicationDeactivated();
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            MainViewModel.Instance.OnApplicationClosing(e);
        }
    }
}
