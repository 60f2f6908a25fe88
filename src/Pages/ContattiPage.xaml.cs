/*
 * Code-behind for a page derived from PageBase; its constructor only calls InitializeComponent,
 * which loads the page's XAML layout and named elements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using Memory4Fun.ViewModel;
using Memory4Fun.Database;
using Memory4Fun.Model;
using System.Windows.Threading;
using Memory4Fun.Localization;

using System.IO.IsolatedStorage;

using Microsoft.Phone.Tasks;

namespace Memory4Fun.Pages
{
    public partial class ContattiPage : Memory4Fun.Controls.PageBase
    {
        public ContattiPage()
        {
            InitializeComponent();
        }
    }
}
