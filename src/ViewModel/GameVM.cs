/*
 * Pairs a stored Game with its position, one row of a ranking list. Both properties raise
 * PropertyChanged when set, including the calls made from the constructor.
 */
using Memory4Fun.Database;

namespace Memory4Fun.ViewModel
{
    public class GameVM : MyViewModelBase
    {
        #region Proprietà

        #region Game
        private Game _game;

        public Game Game
        {
            get
            {
                return _game;
            }
            set
            {
                _game = value;
                this.RaisePropertyChanged("Game");
            }
        }
        #endregion //Game

        #region Position
        private int _position;

        public int Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
                this.RaisePropertyChanged("Position");
            }
        }
        #endregion Position

        #endregion //Proprietà

        #region Costruttore
        /// <summary>
        /// Sets the values through the properties. Their events fire before anything can be
        /// subscribed, so they have no effect here.
        /// </summary>
        public GameVM(Game g, int position)
        {
            this.Game = g;
            this.Position = position;
        }
        #endregion //Costruttore
    }
}
