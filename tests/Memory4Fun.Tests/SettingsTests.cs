/*
 * Tests that choices on the settings page are written to the database at once, shape the next game
 * and come back after the app is launched again. Each stored choice is the list index plus one,
 * kept as a string.
 */
using System.Linq;
using System.Windows.Controls;
using Memory4Fun.Database;
using Xunit;

namespace Memory4Fun.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ChoicesAreSavedAtOnceAndUsedByTheNextGameAndTheNextLaunch()
        {
            var phone = Phone.Launch();
            phone.Tile(2);
            phone.Type(phone.Find<TextBox>("txtPlayerName"), "Luca");
            Assert.Equal("Luca", phone.Stored("PlayerName"));
            // Category index 1 is stored as "2", level index 2 as "3" and color index 1 as "2".
            phone.Pick(phone.Find<ListBox>("lstCategories"), 1);
            Assert.Equal("2", phone.Stored("Category"));
            phone.Pick(phone.Find<ListBox>("lstLevels"), 2);
            Assert.Equal("3", phone.Stored("Level"));
            phone.Pick(phone.Find<ListBox>("lstColors"), 1);
            Assert.Equal("2", phone.Stored("BackgroundCard"));
            Assert.Empty(phone.Messages);
            phone.Back();

            phone.Tile(0);
            var cards = phone.Cards();
            // Category index 1 at level index 2 deals a 4 by 5 grid of text cards.
            Assert.Equal(20, cards.Count);
            Assert.All(cards, c => Assert.False(string.IsNullOrEmpty(c.Card().Content)));
            Assert.All(cards, c => Assert.Equal("Red", ((Grid)c.Content).Background));
            Assert.Contains("Luca", phone.Texts());

            // Launches the app again on the same emulator, so the settings page must show the
            // stored choices.
            Phone.Launch(phone);
            phone.Tile(2);
            Assert.Equal("Luca", phone.Find<TextBox>("txtPlayerName").Text);
            Assert.Equal(new[] { 0, 1, 2, 1 }, new[] { "lstLanguages", "lstCategories", "lstLevels", "lstColors" }
                .Select(name => phone.Find<ListBox>(name).SelectedIndex));
        }

        [Fact]
        public void EnglishShowsTheLanguageMessageAndTheNextLaunchIsInEnglish()
        {
            var phone = Phone.Launch();
            // Picking English shows a message box right away, and Language is stored as "2".
            phone.Choose("lstLanguages", 1);
            Assert.Equal(new[] { "MessageBox: Cambio della Lingua" }, phone.Messages);
            Assert.Equal("2", phone.Stored("Language"));

            Phone.Launch(phone);

            // After the relaunch the first text is skipped and the four tile captions come next,
            // now in English.
            Assert.Equal(new[] { "New Game", "Leaderboard", "Settings", "Contacts" }, phone.Texts().Skip(1).Take(4));
            phone.Tile(2);
            Assert.Equal(new[] { "Language", "Italiano", "English", "Players" }, phone.Texts().Take(4));
            Assert.Contains("Letters and Numbers", phone.Texts());
            Assert.Contains("Beginners", phone.Texts());
        }
    }
}
