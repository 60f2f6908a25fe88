/*
 * Tests of the leaderboard page, which shows a ranked list per level and can hide categories with
 * check boxes. One test writes games straight into the database and reads the page's view model.
 * The other plays real games that are lost on time and reads the rows shown on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Memory4Fun.Controls;
using Memory4Fun.Database;
using Memory4Fun.ViewModel;
using Xunit;

namespace Memory4Fun.Tests
{
    public class LeaderboardTests
    {
        [Fact]
        public void ListsHoldTheBestTwentyOfEachLevelNewerFirstOnEqualScoresAndFiltersDropCategories()
        {
            var phone = Phone.Launch();
            var day = new DateTime(2026, 1, 1);
            // The database is filled and the view model built inside phone.Run, so the view model
            // reads the rows just written.
            var vm = phone.Run(() =>
            {
                using (var db = new Memory4FunContext(Memory4FunContext.ConnectionString))
                {
                    for (var i = 0; i < 25; i++)
                        db.Games.InsertOnSubmit(new Game { Player = "p" + i, Level = 1, Category = 1 + i % 3, Score = i, Data = day.AddDays(i) });
                    db.Games.InsertOnSubmit(new Game { Player = "older", Level = 2, Category = 3, Score = 50, Data = day });
                    db.Games.InsertOnSubmit(new Game { Player = "newer", Level = 2, Category = 3, Score = 50, Data = day.AddDays(1) });
                    db.Games.InsertOnSubmit(new Game { Player = "best", Level = 2, Category = 2, Score = 70, Data = day });
                    db.SubmitChanges();
                }
                return new ClassificaPageVM();
            });

            // Only the best 20 of level 1 are kept, so p24 down to p5, ranked 1 to 20. In the
            // level-2 list the newer of the tied games ranks above the older.
            Assert.Equal(Enumerable.Range(5, 20).Reverse().Select(i => "p" + i), vm.Games1.Select(g => g.Game.Player));
            Assert.Equal(Enumerable.Range(1, 20), vm.Games1.Select(g => g.Position));
            Assert.Equal(new[] { "best", "newer", "older" }, vm.Games2.Select(g => g.Game.Player));
            Assert.Equal(new[] { 1, 2, 3 }, vm.Games2.Select(g => g.Position));
            Assert.Empty(vm.Games3);

            // Hiding colors drops category 3. From the 25 level-1 games that removes the 8 with i
            // % 3 == 2. The 17 left all fit and are ranked 1 to 17.
            phone.Run(() => vm.ShowColors = false);
            Assert.Equal(new[] { "best" }, vm.Games2.Select(g => g.Game.Player));
            Assert.DoesNotContain(vm.Games1, g => g.Game.Category == 3);
            Assert.Equal(Enumerable.Range(1, 17), vm.Games1.Select(g => g.Position));
        }

        /// <summary>
        /// Starts a game with the current settings, finds the given number of pairs, lets the time
        /// run out and goes back to the main menu.
        /// </summary>
        static void PlayAndLose(WindowsPhone.Emulator phone, int pairsFound)
        {
            phone.Tile(0);
            phone.Wait(0.5);
            phone.Pairs().Take(pairsFound).ToList().ForEach(phone.Play);
            phone.Wait(100);
            phone.Tap(phone.Elements.OfType<Button>().Single(b => (string)b.Content == "Menù Principiale"));
        }

        /// <summary>Rank, player and score of each row one level's list shows.</summary>
        static List<string> Rows(WindowsPhone.Emulator phone, string level)
        {
            // The rows of one level are the TextBlocks after the element with that name, up to the
            // next ClassificaControl. Each row adds three texts: rank, player and score.
            return phone.Elements.SkipWhile(e => e.Name != level).Skip(1).TakeWhile(e => !(e is ClassificaControl))
                .OfType<TextBlock>().Select(t => t.Text).ToList();
        }

        [Fact]
        public void GamesPlayedShowUnderTheirLevelsAndAFilterHidesAndShowsThem()
        {
            var phone = Phone.Launch();
            // Scores are 1 × 100 − 2 = 98 and 2 × 100 − 4 = 196 at the first level, and 0 at the
            // second. The player name is empty because none was set.
            PlayAndLose(phone, 1);
            PlayAndLose(phone, 2);
            phone.Choose("lstLevels", 1);
            PlayAndLose(phone, 0);

            phone.Tile(1);
            Assert.Equal(new[] { "1", "", "196", "2", "", "98" }, Rows(phone, "ctrlClassifica1"));
            Assert.Equal(new[] { "1", "", "0" }, Rows(phone, "ctrlClassifica2"));

            // The games were played in the default symbols category, so unchecking it empties both
            // lists and checking it again brings back both level-one rows.
            phone.Tap(phone.Find<CheckBox>("chkSymbols"));
            Assert.Empty(Rows(phone, "ctrlClassifica1"));
            Assert.Empty(Rows(phone, "ctrlClassifica2"));

            phone.Tap(phone.Find<CheckBox>("chkSymbols"));
            Assert.Equal(6, Rows(phone, "ctrlClassifica1").Count);
        }
    }
}
