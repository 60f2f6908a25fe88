/*
 * Loads the four ranking lists from the page's view model into four ranking controls once the page
 * has loaded.
 */
using System.Windows;
using Memory4Fun.Controls;
using Memory4Fun.ViewModel;


namespace Memory4Fun.Pages
{
    public partial class ClassificaPage : PageBase
    {
        public ClassificaPage()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(ClassificaPage_Loaded);
        }

        void ClassificaPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Assumes DataContext is already a ClassificaPageVM when Loaded fires. Any other type
            // gives null, and the next line then throws.
            ClassificaPageVM vm = this.DataContext as ClassificaPageVM;

            this.ctrlClassifica1.lstGames.ItemsSource = vm.Games1;
            this.ctrlClassifica2.lstGames.ItemsSource = vm.Games2;
            this.ctrlClassifica3.lstGames.ItemsSource = vm.Games3;
            this.ctrlClassifica4.lstGames.ItemsSource = vm.Games4;
        }
    }
}
