// Stand-in for the phone itself: runs the app on one UI thread and plays a user's taps, typing, Back key and waiting.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace WindowsPhone
{
    public class Emulator
    {
        const string Manifest = "Properties/WMAppManifest.xml";
        readonly PhoneState state = new PhoneState();
        BlockingCollection<Action> queue;
        PhoneApplicationFrame frame;

        /// <summary>A new phone, with an empty isolated store of its own.</summary>
        public Emulator() { }

        /// <summary>A phone whose isolated store is kept in the given folder, from one run to the next.</summary>
        public Emulator(string storeDirectory) { state.StoreDirectory = storeDirectory; }

        /// <summary>False before Launch and once the app has left.</summary>
        public bool IsRunning { get; private set; }

        /// <summary>What MessageBox and the store were asked to show, in order.</summary>
        public IList<string> Messages => state.Messages;

        /// <summary>Starts the app as a new process: a new UI thread and App, Launching, then the manifest's first page.</summary>
        public void Launch()
        {
            queue?.CompleteAdding();
            var actions = queue = new BlockingCollection<Action>();
            new Thread(() =>
            {
                PhoneState.Current = state;
                foreach (var action in actions.GetConsumingEnumerable()) action();
            }) { IsBackground = true }.Start();
            Run(() =>
            {
                state.Timers.Clear();
                var assembly = AppAssembly();
                var app = (Application)Activator.CreateInstance(assembly.GetTypes().Single(t => t.IsSubclassOf(typeof(Application))));
                frame = (PhoneApplicationFrame)app.RootVisual;
                frame.Left += (s, e) => { PhoneApplicationService.Current?.RaiseClosing(); IsRunning = false; };
                IsRunning = true;
                PhoneApplicationService.Current?.RaiseLaunching();
                using (var stream = assembly.GetManifestResourceStream(Manifest))
                    frame.Navigate(new Uri("/" + XDocument.Load(stream).Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value, UriKind.Relative));
            });
        }

        static Assembly AppAssembly()
        {
            return Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Select(f => Assembly.Load(AssemblyName.GetAssemblyName(f)))
                .First(a => a.GetManifestResourceInfo(Manifest) != null);
        }

        /// <summary>Runs on the app's UI thread and waits for it.</summary>
        public T Run<T>(Func<T> func)
        {
            T result = default;
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
            return result;
        }

        public void Run(Action action) { Run(() => { action(); return 0; }); }

        /// <summary>A touch with no drag: manipulation events bubble up from the element; a Button clicks, a CheckBox toggles.</summary>
        public void Tap(FrameworkElement element)
        {
            Run(() =>
            {
                var chain = new List<FrameworkElement>();
                for (var e = element; e != null; e = e.Parent) chain.Add(e);
                chain.ForEach(e => e.Touch());
                if (chain.OfType<CheckBox>().FirstOrDefault() is CheckBox box) box.IsChecked = box.IsChecked != true;
                chain.OfType<Button>().FirstOrDefault()?.RaiseClick();
            });
        }

        public void Type(TextBox textBox, string text) { Run(() => textBox.Text = text); }
        public void Pick(ListBox listBox, int index) { Run(() => listBox.SelectedIndex = index); }
        public void Back() { Run(() => frame.BackKey()); }
        public void Wait(double seconds) { Run(() => state.Advance(TimeSpan.FromSeconds(seconds))); }

        /// <summary>What is on the screen, in order: the current page and what it shows.</summary>
        public IList<FrameworkElement> Elements => Run(() => Shown(frame.Content as FrameworkElement).ToList());

        static IEnumerable<FrameworkElement> Shown(FrameworkElement element)
        {
            if (element == null || element.Visibility == Visibility.Collapsed) return Enumerable.Empty<FrameworkElement>();
            return new[] { element }.Concat(element.Shown.SelectMany(Shown));
        }

        /// <summary>One numbered line per element: type, name, text and state.</summary>
        public string Screen()
        {
            if (!IsRunning) return "(the app is closed)";
            return Run(() => string.Join("\n", Shown(frame.Content as FrameworkElement).Select((e, i) =>
                $"{i,3} {e.GetType().Name}{(e.Name != null ? " " + e.Name : "")}{Describe(e)}")));
        }

        static string Describe(FrameworkElement e)
        {
            var text = e is TextBlock t ? t.Text : e is TextBox b ? b.Text : e is Rectangle r ? r.Fill : (e as ContentControl)?.Content as string;
            var line = string.IsNullOrEmpty(text) ? "" : $" \"{text}\"";
            if (e is Panel p && !string.IsNullOrEmpty(p.Background)) line += " background: " + p.Background;
            if (e is CheckBox c) line += c.IsChecked == true ? " [x]" : " [ ]";
            if (e.GetType().GetProperty("IsOpen")?.GetValue(e) is bool open) line += open ? " (open)" : " (closed)";
            if (e is ListBox list && list.SelectedIndex >= 0)
                line += " selected: " + (Shown(list).OfType<TextBlock>().Skip(list.SelectedIndex).FirstOrDefault()?.Text ?? list.SelectedIndex.ToString());
            return line;
        }
    }
}
