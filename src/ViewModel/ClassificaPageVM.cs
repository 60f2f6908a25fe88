/*
 * Builds four leaderboards of saved games, one for each level value 1 to 4, each holding at most
 * the top 20 by Score, with higher Data breaking ties. Three flags exclude games whose Category is
 * 1, 2 or 3. Setting any flag reloads everything from the database, and a Messenger message with
 * the token "RefreshClassifica" triggers the same reload. Each reload clears the four collections
 * in place and refills them, so bound views see item changes rather than a new collection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Memory4Fun.Database;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace Memory4Fun.ViewModel
{
    public class ClassificaPageVM : MyViewModelBase
    {
        /// <summary>
        /// RefreshClassifica clears and refills these backing fields. A collection assigned through
        /// the setter becomes the one later reloads fill, but the setter raises no change
        /// notification.
        /// </summary>
        ObservableCollection<GameVM> _games1 = new ObservableCollection<GameVM>();

        public ObservableCollection<GameVM> Games1
        {
            get { return _games1; }
            set { _games1 = value; }
        }
        ObservableCollection<GameVM> _games2 = new ObservableCollection<GameVM>();

        public ObservableCollection<GameVM> Games2
        {
            get { return _games2; }
            set { _games2 = value; }
        }
        ObservableCollection<GameVM> _games3 = new ObservableCollection<GameVM>();

        public ObservableCollection<GameVM> Games3
        {
            get { return _games3; }
            set { _games3 = value; }
        }
        ObservableCollection<GameVM> _games4 = new ObservableCollection<GameVM>();

        public ObservableCollection<GameVM> Games4
        {
            get { return _games4; }
            set { _games4 = value; }
        }

        private bool _showSymbols;

        /// <summary>
        /// Gets or sets a value indicating whether [Show Symbols].
        /// </summary>

        public bool ShowSymbols
        {
            get { return _showSymbols; }
            // Every assignment, even of an unchanged value, raises the notification and reruns the
            // full database reload.
            set
            {
                _showSymbols = value;
                RaisePropertyChanged("ShowSymbols");
                RefreshClassifica();
            }
        }

        private bool _showLetters;

        /// <summary>
        /// Gets or sets a value indicating whether [Show Letters].
        /// </summary>

        public bool ShowLetters
        {
            get { return _showLetters; }
            set
            {
                _showLetters= value;
                RaisePropertyChanged("ShowLetters");
                RefreshClassifica();
            }
        }
        private bool _showColors;

        /// <summary>
        /// Gets or sets a value indicating whether [Show Colors].
        /// </summary>
        public bool ShowColors
        {
            get { return _showColors; }
            set
            {
                _showColors = value;
                RaisePropertyChanged("ShowColors");
                RefreshClassifica();
            }
        }

        /// <summary>
        /// Each of the three assignments below triggers a reload through its setter, and the
        /// explicit call then reloads once more, so construction queries the database four times.
        /// </summary>
        public ClassificaPageVM()
        {
            ShowSymbols = true;
            ShowLetters = true;
            ShowColors = true;

            RefreshClassifica();
            // Registered after the first load. The string payload is ignored, and any message sent
            // with this token reloads all four lists.
            Messenger.Default.Register<string>(this, "RefreshClassifica", d => { RefreshClassifica(); });
        }

        private void RefreshClassifica()
        {
            // The clearing happens before the database is opened, so if opening or querying
            // throws, the lists are left empty.
            _games1.Clear();
            _games2.Clear();
            _games3.Clear();
            _games4.Clear();

            using (var db = new Memory4FunContext(Memory4FunContext.ConnectionString))
            {
                // All games are loaded into memory, then filtered, sorted and ranked there rather
                // than in the database query.
                var games = db.Games.ToList();

                // A cleared flag drops its category. With all three cleared, only games whose
                // Category is none of 1, 2 or 3 remain.
                if (!_showSymbols)
                    games = games.Where(g => g.Category.Value!=1).ToList();
                if (!_showLetters)
                    games = games.Where(g => g.Category.Value!=2).ToList();
                if (!_showColors)
                    games = games.Where(g => g.Category.Value!=3).ToList();

                // position counts only the games added to this level's list, so ranks run 1 to 20.
                // For example, if the sorted levels are 2, 1, 1, the two level-1 games get
                // positions 1 and 2.
                int position = 1;
                games.OrderByDescending(g => g.Score).ThenByDescending(g => g.Data).ToList().ForEach(g =>
                    {
                        // After 20 games are added, later items are still visited but are skipped.
                        if (position < 21)
                        {
                            if (g.Level.Value == 1)
                            {
                                _games1.Add(new GameVM(g, position));
                                position++;
                            }
                        }
                    });

                // The count restarts for level 2, and the full filtered list is sorted again, so
                // each level is ranked independently of the others.
                position = 1;
                games.OrderByDescending(g => g.Score).ThenByDescending(g => g.Data).ToList().ForEach(g =>
                {
                    if (position < 21)
                    {
                        if (g.Level.Value == 2)
                        {
                            _games2.Add(new GameVM(g, position));
                            position++;
                        }
                    }
                });

                // The same ranking is repeated for level 3.
                position = 1;
                games.OrderByDescending(g => g.Score).ThenByDescending(g => g.Data).ToList().ForEach(g =>
                {
                    if (position < 21)
                    {
                        if (g.Level.Value == 3)
                        {
                            _games3.Add(new GameVM(g, position));
                            position++;
                        }
                    }
                });
                // Games with a level outside 1 to 4 land in none of the four lists.
                position = 1;
                games.OrderByDescending(g => g.Score).ThenByDescending(g => g.Data).ToList().ForEach(g =>
                {
                    if (position < 21)
                    {
                        if (g.Level.Value == 4)
                        {
                            _games4.Add(new GameVM(g, position));
                            position++;
                        }
                    }
                });
            }
        }
    }
}
