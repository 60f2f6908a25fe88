/*
 * Loads startup data into the shared lists and settings in MainViewModel when constructed. The
 * order matters. Languages are loaded first, then the saved language is picked and the UI culture
 * set. Categories, card colours and levels are then filtered by that language's Id, and icons are
 * added. The saved player name, category, level and card colour are resolved against those lists.
 * Letter, number and colour card contents are added last, and the trial flag is recorded.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using Memory4Fun.Database;
using Memory4Fun.Model;
using Memory4Fun.Utility;

namespace Memory4Fun.ViewModel
{
    public class MainPageVM : MyViewModelBase
    {
        private readonly IDataService _dataService;

        public MainPageVM()
        {
            RemoveBackEntries = true;
            _dataService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDataService>();
            using (Memory4FunContext context = new Memory4FunContext(Memory4FunContext.ConnectionString))
            {
                context.Languages.ToList().ForEach(l => MainViewModel.SettingsPageVM.Languages.Add(l));
                // Saved settings hold ids as text, so each Id is compared as a string.
                // SingleOrDefault yields null when nothing matches, and the culture step and
                // filters below then dereference Language.
                MainViewModel.ApplicationSettings.Language = (from x in MainViewModel.SettingsPageVM.Languages where x.Id.ToString() == _dataService.GetSettings("Language").Value select x).SingleOrDefault();
                SetCurrentCulture();
                context.Categories.Where(c => c.Language == MainViewModel.ApplicationSettings.Language.Id).ToList().ForEach(c => MainViewModel.SettingsPageVM.Categories.Add(c));
                context.MemoryColors.Where(c => c.Language == MainViewModel.ApplicationSettings.Language.Id).ToList().ForEach(c => MainViewModel.SettingsPageVM.MemoryColors.Add(c));
                context.Levels.Where(c => c.Language == MainViewModel.ApplicationSettings.Language.Id).ToList().ForEach(l => MainViewModel.SettingsPageVM.Levels.Add(l));
                context.MemoryIcons.ToList().ForEach(m => MainViewModel.Icons.Add(new MemoryContentInfo(m)));

                MainViewModel.ApplicationSettings.PlayerName = _dataService.GetSettings("PlayerName").Value;
                // Items are looked up in the lists just filled, so a saved id from another
                // language resolves to null.
                MainViewModel.ApplicationSettings.Category = (from x in MainViewModel.SettingsPageVM.Categories where x.Id.ToString() == _dataService.GetSettings("Category").Value select x).SingleOrDefault();
                MainViewModel.ApplicationSettings.Level = (from x in MainViewModel.SettingsPageVM.Levels where x.Id.ToString() == _dataService.GetSettings("Level").Value select x).SingleOrDefault();
                MainViewModel.ApplicationSettings.MemoryColor = (from x in MainViewModel.SettingsPageVM.MemoryColors where x.Id.ToString() == _dataService.GetSettings("BackgroundCard").Value select x).SingleOrDefault();
            }

            // Codes 65 to 90 give the capital letters A to Z.
            for (int i = 0; i < 26; i++)
            {
                MainViewModel.LettersNumbers.Add(new MemoryContentInfo(Convert.ToChar(i + 65).ToString()));
            }

            // Adds the numbers 0 to 25 as text, so the two loops together add 52 entries.
            for (int i = 0; i < 26; i++)
            {
                MainViewModel.LettersNumbers.Add(new MemoryContentInfo(i.ToString()));
            }

            AllColorsHelper.Instance.PredefinedColors.ForEach(c => MainViewModel.Colors.Add(new MemoryContentInfo(c)));

            ShowTrialVersion = TrialHelper.Instance.IsTrial();
        }

        private bool _showTrialVersion;
        public bool ShowTrialVersion
        {
            get
            {
                return _showTrialVersion;
            }

            set
            {
                // No notification is raised when the value is unchanged.
                if (_showTrialVersion == value)
                {
                    return;
                }

                _showTrialVersion = value;
                RaisePropertyChanged("ShowTrialVersion");
            }
        }

        private void SetCurrentCulture()
        {
            var newCulture = new CultureInfo(MainViewModel.ApplicationSettings.Language.Culture);
            // Only the UI culture is replaced. CurrentCulture, used for number and date
            // formatting, is left as it was.
            Thread.CurrentThread.CurrentUICulture = newCulture;
        }
    }
}
