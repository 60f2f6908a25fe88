/*
 * Builds the main menu as four tiles laid out two by two, and handles the two buttons of the
 * trial-version prompt. The tiles are created in code on the first Loaded and placed in
 * uniformGrid, which is also the container for the tile animation. Each tile gets a TileVM that
 * carries vector icon data, a localized caption and the name of the page to open. Both trial
 * buttons hide the prompt through MainPageVM.ShowTrialVersion, and only the OK button then opens
 * the store page.
 */
using Memory4Fun.Controls;
using Memory4Fun.Localization;
using Memory4Fun.ViewModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;


namespace Memory4Fun.Pages
{
    public partial class MainPage : PageBase
    {
        /// <summary>
        /// Set after the first BindItems call so that the tiles are added only once for each page
        /// instance. If Loaded ran again without this flag, a second set of four tiles would be
        /// stacked into the same grid cells.
        /// </summary>
        private bool itemsBound;

        public MainPage()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!itemsBound)
            {
                BindItems();
                itemsBound = true;
            }
            // Runs on every load, not only the first. This points the tile animation at
            // uniformGrid each time the page appears, even though the tiles themselves are not
            // rebuilt.
            this.SetValue(RadTileAnimation.ContainerToAnimateProperty, uniformGrid);
        }

        /// <summary>
        /// Every tile follows the same pattern: create it, attach a TileVM, add it to uniformGrid,
        /// and then set its Grid row and column. The cells used are (0,0) new game, (0,1) ranking,
        /// (1,0) settings and (1,1) contacts. PathData holds geometry markup for the icon,
        /// ShortDescription takes its text from AppResources so it follows the current language,
        /// and NavigationPage names the page the tile opens.
        /// </summary>
        private void BindItems()
        {
            TileItem data1 = new TileItem();
            data1.Attach(new TileVM()
            {
                PathData = "F1 M 130.534,24C 130.999,29.5664 133.333,67.5885 133.333,68C 133.333,73.8907 128.559,78.6667 122.667,78.6667C 98.164,78.6667 88.0755,57.7527 84.4453,46.6667L 48.888,46.6667C 45.2572,57.7527 35.1693,78.6667 10.6667,78.6667C 4.77481,78.6667 0,73.8907 0,68C 0,67.5885 2.33469,29.5664 2.7988,24L 2.8028,24.0014C 4.13867,10.5267 15.5039,1.52588e-005 29.3333,1.52588e-005C 34.4734,1.52588e-005 39.2584,1.47987 43.3307,4.00002L 90.0027,4.00002C 94.0755,1.47987 98.8593,1.52588e-005 104,1.52588e-005C 117.829,1.52588e-005 129.195,10.5267 130.531,24.0014L 130.534,24 Z M 29.3332,42.6667C 38.1718,42.6667 45.3332,35.5028 45.3332,26.6667C 45.3332,17.8307 38.1718,10.6668 29.3332,10.6668C 20.4947,10.6668 13.3333,17.8307 13.3333,26.6667C 13.3333,35.5028 20.4947,42.6667 29.3332,42.6667 Z M 104,42.6667C 112.838,42.6667 120,35.5028 120,26.6667C 120,17.8307 112.838,10.6668 104,10.6668C 95.1613,10.6668 87.9999,17.8307 87.9999,26.6667C 87.9999,35.5028 95.1613,42.6667 104,42.6667 Z M 41.3332,22.6667L 41.3332,30.6667L 33.3332,30.6667L 33.3332,38.6667L 25.3332,38.6667L 25.3332,30.6667L 17.3332,30.6667L 17.3332,22.6667L 25.3332,22.6667L 25.3332,14.6667L 33.3332,14.6667L 33.3332,22.6667L 41.3332,22.6667 Z M 104,21.3334C 104,24.28 101.613,26.6667 98.6666,26.6667C 95.7264,26.6667 93.3333,24.28 93.3333,21.3334C 93.3333,18.3867 95.7264,16 98.6666,16C 101.613,16 104,18.3867 104,21.3334 Z M 114.667,32C 114.667,34.9467 112.28,37.3334 109.333,37.3334C 106.393,37.3334 104,34.9467 104,32C 104,29.0534 106.393,26.6667 109.333,26.6667C 112.28,26.6667 114.667,29.0534 114.667,32 Z ", ShortDescription = AppResources.NuovaPartita,
                NavigationPage = "GamePage"
            });
            // The tile is added to the grid first and its row and column are set afterwards. These
            // are attached properties, so the order has no effect on where the tile ends up.
            uniformGrid.Children.Add(data1);
            data1.SetValue(Grid.RowProperty, 0);
            data1.SetValue(Grid.ColumnProperty, 0);

            TileItem data2 = new TileItem();
            data2.Attach(new TileVM()
            {
                PathData = "F1 M 6.14438,3.05176e-005L 0,3.05176e-005L 0,6.18002L 6.14438,6.18002L 6.14438,3.05176e-005 Z M 6.14438,9.12003L 0,9.12003L 0,15.3L 6.14438,15.3L 6.14438,9.12003 Z M 6.14438,17.7778L 0,17.7778L 0,23.9222L 6.14438,23.9222L 6.14438,17.7778 Z M 30.7699,1.96503L 10.2726,1.96503L 10.2726,5.17502L 30.7699,5.17502L 30.7699,1.96503 Z M 30.7699,11.085L 10.2726,11.085L 10.2726,14.295L 30.7699,14.295L 30.7699,11.085 Z M 30.7699,19.245L 10.2726,19.245L 10.2726,22.455L 30.7699,22.455L 30.7699,19.245 Z ", ShortDescription = AppResources.Classifica,
                NavigationPage = "ClassificaPage"
            });
            uniformGrid.Children.Add(data2);
            data2.SetValue(Grid.RowProperty, 0);
            data2.SetValue(Grid.ColumnProperty, 1);

            TileItem data3 = new TileItem();
            data3.Attach(new TileVM()
            {
                PathData = "F1 M 37.4296,16.379C 37.9102,16.379 38.3099,16.7748 38.3099,17.2592L 38.3099,20.9831C 38.3099,21.4688 37.9102,21.8633 37.4296,21.8633L 35.8138,21.8633C 35.3241,21.8686 34.8125,22.2448 34.6836,22.7136L 32.8542,27.2696C 32.625,27.698 32.72,28.3256 33.0574,28.6693L 34.2735,29.8816C 34.6172,30.224 34.6172,30.7852 34.2735,31.1264L 31.638,33.7644C 31.2943,34.1043 30.7331,34.1043 30.3907,33.7644L 29.2513,32.6172C 28.9036,32.2787 28.2864,32.1954 27.8659,32.4324L 22.8151,34.577C 22.3438,34.7175 21.9662,35.2267 21.9662,35.7071L 21.9662,37.4324C 21.9662,37.9167 21.5677,38.3126 21.0859,38.3126L 17.3607,38.3126C 16.8763,38.3126 16.4779,37.9167 16.4779,37.4324L 16.4779,35.7071C 16.4779,35.2267 16.0963,34.7175 15.6367,34.5847L 11.1198,32.7813C 10.6862,32.5522 10.0638,32.6445 9.72134,32.9884L 8.42578,34.2748C 8.08853,34.6186 7.52734,34.6186 7.18359,34.2748L 4.54678,31.6407C 4.20444,31.2982 4.20444,30.7384 4.54678,30.3972L 5.75912,29.1915C 6.09628,28.8477 6.18094,28.224 5.93359,27.806L 3.77213,22.7109C 3.63013,22.2448 3.12109,21.8686 2.63281,21.8686L 0.876312,21.8686C 0.393219,21.8686 0,21.4715 0,20.9831L 0,17.2592C 0,16.7748 0.393219,16.379 0.876312,16.379L 2.63281,16.379C 3.12109,16.379 3.62631,16 3.75522,15.53L 5.51694,11.1029C 5.74081,10.6707 5.64709,10.0443 5.29819,9.7005L 4.03506,8.43106C 3.68881,8.0899 3.68881,7.52872 4.03506,7.18359L 6.66806,4.54962C 7.01175,4.20709 7.57297,4.20709 7.91403,4.54962L 9.07553,5.71231C 9.42188,6.05215 10.0416,6.13419 10.4557,5.89069L 15.6367,3.67325C 16.0963,3.53003 16.4779,3.01831 16.4779,2.53522L 16.4779,0.878967C 16.4779,0.395905 16.8763,0 17.3607,0L 21.0859,0C 21.5677,0 21.9662,0.395905 21.9662,0.878967L 21.9662,2.53522C 21.9662,3.01831 22.349,3.52612 22.8151,3.65762L 27.2826,5.44147C 27.7083,5.66666 28.3424,5.57291 28.6902,5.22925L 29.8737,4.03906C 30.2227,3.69537 30.7839,3.69537 31.1263,4.03906L 33.7578,6.67188C 34.1003,7.01309 34.1003,7.57428 33.7578,7.91934L 32.664,9.01172C 32.3203,9.35547 32.2435,9.98053 32.4779,10.3997L 34.6771,15.5338C 34.8125,16 35.3241,16.379 35.8138,16.379L 37.4296,16.379 Z M 19.1549,27.8229C 23.9413,27.8229 27.8216,23.9428 27.8216,19.1563C 27.8216,14.3699 23.9413,10.4896 19.1549,10.4896C 14.3684,10.4896 10.4883,14.3699 10.4883,19.1563C 10.4883,23.9428 14.3684,27.8229 19.1549,27.8229 Z M 23.1549,19.1563C 23.1549,21.3647 21.3639,23.1563 19.1549,23.1563C 16.946,23.1563 15.1549,21.3647 15.1549,19.1563C 15.1549,16.9467 16.946,15.1563 19.1549,15.1563C 21.3639,15.1563 23.1549,16.9467 23.1549,19.1563 Z ", ShortDescription = AppResources.Impostazioni,
                NavigationPage = "SettingsPage"
            });
            uniformGrid.Children.Add(data3);
            data3.SetValue(Grid.RowProperty, 1);
            data3.SetValue(Grid.ColumnProperty, 0);

            TileItem data4 = new TileItem();
            data4.Attach(new TileVM()
            {
                PathData = "F1 M 66.668,60.0287L 133.333,12.6198L 133.333,85.3333L 0,85.3333L 0,12.6185L 66.6667,60.0287L 66.668,60.0312L 66.668,60.0287 Z M 132.663,0L 66.6666,46.7969L 0.67186,0L 132.663,0 Z ", ShortDescription = AppResources.Contatti,
                NavigationPage = "ContattiPage"
            });
            uniformGrid.Children.Add(data4);
            data4.SetValue(Grid.RowProperty, 1);
            data4.SetValue(Grid.ColumnProperty, 1);
        }

        private void btnTrialOK_Click(object sender, RoutedEventArgs e)
        {
            // Assumes DataContext is a MainPageVM. The prompt is hidden before the store page
            // opens, so it is already gone when the user comes back.
            MainPageVM vm = this.DataContext as MainPageVM;
            vm.ShowTrialVersion = false;
            var marketPlaceDetailTask = new Microsoft.Phone.Tasks.MarketplaceDetailTask();
            // With a null ContentIdentifier, MarketplaceDetailTask shows the store page of the
            // running app.
            marketPlaceDetailTask.ContentIdentifier = null;
            marketPlaceDetailTask.Show();
        }

        private void btnTrialCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only hides the prompt and opens nothing.
            MainPageVM vm = this.DataContext as MainPageVM;
            vm.ShowTrialVersion = false;
        }
    }
}
