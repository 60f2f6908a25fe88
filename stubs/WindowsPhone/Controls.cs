// Stand-in for the Silverlight controls, shapes and animations of Windows Phone: state only, no layout or drawing.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using System.Windows.Markup;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    /// <summary>A list of child elements that become children of their owner.</summary>
    public class UIElementCollection : Collection<UIElement>
    {
        readonly FrameworkElement owner;
        internal UIElementCollection(FrameworkElement owner) { this.owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            if (item is FrameworkElement element) element.Parent = owner;
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; }
        public string Background { get => Get<string>(); set => Set(value); }
        internal override IEnumerable<FrameworkElement> Shown => Children.OfType<FrameworkElement>();
    }

    public class StackPanel : Panel { public Orientation Orientation { get; set; } }

    public class RowDefinition : DependencyObject
    {
        public GridLength Height { get; set; }
        public double MaxHeight { get; set; }
        public double MinHeight { get; set; }
        /// <summary>
        /// Always 0 in this stub; in Silverlight ActualHeight is the height the row received from
        /// layout.
        /// </summary>
        public double ActualHeight { get { return 0; } }
    }

    public class ColumnDefinition : DependencyObject
    {
        public GridLength Width { get; set; }
        public double MaxWidth { get; set; }
        public double MinWidth { get; set; }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = new DependencyProperty("Row", typeof(int));
        public static readonly DependencyProperty ColumnProperty = new DependencyProperty("Column", typeof(int));
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get => Get<string>(); set => Set(value); }
        public TextWrapping TextWrapping { get; set; }
    }

    public class Control : FrameworkElement
    {
        FrameworkElement templateRoot;

        public ControlTemplate Template { get; set; }
        protected object DefaultStyleKey { get; set; }

        /// <summary>The control's template, from its own Template or the app's Themes/Generic.xaml, built once.</summary>
        internal FrameworkElement TemplateRoot
        {
            get
            {
                if (templateRoot == null && Template == null && DefaultStyleKey is Type key)
                    (Xaml.Load(Xaml.Document(key.Assembly, "Themes/Generic.xaml"), null, null) as ResourceDictionary)
                        ?.Where(r => r.Value is Style s && s.TargetType == key).Select(r => (Style)r.Value).FirstOrDefault()?.Apply(this);
                if (templateRoot == null && Template != null)
                {
                    templateRoot = Template.Build(this);
                    templateRoot.Parent = this;
                }
                return templateRoot;
            }
        }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        FrameworkElement presented;

        public object Content
        {
            get => Get<object>();
            set
            {
                var old = Content;
                if (Equals(old, value)) return;
                Set(value);
                presented = null;
                if (value is FrameworkElement element) element.Parent = this;
                OnContentChanged(old, value);
                Refresh();
            }
        }

        public DataTemplate ContentTemplate
        {
            get => Get<DataTemplate>();
            set { Set(value); presented = null; }
        }

        protected virtual void OnContentChanged(object oldContent, object newContent) { }

        internal override IEnumerable<FrameworkElement> Shown
        {
            get
            {
                if (TemplateRoot != null) yield return TemplateRoot;
                else if (Content is FrameworkElement element) yield return element;
                else if (ContentTemplate != null)
                {
                    if (presented == null)
                    {
                        presented = ContentTemplate.Build(this);
                        presented.DataContext = Content;
                        presented.Parent = this;
                    }
                    yield return presented;
                }
            }
        }
    }

    public class UserControl : ContentControl { }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;
        public ICommand Command { get => Get<ICommand>(); set => Set(value); }

        internal void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
            // The stub always passes null to CanExecute and Execute, whereas a Silverlight button
            // passes its CommandParameter.
            if (Command != null && Command.CanExecute(null)) Command.Execute(null);
        }
    }

    public class CheckBox : ContentControl
    {
        public bool? IsChecked { get => Get<bool?>(false); set => Set(value); }
    }

    public class TextBox : Control
    {
        public string Text { get => Get<string>(); set => Set(value); }
    }

    [ContentProperty("Items")]
    public class ItemsControl : Control
    {
        List<FrameworkElement> containers;

        public ItemsControl()
        {
            var items = new ObservableCollection<object>();
            items.CollectionChanged += (s, e) => Regenerate();
            Items = items;
        }

        public IList Items { get; }
        public DataTemplate ItemTemplate { get; set; }

        public IEnumerable ItemsSource
        {
            get => Get<IEnumerable>();
            set
            {
                if (ReferenceEquals(ItemsSource, value)) return;
                if (ItemsSource is INotifyCollectionChanged old) old.CollectionChanged -= OnItemsChanged;
                Set(value);
                if (value is INotifyCollectionChanged observed) observed.CollectionChanged += OnItemsChanged;
                Regenerate();
            }
        }

        internal IList<object> ShownItems => (ItemsSource ?? Items).Cast<object>().ToList();

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) { Regenerate(); }

        void Regenerate()
        {
            containers = null;
            Refresh();
        }

        internal override IEnumerable<FrameworkElement> Shown
        {
            get
            {
                if (containers == null)
                {
                    containers = new List<FrameworkElement>();
                    foreach (var item in ShownItems)
                    {
                        var element = item as FrameworkElement ?? ItemTemplate?.Build(this) ?? new TextBlock { Text = item?.ToString() };
                        if (!(item is FrameworkElement)) element.DataContext = item;
                        containers.Add(element);
                        element.Parent = this;
                    }
                }
                return containers;
            }
        }
    }

    public class ListBox : ItemsControl
    {
        public object SelectedItem { get => Get<object>(); set => Set(value); }

        public int SelectedIndex
        {
            get => ShownItems.IndexOf(SelectedItem);
            // Setting -1 throws here because ShownItems[-1] is out of range; in Silverlight -1
            // clears the selection.
            set => SelectedItem = ShownItems[value];
        }
    }
}

namespace System.Windows.Shapes
{
    public class Path : FrameworkElement
    {
        /// <summary>
        /// A plain string in this stub; in Silverlight Path.Data is a Geometry, parsed from path
        /// markup when set in XAML.
        /// </summary>
        public string Data { get; set; }
        public string Fill { get; set; }
    }

    public class Rectangle : FrameworkElement
    {
        public string Fill { get => Get<string>(); set => Set(value); }
    }
}

namespace System.Windows.Media.Animation
{
    public class Timeline : DependencyObject
    {
        public Duration Duration { get; set; }
        public bool AutoReverse { get; set; }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
    }

    /// <summary>Keeps whether it runs; nothing is animated.</summary>
    [ContentProperty("Children")]
    public class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty = new DependencyProperty("TargetName", typeof(string));
        public static readonly DependencyProperty TargetPropertyProperty = new DependencyProperty("TargetProperty", typeof(string));
        public List<Timeline> Children { get; } = new List<Timeline>();
        internal bool IsRunning;

        public void Begin() { IsRunning = true; }
        public void Stop() { IsRunning = false; }
    }
}
