using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Memory4Fun.Model;

namespace Memory4Fun.ViewModel
{
    /// <summary>
    /// The application resource "Locator" that the pages bind their DataContext to. Each App gets
    /// its own container and messenger, as a new process would.
    /// </summary>
    public class ViewModelLocator
    {
        private readonly SimpleIoc _container = new SimpleIoc();

        public ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => _container);
            Messenger.Reset();

            _container.Register<IDataService, DataService>();
            _container.Register<MainPageVM>();
            _container.Register<GamePageVM>();
            _container.Register<ClassificaPageVM>();
            _container.Register<SettingsPageVM>();
        }

        public MainPageVM MainPageVM
        {
            get { return _container.GetInstance<MainPageVM>(); }
        }

        public GamePageVM GamePageVM
        {
            get { return _container.GetInstance<GamePageVM>(); }
        }

        public ClassificaPageVM ClassificaPageVM
        {
            get { return _container.GetInstance<ClassificaPageVM>(); }
        }

        public SettingsPageVM SettingsPageVM
        {
            get { return _container.GetInstance<SettingsPageVM>(); }
        }
    }
}
