/*
 * Holds the state of one card in a game: its id, category, icon, content, colour, and the flags
 * for whether it is face up, matched, or used. Each setter stores the value and raises
 * PropertyChanged with the property name on every assignment, including when the value has not
 * changed. The back colour is not stored on the card but read from the shared application
 * settings.
 */
using Memory4Fun.Database;

namespace Memory4Fun.ViewModel
{
    public class CardVM : MyViewModelBase
    {
        #region Id
        private int _id;

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                this.RaisePropertyChanged("Id");
            }
        }
        #endregion
        #region Category
        private int _category;

        public int Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
                this.RaisePropertyChanged("Category");
            }
        }
        #endregion
        #region Icon
        private MemoryIcon _icon;

        public MemoryIcon Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
                this.RaisePropertyChanged("Icon");
            }
        }
        #endregion //Icon
        #region Content
        private string _content;

        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
                this.RaisePropertyChanged("Content");
            }
        }
        #endregion //Content
        #region Color
        private string _color;

        public string Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
                this.RaisePropertyChanged("Color");
            }
        }
        #endregion //Color
        #region IsOpen
        /// <summary>
        /// Bound so that the face is shown while true and the back while false.
        /// </summary>
        private bool _isOpen;

        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                _isOpen = value;
                this.RaisePropertyChanged("IsOpen");
            }
        }
        #endregion //IsOpen
        #region IsCoupled
        /// <summary>
        /// Kept separate from IsOpen, so a card can be open but not yet matched.
        /// </summary>
        private bool _isCoupled;

        public bool IsCoupled
        {
            get
            {
                return _isCoupled;
            }
            set
            {
                _isCoupled = value;
                this.RaisePropertyChanged("IsCoupled");
            }
        }
        #endregion //IsCoupled
        #region IsUsed
        private bool _isUsed = false;

        public bool IsUsed
        {
            get
            {
                return _isUsed;
            }
            set
            {
                _isUsed = value;
                RaisePropertyChanged("IsUsed");
            }
        }
        #endregion //IsUsed

        #region BackgroundColor
        /// <summary>
        /// Read from MainViewModel.ApplicationSettings on every get and never raises
        /// PropertyChanged. A binding therefore shows the colour that was set when it last read the
        /// value, and does not follow later changes to the setting.
        /// </summary>
        public string BackgroundColor
        {
            get 
            {
                return MainViewModel.ApplicationSettings.MemoryColor.ColorName;
            }
        }
        #endregion //BackgroundColor
    }
}
