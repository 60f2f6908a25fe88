/*
 * Tests that play the memory game on the phone emulator by tapping tiles, settings lists and cards
 * and by advancing the emulator's clock, then check the game's view model, the texts on screen and
 * the games stored in the database. Each test launches the app, sets a category and level through
 * the settings page if needed, and starts a game from the first tile. Cards are found through the
 * helpers in Phone, which group the dealt cards into pairs by their face.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Shapes;
using Memory4Fun.Database;
using Memory4Fun.Pages;
using Memory4Fun.ViewModel;
using Telerik.Windows.Controls;
using Xunit;

namespace Memory4Fun.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Reuses the given emulator so that settings chosen before stay in force. The half-second
        /// wait lets the game page come up before its cards are read.
        /// </summary>
        static WindowsPhone.Emulator StartGame(WindowsPhone.Emulator phone = null)
        {
            phone ??= Phone.Launch();
            phone.Tile(0);
            phone.Wait(0.5);
            return phone;
        }

        /// <summary>
        /// Each row gives the category index, the level index and the grid size; for example,
        /// category 1 at level 2 should deal 4 by 5, so 20 cards.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 3, 4)]
        [InlineData(1, 2, 4, 5)]
        [InlineData(2, 3, 5, 6)]
        public void EachCategoryDealsTheLevelsGridInPairsOfOneFace(int category, int level, int rows, int columns)
        {
            var phone = Phone.Launch();
            phone.Choose("lstCategories", category);
            phone.Choose("lstLevels", level);
            StartGame(phone);

            var cards = phone.Cards().Select(c => c.Card()).ToList();
            Assert.Equal(rows * columns, cards.Count);
            // The card's Category is one higher than the index picked in the list, so index 0
            // expects 1.
            Assert.All(cards, c => Assert.Equal(category + 1, c.Category));
            Assert.All(phone.Pairs(), pair => Assert.Equal(2, pair.Count));
            // Which face property must be filled depends on the category: index 0 checks the
            // icon's symbol, 1 the text content and 2 the color.
            Assert.All(cards, c => Assert.False(string.IsNullOrEmpty(category == 0 ? c.Icon?.Symbol : category == 1 ? c.Content : c.Color)));
        }

        [Fact]
        public void TheLastCellDoesNotAlwaysGetTheSameCard()
        {
            var phone = Phone.Launch();
            // The Select is lazy, so the ten games are played only when Distinct().Count()
            // enumerates it below; enumerating it a second time would play ten more.
            var lastCards = Enumerable.Range(0, 10).Select(i =>
            {
                StartGame(phone);
                var last = phone.Cards().Last().Card().Id;
                phone.Back();
                return last;
            });
            Assert.True(lastCards.Distinct().Count() > 1);
        }

        [Fact]
        public void AMatchingPairStaysOpenAWrongPairClosesAfterOneSecond()
        {
            var phone = StartGame();
            var pairs = phone.Pairs();
            var game = phone.Game();

            // After one tap only that card's symbol is shown; a card from another pair stays
            // hidden.
            phone.Tap(pairs[0][0]);
            Assert.Contains(pairs[0][0].Card().Icon.Symbol, phone.Texts());
            Assert.DoesNotContain(pairs[1][0].Card().Icon.Symbol, phone.Texts());

            // Opening a second card of another face counts one attempt. A third tap while two
            // cards are open does not open it, and after one second both wrong cards close again.
            phone.Tap(pairs[1][0]);
            Assert.Equal(1, game.Attempts);
            phone.Tap(pairs[2][0]);
            Assert.False(pairs[2][0].Card().IsOpen);
            phone.Wait(1);
            Assert.False(pairs[0][0].Card().IsOpen);
            Assert.False(pairs[1][0].Card().IsOpen);

            phone.Play(pairs[0]);
            Assert.True(pairs[0].All(c => c.Card().IsOpen));
            Assert.Equal(2, game.Attempts);
            // A default game deals 3 by 4 cards, so one found pair reads as 1 of 6.
            Assert.Equal("1 / 6", game.CardsCoupledFormat);
            phone.Wait(1);
            Assert.True(pairs[0].All(c => c.Card().IsOpen));
        }

        [Fact]
        public void FindingEveryPairWinsAndMenuRecordsTheGame()
        {
            var phone = Phone.Launch();
            phone.Choose("lstCategories", 2);
            phone.Tile(2);
            phone.Type(phone.Find<TextBox>("txtPlayerName"), "Anna");
            phone.Back();
            // The game is played in category index 2 (saved as Category 3) by the player Anna. It
            // finds the first pair, makes one wrong try, waits for it to close, then finds the
            // other five pairs. That makes 7 attempts in all.
            StartGame(phone);
            var pairs = phone.Pairs();
            phone.Wait(3);
            phone.Play(pairs[0]);
            phone.Play(new[] { pairs[1][0], pairs[2][0] }.ToList());
            phone.Wait(1);
            pairs.Skip(1).ToList().ForEach(phone.Play);

            var game = phone.Game();
            Assert.True(game.GameIsFinished);
            Assert.True(game.Goodjob);
            // After 0.5, 3 and 1 seconds of waiting, 96 seconds remain. The score is 6 pairs × 100
            // + 96 × 10 − 7 attempts × 2 = 1546, so the penalty counts every attempt, not only the
            // wrong one.
            Assert.Equal(6 * 100 + 96 * 10 - 7 * 2, game.TotalScore);
            Assert.True(phone.Find<RadModalWindow>().IsOpen);
            // The nine texts just before the last two on screen form the result window.
            Assert.Equal(new[] { "Complimenti!", "Punti bonus per coppie indovinate", "600", "Punti bonus per tempo rimanente alla fine del quiz", "960",
                "Penalita per ogni tentativo errato", "14", "Punteggio", "1546" }, phone.Texts().SkipLast(2).TakeLast(9));

            phone.Tap(phone.Elements.OfType<Button>().Single(b => (string)b.Content == "Menù Principiale"));

            Assert.IsType<MainPage>(phone.Elements[0]);
            var saved = phone.Games().Single();
            Assert.Equal(new object[] { "Anna", 1546, 1, 3, 7, 96 }, new object[] { saved.Player, saved.Score, saved.Level, saved.Category, saved.Attempts, saved.TimeRemaining });
            phone.Tile(1);
            Assert.Contains("Anna", phone.Texts());
        }

        [Fact]
        public void TimeRunningOutLosesAndBackRecordsTheGame()
        {
            // One pair is found, then the clock runs out. The game is still running after 99.5
            // seconds more and has ended half a second later.
            var phone = StartGame();
            var pairs = phone.Pairs();
            phone.Play(pairs[0]);
            phone.Wait(99.5);
            var game = phone.Game();
            Assert.False(game.GameIsFinished);
            phone.Wait(0.5);
            // Pairs tapped after the time is up add neither points nor attempts. The score stays 1
            // × 100 − 1 × 2 = 98, with no time bonus.
            pairs.Skip(1).ToList().ForEach(phone.Play);
            Assert.True(game.GameIsFinished);
            Assert.False(game.Goodjob);
            Assert.Equal(100 - 2, game.TotalScore);
            Assert.Equal(new[] { "Tempo scaduto.", "Punti bonus per coppie indovinate", "100", "Punti bonus per tempo rimanente alla fine del quiz", "0",
                "Penalita per ogni tentativo errato", "2", "Punteggio", "98" }, phone.Texts().SkipLast(2).TakeLast(9));
            Assert.DoesNotContain("Complimenti!", phone.Texts());

            // Back from the finished game returns to the main page and stores the game. A second
            // Back closes the app.
            phone.Back();

            Assert.IsType<MainPage>(phone.Elements[0]);
            Assert.Equal(98, phone.Games().Single().Score);
            phone.Back();
            Assert.False(phone.IsRunning);
        }

        [Fact]
        public void NewGameAfterTwoGamesDealsAFreshGridWithOneCountdown()
        {
            var phone = Phone.Launch();
            // Two games are left to time out and closed through the menu button, so both are
            // stored before the third starts.
            for (var played = 0; played < 2; played++)
            {
                StartGame(phone);
                phone.Wait(100);
                phone.Tap(phone.Elements.OfType<Button>().Single(b => (string)b.Content == "Menù Principiale"));
            }
            StartGame(phone);
            phone.Wait(100);
            var before = phone.Cards().Select(c => c.Card()).ToList();

            // New Game stores the third game and deals a new grid, which shares no card with the
            // one before.
            phone.Tap(phone.Elements.OfType<Button>().Single(b => (string)b.Content == "Nuova Partita"));

            var game = phone.Game();
            Assert.False(game.GameIsFinished);
            Assert.Equal(0, game.Attempts);
            Assert.Empty(phone.Cards().Select(c => c.Card()).Intersect(before));
            // Ten and a half seconds later exactly 90 seconds remain, so only one countdown is
            // running.
            phone.Wait(10.5);
            Assert.Equal(90, game.TimeRemaining);
            Assert.Equal(3, phone.Games().Count);
        }
    }
}
