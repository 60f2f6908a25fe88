/*
 * Extension methods that the tests use to act on the emulator as a user would and to read what it
 * shows or stores. Elements are found by type and name in the emulator's element list, in its
 * order. The stored games and settings are read through the app's database context inside
 * phone.Run. Cards are tied back to their view models through DataContext.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Memory4Fun.Controls;
using Memory4Fun.Database;
using Memory4Fun.ViewModel;
using WindowsPhone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Memory4Fun.Tests
{
    /// <summary>What a user reads and touches on the emulator.</summary>
    static class Phone
    {
        /// <summary>
        /// When given an emulator, this launches the app again on it, so what was stored before a
        /// relaunch is still there.
        /// </summary>
        public static Emulator Launch(Emulator phone = null)
        {
            phone ??= new Emulator();
            phone.Launch();
            return phone;
        }

        /// <summary>A setting's value as the database holds it.</summary>
        public static string Stored(this Emulator phone, string key)
        {
            return phone.Run(() =>
            {
                using (var db = new Memory4FunContext(Memory4FunContext.ConnectionString))
                    return db.Settings.Single(s => s.Key == key).Value;
            });
        }

        public static List<Game> Games(this Emulator phone)
        {
            return phone.Run(() =>
            {
                using (var db = new Memory4FunContext(Memory4FunContext.ConnectionString))
                    return db.Games.ToList();
            });
        }

        public static T Find<T>(this Emulator phone, string name = null) where T : FrameworkElement
        {
            // Returns the first element of that type, with any name when name is null.
            return phone.Elements.OfType<T>().First(e => name == null || e.Name == name);
        }

        public static List<string> Texts(this Emulator phone)
        {
            // Collects TextBlock texts and string contents of ContentControls, such as buttons, in
            // element order.
            return phone.Elements.Select(e => (e as TextBlock)?.Text ?? (e as ContentControl)?.Content as string).Where(t => t != null).ToList();
        }

        /// <summary>0 new game, 1 leaderboard, 2 settings, 3 contacts.</summary>
        public static void Tile(this Emulator phone, int index)
        {
            phone.Tap(phone.Elements.OfType<TileItem>().ElementAt(index));
        }

        public static void Choose(this Emulator phone, string list, int index)
        {
            // Opens the settings tile, picks the entry and goes back to the main page.
            phone.Tile(2);
            phone.Pick(phone.Find<ListBox>(list), index);
            phone.Back();
        }

        public static GamePageVM Game(this Emulator phone)
        {
            return (GamePageVM)phone.Find<Memory4Fun.Pages.GamePage>().DataContext;
        }

        public static List<CardControl> Cards(this Emulator phone)
        {
            return phone.Elements.OfType<CardControl>().ToList();
        }

        public static CardVM Card(this CardControl card)
        {
            return (CardVM)card.DataContext;
        }

        public static string Face(this CardVM card)
        {
            // Icon cards are told apart by icon id. Other cards use their content and color
            // joined, as only one of them is filled per category.
            return card.Icon != null ? "icon " + card.Icon.Id : card.Content + card.Color;
        }

        /// <summary>The cards in pairs of one face.</summary>
        public static List<List<CardControl>> Pairs(this Emulator phone)
        {
            // Each group holds the cards of one face, and its order follows the first card of each
            // face in the grid.
            return phone.Cards().GroupBy(c => c.Card().Face()).Select(g => g.ToList()).ToList();
        }

        public static void Play(this Emulator phone, List<CardControl> pair)
        {
            pair.ForEach(phone.Tap);
        }
    }
}
