/*
 * Holds the state of one memory game for the page to bind to: counters, flags, a score derived
 * from the counters, and the Game entity being played. Each setter stores its value and raises a
 * change notification. The two counters behind the "x / y" text also notify CardsCoupledFormat.
 * Both commands first save CurrentGame with the player's name and broadcast a refresh message. The
 * menu command then navigates to the main page, and the new-game command sends this view model
 * through the messenger.
 */
using System;
using Memory4Fun.Database;
using GalaSoft.MvvmLight.Command;

namespace Memory4Fun.ViewModel
{
    public class GamePageVM : MyViewModelBase
    {


        public GamePageVM()
        {
        }

        private int _attempts;
        public int Attempts
        {
            get
            {
                return _attempts;
            }
            set
            {
                _attempts = value;
                RaisePropertyChanged("Attempts");
            }
        }


        private int _cardsCoupled;
        public int CardsCoupled
        {
            get
            {
                return _cardsCoupled;
            }
            set
            {
                _cardsCoupled = value;
                RaisePropertyChanged("CardsCoupled");
                // CardsCoupledFormat is built from this field, so its binding must be refreshed as
                // well.
                RaisePropertyChanged("CardsCoupledFormat");
            }
        }


        private int _couplesTotal;
        public int CouplesTotal
        {
            get
            {
                return _couplesTotal;
            }
            set
            {
                _couplesTotal = value;
                RaisePropertyChanged("CouplesTotal");
                // Same reason as in CardsCoupled: the formatted text also reads this total.
                RaisePropertyChanged("CardsCoupledFormat");
            }
        }

        private bool _goodjob;
        public bool Goodjob
        {
            get
            {
                return _goodjob;
            }
            set
            {
                _goodjob = value;
                RaisePropertyChanged("Goodjob");
            }
        }

        private bool _gameIsFinished ;
        public bool GameIsFinished
        {
            get
            {
                return _gameIsFinished;
            }
            set
            {
                _gameIsFinished = value;
                RaisePropertyChanged("GameIsFinished");
            }
        }



        public string CardsCoupledFormat
        {
            get
            {
                // For example, 3 coupled out of 8 gives "3 / 8".
                return string.Format("{0} / {1}", _cardsCoupled, _couplesTotal);
            }
        }



        private int _timeRemaining;
        public int TimeRemaining
        {
            get
            {
                return _timeRemaining;
            }
            set
            {
                _timeRemaining = value;
                RaisePropertyChanged("TimeRemaining");
            }
        }

        /// <summary>
        /// The score parts below are computed on every read from the backing fields. No setter
        /// raises a notification for them.
        /// </summary>
        public int BonusCoupledCards
        {
            get
            {
                return _cardsCoupled * 100;
            }
        }

        public int BonusTimeRemaining
        {
            get
            {
                return _timeRemaining * 10;
            }
        }

        public int PenaltyAttempts
        {
            get
            {
                return _attempts * 2;
            }
        }

        /// <summary>
        /// For example, 8 coupled, 30 seconds left and 12 attempts give 800 + 300 - 24 = 1076. With
        /// nothing coupled and no time left, any attempts make the result negative.
        /// </summary>
        public int TotalScore
        {
            get
            {
                return BonusCoupledCards + BonusTimeRemaining - PenaltyAttempts;
            }
            
        }


        public Game CurrentGame { get; set; }
        


        private string _playerName;

        public string PlayerName
        {
            get
            {
                return _playerName;
            }
            set
            {
                _playerName = value;
                RaisePropertyChanged("PlayerName");
            }
        }

        private RelayCommand _menuCommand;

        /// <summary>
        /// Gets the MenuCommand.
        /// </summary>
        public RelayCommand MenuCommand
        {
            get
            {
                // The command is created on first access and cached, so every later read returns
                // the same instance.
                return _menuCommand
                    ?? (_menuCommand = new RelayCommand(
                                          () =>
                                          {
                                              InsertMatch();
                                              // Navigation comes after InsertMatch, so the game is
                                              // stored before the page is left.
                                              NavigateToCommand.Execute("/Pages/MainPage.xaml");
                                          }));
            }
        }

        private RelayCommand _newGameCommand;

        /// <summary>
        /// Gets the NewGameCommand: records the finished game, then asks the page for a new one.
        /// </summary>
        public RelayCommand NewGameCommand
        {
            get
            {
                return _newGameCommand
                    ?? (_newGameCommand = new RelayCommand(
                                          () =>
                                          {
                                              InsertMatch();
                                              // The second argument is the messenger token. Only
                                              // recipients registered for this token receive the
                                              // view model.
                                              GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<GamePageVM>(this, "StartWithNewGameEvent");
                                          }));
            }
        }

        /// <summary>
        /// CurrentGame must be set before this runs, because it is dereferenced without a check.
        /// Each call inserts it again in a new context.
        /// </summary>
        public void InsertMatch()
        {
            // The current player name is copied onto the entity just before saving, so later edits
            // to PlayerName are not reflected in stored games.
            CurrentGame.Player = _playerName;
            using (Memory4FunContext context = new Memory4FunContext(Memory4FunContext.ConnectionString))
            {
                context.Games.InsertOnSubmit(CurrentGame);
                context.SubmitChanges();
            }            

            // The payload is an empty string. Listeners on this token react to the message
            // arriving, not to its content.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<String>("", "RefreshClassifica");
        }
    }
}
