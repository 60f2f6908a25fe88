using System;

namespace Memory4Fun.ViewModel
{
    /// <summary>
    /// A main menu tile: its icon, its caption and the page it opens.
    /// </summary>
    public class TileVM
    {
        public string PathData { get; set; }

        public string ShortDescription { get; set; }

        /// <summary>
        /// The name of a page in the Pages folder, without its extension.
        /// </summary>
        public string NavigationPage { get; set; }

        public void Execute()
        {
            MainViewModel.Instance.MainFrame.Navigate(new Uri("/Pages/" + NavigationPage + ".xaml", UriKind.Relative));
        }
    }
}
