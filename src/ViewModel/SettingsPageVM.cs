/*
 * Backs the settings page: four option lists for languages, categories, levels and card colours,
 * plus the current selections. The selection properties have no fields of their own. They read
 * from and write to MainViewModel.ApplicationSettings, so every view model that reads those
 * settings sees a change at once, and CardVM.BackgroundColor picks up MemoryColor the next time it
 * is read.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Memory4Fun.Database;
using Memory4Fun.Localization;


namespace Memory4Fun.ViewModel
{
    public class SettingsPageVM : MyViewModelBase
    {
        #region Proprietà

        #region Languages
        /// <summary>
        /// The collection setters raise no PropertyChanged. A binding keeps the collection it first
        /// received, so filling the existing collection updates the view but assigning a new one
        /// does not.
        /// </summary>
        private ObservableCollection<Language> _languages = new ObservableCollection<Language>();

        public ObservableCollection<Language> Languages
        {
            get
            {
                return _languages;
            }
            set
            {
                _languages = value;
            }
        }
        #endregion //Languages
        #region Categories
        private ObservableCollection<Category> _categories = new ObservableCollection<Category>();

        public ObservableCollection<Category> Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                _categories = value;
            }
        }
        #endregion //Categories
        #region Levels
        private ObservableCollection<Level> _levels = new ObservableCollection<Level>();

        public ObservableCollection<Level> Levels
        {
            get
            {
                return _levels;
            }
            set
            {
                _levels = value;
            }
        }
        #endregion //Levels
        #region MemoryColors
        private ObservableCollection<MemoryColor> _memoryColors = new ObservableCollection<MemoryColor>();

        public ObservableCollection<MemoryColor> MemoryColors
        {
            get
            {
                return _memoryColors;
            }
            set
            {
                _memoryColors = value;
            }
        }
        #endregion //MemoryColors

        #region Language
        public Language Language
        {
            get
            {
                return MainViewModel.ApplicationSettings.Language;
            }
            // Every assignment shows the language-change message, even when the same language is
            // selected again. The message appears after the setting is written and PropertyChanged
            // is raised.
            set
            {
                MainViewModel.ApplicationSettings.Language = value;
                this.RaisePropertyChanged("Language");
                MessageBox.Show(AppResources.CambioLingua);
            }
        }
        #endregion //Language
        #region PlayerName
        public string PlayerName
        {
            get
            {
                return MainViewModel.ApplicationSettings.PlayerName;
            }
            set
            {
                MainViewModel.ApplicationSettings.PlayerName = value;
                this.RaisePropertyChanged("PlayerName");
            }
        }
        #endregion //PlayerName
        #region Category
        public Category Category
        {
            get
            {
                return MainViewModel.ApplicationSettings.Category;
            }
            set
            {
                MainViewModel.ApplicationSettings.Category = value;
                this.RaisePropertyChanged("Category");
            }
        }
        #endregion //Category
        #region Level
        public Level Level
        {
            get
            {
                return MainViewModel.ApplicationSettings.Level;
            }
            set
            {
                MainViewModel.ApplicationSettings.Level = value;
                this.RaisePropertyChanged("Level");
            }
        }
        #endregion //Level
        #region MemoryColor
        /// <summary>
        /// A card's BackgroundColor reads MemoryColor.ColorName from this setting, so the chosen
        /// value needs a ColorName when cards read it.
        /// </summary>
        public MemoryColor MemoryColor
        {
            get 
            {
                return MainViewModel.ApplicationSettings.MemoryColor;
            }
            set
            {
                MainViewModel.ApplicationSettings.MemoryColor = value;
                this.RaisePropertyChanged("MemoryColor");
            }
        }
        #endregion //MemoryColor
        #endregion
    }
}
