/*
 * These xUnit tests start the app through the Phone harness, which can run code inside the app,
 * read stored settings and press tiles, buttons and Back. Calling Phone.Launch with an existing
 * phone relaunches it, and the assertions expect data stored by the earlier launch to still be
 * there. The tests cover database seeding, settings storage, main menu navigation, the trial
 * window and leaving the app.
 */
using System.Linq;
using Memory4Fun.Database;
using Memory4Fun.Model;
using Memory4Fun.Pages;
using Memory4Fun.ViewModel;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Telerik.Windows.Controls;
using Xunit;

namespace Memory4Fun.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstLaunchCopiesTheSeedAndALaterLaunchKeepsTheDatabase()
        {
            var phone = Phone.Launch();
            // A first launch should leave 2 languages, 6 categories, 8 levels and 15 icons.
            Assert.Equal(new[] { 2, 6, 8, 15 }, phone.Run(() =>
            {
                using (var db = new Memory4FunContext(Memory4FunContext.ConnectionString))
                    return new[] { db.Languages.Count(), db.Categories.Count(), db.Levels.Count(), db.MemoryIcons.Count() };
            }));
            phone.Run(() => new DataService().SaveSettings("PlayerName", "Anna"));

            // The relaunch must keep the saved name in storage and in the view model, so a later
            // launch must not copy the seed over the database again.
            Phone.Launch(phone);

            Assert.Equal("Anna", phone.Stored("PlayerName"));
            Assert.Equal("Anna", phone.Run(() => MainViewModel.Instance.ApplicationSettings.PlayerName));
        }

        [Fact]
        public void SaveSettingsChangesAStoredKeyAndStoresNoUnknownKey()
        {
            var phone = Phone.Launch();
            phone.Run(() =>
            {
                new DataService().SaveSettings("Level", "3");
                // An unknown key is expected to be ignored, so GetSettings returns null for it.
                new DataService().SaveSettings("Unknown", "x");
            });
            Assert.Equal("3", phone.Stored("Level"));
            Assert.Null(phone.Run(() => new DataService().GetSettings("Unknown")));
        }

        [Fact]
        public void MainMenuLoadsTheSavedLanguageAndEachTileOpensItsPage()
        {
            var phone = Phone.Launch();
            var texts = phone.Texts();
            // Skip(1) drops the first text, so only the four tile captions are compared.
            Assert.Equal(new[] { "Nuova Partita", "Classifica", "Impostazioni", "Contatti" }, texts.Skip(1).Take(4));
            Assert.Equal(new[] { "Simboli", "Lettere e Numeri", "Colori" },
                phone.Run(() => MainViewModel.Instance.SettingsPageVM.Categories.Select(c => c.Description).ToArray()));
            Assert.Equal("Principianti", phone.Run(() => MainViewModel.Instance.ApplicationSettings.Level.Description));

            var pages = new[] { typeof(GamePage), typeof(ClassificaPage), typeof(SettingsPage), typeof(ContattiPage) };
            // Tile indexes 0 to 3 match the order of pages. Each Back must return to MainPage, so
            // the next tile is pressed from the menu.
            for (var tile = 0; tile < 4; tile++)
            {
                phone.Tile(tile);
                Assert.IsType(pages[tile], phone.Elements[0]);
                phone.Back();
                Assert.IsType<MainPage>(phone.Elements[0]);
            }
        }

        [Fact]
        public void TrialWindowIsOpenAtStartOkOpensTheStoreCancelOnlyCloses()
        {
            var phone = Phone.Launch();
            Assert.True(phone.Find<RadModalWindow>("window").IsOpen);
            phone.Tap(phone.Elements.OfType<System.Windows.Controls.Button>().Single(b => (string)b.Content == "OK"));
            Assert.False(phone.Find<RadModalWindow>("window").IsOpen);
            Assert.Equal(new[] { "Marketplace: this app" }, phone.Messages);

            Phone.Launch(phone);
            Assert.True(phone.Find<RadModalWindow>("window").IsOpen);
            phone.Tap(phone.Elements.OfType<System.Windows.Controls.Button>().Single(b => (string)b.Content == "Cancel"));
            Assert.False(phone.Find<RadModalWindow>("window").IsOpen);
            // Messages lasts across the relaunch, so still having one entry shows that Cancel
            // added no store message.
            Assert.Single(phone.Messages);
        }

        [Fact]
        public void BackOnTheMainMenuLeavesTheApp()
        {
            var phone = Phone.Launch();
            phone.Tile(1);
            phone.Back();
            var closed = false;
            // The handler is attached before the final Back so the app closing can be seen.
            // CanGoBack being false shows that the earlier tile and Back left no history.
            phone.Run(() => PhoneApplicationService.Current.Closing += (s, e) => closed = true);
            Assert.False(phone.Run(() => ((PhoneApplicationFrame)System.Windows.Application.Current.RootVisual).CanGoBack));

            phone.Back();

            Assert.True(closed);
            Assert.False(phone.IsRunning);
        }
    }
}
