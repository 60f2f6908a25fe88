/*
 * Holds application-wide state shared by the pages: the current settings, the frame and page in
 * view, and the pools of icons, letters and colors that games draw from. Pages reach it through
 * the lazily created Instance, and MyViewModelBase exposes the same object to each view model. At
 * launch it creates the local database if it does not exist.
 */
using System;
using System.Windows;
using System.IO.IsolatedStorage;
using System.Windows.Threading;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Controls;
using Memory4Fun.ViewModel;
using Memory4Fun.Controls;
using CommonServiceLocator;
using Telerik.Windows.Controls;

namespace Memory4Fun.ViewModel
{
    public class MainViewModel : MyViewModelBase
    {
        /// <summary>
        /// ThreadStatic gives each thread its own copy of this field, so Instance creates a
        /// separate object on each thread that reads it.
        /// </summary>
        [ThreadStatic]
        private static MainViewModel _instance;

        

        private Memory4Fun.Controls.PageBase _currentPage;
        private RadPhoneApplicationFrame _mainFrame;
        private Model.ApplicationSettings _applicationSettings = new Model.ApplicationSettings();

        public static MainViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MainViewModel();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Resolved through the service locator on every read rather than stored here.
        /// </summary>
        public SettingsPageVM SettingsPageVM
        {
            get { return ServiceLocator.Current.GetInstance<SettingsPageVM>(); }
        }

        public PageBase CurrentPage
        {
            get { return _currentPage; }
            set { _currentPage = value; }
        }

        public RadPhoneApplicationFrame MainFrame
        {
            get { return _mainFrame; }
            set { _mainFrame = value; }
        }

        public Model.ApplicationSettings ApplicationSettings
        {
            get { return _applicationSettings; }
            set
            {
                // Assigning the same reference raises no change notification.
                if (_applicationSettings == value) return;
                _applicationSettings = value;
                RaisePropertyChanged("ApplicationSettings");
            }
        }

        public bool IsDataLoaded
        {
            get;
            set;
        }


        /// <summary>
        /// Public pools shared across games; GamePage sets and clears IsUsed on their entries.
        /// </summary>
        public List<Model.MemoryContentInfo> Icons = new List<Model.MemoryContentInfo>();
        public List<Model.MemoryContentInfo> LettersNumbers = new List<Model.MemoryContentInfo>();
        public List<Model.MemoryContentInfo> Colors = new List<Model.MemoryContentInfo>();

        public MainViewModel()
        {
            // Lets the Telerik interaction effect apply to TileItem controls.
            Telerik.Windows.Controls.InteractionEffectManager.AllowedTypes.Add(typeof(TileItem));

        }

        public void OnApplicationLaunching()
        {
            // The database is created only if missing, and the context is disposed right after the
            // check.
            using (Memory4Fun.Database.Memory4FunContext context = new Memory4Fun.Database.Memory4FunContext(Memory4Fun.Database.Memory4FunContext.ConnectionString))
            {
                context.CreateIfNotExists();
            }
        }

        public void OnApplicationActivated()
        {
        }

        public void OnApplicationDeactivated()
        {
        }

        public void OnApplicationClosing(Microsoft.Phone.Shell.ClosingEventArgs e)
        {
        }

      

        

        

    }


    
}
