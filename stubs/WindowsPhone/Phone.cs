// Stand-in for the Windows Phone device services: frame and pages, navigation, timers on a virtual clock,
// isolated storage, the application's lifetime events and the store.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace System.Windows
{
    /// <summary>One phone's state, seen by the thread it runs on: clock, timers, isolated store and recorded messages.</summary>
    internal class PhoneState
    {
        [ThreadStatic] static PhoneState current;

        internal static PhoneState Current { get => current ??= new PhoneState(); set => current = value; }

        internal string StoreDirectory = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
        internal readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();
        internal readonly List<string> Messages = new List<string>();
        internal TimeSpan Now;

        internal void Record(string message) { Messages.Add(message); }

        /// <summary>Moves the clock on, firing the due ticks in time order.</summary>
        internal void Advance(TimeSpan time)
        {
            var end = Now + time;
            for (var timer = Next(end); timer != null; timer = Next(end))
            {
                Now = timer.Due;
                timer.Due += timer.Interval;
                timer.RaiseTick();
            }
            Now = end;
        }

        DispatcherTimer Next(TimeSpan end) { return Timers.Where(t => t.Due <= end).OrderBy(t => t.Due).FirstOrDefault(); }
    }
}

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        internal TimeSpan Due;
        public TimeSpan Interval { get; set; }
        public bool IsEnabled => PhoneState.Current.Timers.Contains(this);
        public event EventHandler Tick;

        /// <summary>
        /// Ticks come only when Advance moves the phone's virtual clock on. A real DispatcherTimer
        /// ticks on the UI thread's dispatcher as real time passes.
        /// </summary>
        public void Start()
        {
            Due = PhoneState.Current.Now + Interval;
            if (!IsEnabled) PhoneState.Current.Timers.Add(this);
        }

        public void Stop() { PhoneState.Current.Timers.Remove(this); }
        internal void RaiseTick() { Tick?.Invoke(this, EventArgs.Empty); }
    }
}

namespace System.IO.IsolatedStorage
{
    /// <summary>The app's store: a folder of the phone's own.</summary>
    public class IsolatedStorageFile : IDisposable
    {
        internal readonly string Directory = System.IO.Directory.CreateDirectory(PhoneState.Current.StoreDirectory).FullName;

        public static IsolatedStorageFile GetUserStoreForApplication() { return new IsolatedStorageFile(); }
        public void Dispose() { }
    }

    public class IsolatedStorageFileStream : FileStream
    {
        public IsolatedStorageFileStream(string path, FileMode mode, IsolatedStorageFile isf)
            : base(System.IO.Path.Combine(isf.Directory, path), mode) { }
    }
}

namespace System.Windows.Navigation
{
    public enum NavigationMode { New, Back }

    public class NavigationEventArgs : EventArgs
    {
        internal NavigationEventArgs(NavigationMode mode) { NavigationMode = mode; }
        public NavigationMode NavigationMode { get; }
    }

    public class NavigatingCancelEventArgs : CancelEventArgs { }

    /// <summary>
    /// This stub's NavigationContext is empty and has no QueryString, unlike the Windows Phone
    /// class, which carries the query parameters of the page's URI.
    /// </summary>
    public class NavigationContext { }

    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;
        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame) { this.frame = frame; }

        public bool CanGoBack => frame.CanGoBack;
        public bool Navigate(Uri source) { return frame.Navigate(source); }
        public void GoBack() { frame.GoBack(); }
        public void RemoveBackEntry() { frame.RemoveBackEntry(); }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl
    {
        internal PhoneApplicationFrame Frame;

        public NavigationService NavigationService => Frame?.Service;
        public NavigationContext NavigationContext { get; } = new NavigationContext();

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected internal virtual void OnNavigatingFrom(NavigatingCancelEventArgs e) { }
        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e) { }
        protected internal virtual void OnBackKeyPress(CancelEventArgs e) { }
    }

    /// <summary>Shows one page at a time; a navigation asked for while another runs follows it.</summary>
    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();
        readonly Queue<Action> pending = new Queue<Action>();
        bool navigating;

        public PhoneApplicationFrame() { Service = new NavigationService(this); }

        internal NavigationService Service { get; }
        internal event EventHandler Left;
        public bool CanGoBack => backStack.Count > 0;

        public bool Navigate(Uri source)
        {
            Run(() =>
            {
                var type = Xaml.ClassOf(Application.Current.GetType().Assembly, source.OriginalString);
                Show((PhoneApplicationPage)Activator.CreateInstance(type), NavigationMode.New);
            });
            return true;
        }

        public void GoBack() { Run(() => Show(backStack.Pop(), NavigationMode.Back)); }
        /// <summary>
        /// Returns nothing here, while the Windows Phone frame returns the removed JournalEntry.
        /// </summary>
        public void RemoveBackEntry() { backStack.Pop(); }

        /// <summary>The hardware Back key: the page may cancel it; with no page to go back to the app leaves.</summary>
        internal void BackKey()
        {
            Run(() =>
            {
                var e = new CancelEventArgs();
                (Content as PhoneApplicationPage)?.OnBackKeyPress(e);
                if (e.Cancel) return;
                if (CanGoBack) Show(backStack.Pop(), NavigationMode.Back);
                else Left?.Invoke(this, EventArgs.Empty);
            });
        }

        void Run(Action navigation)
        {
            if (navigating) { pending.Enqueue(navigation); return; }
            navigating = true;
            try { navigation(); }
            finally { navigating = false; }
            if (pending.Count > 0) Run(pending.Dequeue());
        }

        void Show(PhoneApplicationPage page, NavigationMode mode)
        {
            if (Content is PhoneApplicationPage old)
            {
                // The page's Cancel is ignored, so the navigation always goes ahead. On Windows
                // Phone, setting Cancel on a cancellable navigation stops it.
                old.OnNavigatingFrom(new NavigatingCancelEventArgs());
                old.OnNavigatedFrom(new NavigationEventArgs(mode));
                if (mode == NavigationMode.New) backStack.Push(old);
            }
            page.Frame = this;
            Content = page;
            page.OnNavigatedTo(new NavigationEventArgs(mode));
            page.RaiseLoaded();
        }
    }

    public class Pivot : ItemsControl { }
    public class PivotItem : ContentControl { }
}

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        [ThreadStatic] static PhoneApplicationService current;

        public PhoneApplicationService() { current = this; }

        public static PhoneApplicationService Current => current;
        public event EventHandler<LaunchingEventArgs> Launching;
#pragma warning disable CS0067 // the stand-in never activates or deactivates the app
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
#pragma warning restore CS0067
        public event EventHandler<ClosingEventArgs> Closing;

        internal void RaiseLaunching() { Launching?.Invoke(this, new LaunchingEventArgs()); }
        internal void RaiseClosing() { Closing?.Invoke(this, new ClosingEventArgs()); }
    }
}

namespace Microsoft.Phone.Tasks
{
    public class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }

        /// <summary>Records the store page that would open: the given product, or this app's own.</summary>
        public void Show() { PhoneState.Current.Record("Marketplace: " + (ContentIdentifier ?? "this app")); }
    }
}

namespace Microsoft.Phone.Marketplace
{
    /// <summary>The store's licence for this app: never bought, so always a trial.</summary>
    public class LicenseInformation
    {
        public bool IsTrial() { return true; }
    }
}
