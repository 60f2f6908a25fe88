/*
 * Holds the player's current selections and writes each change straight through
 * IDataService.SaveSettings as a key plus a string value, usually the selected entity's Id.
 * Language, Category and MemoryColor skip saving when the new value has the same Id as the current
 * one. Level skips only when it is the same reference, and PlayerName skips on equal strings.
 */
using GalaSoft.MvvmLight;
using Memory4Fun.Database;
using CommonServiceLocator;
using Memory4Fun.Model;

namespace Memory4Fun.Model
{
    public class ApplicationSettings
    {
        private IDataService _dataService;

        private Language _language;
        private string _playerName;
        private Category _category;
        private Level _level;
        private MemoryColor _memoryColor;


        public ApplicationSettings()
        {
            // The data service is resolved once at construction, so an IDataService must be
            // registered with the service locator before this class is created.
            _dataService = ServiceLocator.Current.GetInstance<IDataService>();
        }

        public Language Language
        {
            get
            {
                return _language;
            }

            set
            {
                if (_language != null)
                {
                    if (_language.Id == value.Id)
                        return;
                }

                _language = value;
                // A first assignment always saves, since there is no prior value to compare; for
                // example, setting a Language with Id 2 stores "2" under "Language".
                _dataService.SaveSettings("Language", _language.Id.ToString());
            }
        }

        public string PlayerName
        {
            get
            {
                return _playerName;
            }

            set
            {
                if (_playerName == value)
                    return;
                
                _playerName = value;
                _dataService.SaveSettings("PlayerName", _playerName);
            }
        }

        public Category Category
        {
            get
            {
                return _category;
            }

            set
            {
                if (_category != null)
                {
                    if (_category.Id == value.Id)
                        return;
                }

                _category = value;
                _dataService.SaveSettings("Category", _category.Id.ToString());
            }
        }

        public Level Level
        {
            get
            {
                return _level;
            }

            set
            {
                if (_level == value)
                    return;

                _level = value;
                // The comparison is by reference, so a different Level object with the same Id is
                // saved again.
                _dataService.SaveSettings("Level", _level.Id.ToString());
            }
        }

        public MemoryColor MemoryColor
        {
            get
            {
                return _memoryColor;
            }

            set
            {
                if (_memoryColor != null)
                {
                    if (_memoryColor.Id == value.Id)
                        return;
                }

                _memoryColor = value;
                // The value is saved under the key "BackgroundCard", not "MemoryColor".
                _dataService.SaveSettings("BackgroundCard", _memoryColor.Id.ToString());
            }
        }
    }
}
