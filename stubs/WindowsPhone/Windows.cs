// Stand-in for the Silverlight element tree of Windows Phone (System.Windows): plain objects, no layout and no drawing.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    public class DependencyProperty
    {
        public DependencyProperty(string name, Type propertyType) { Name = name; PropertyType = propertyType; }
        public string Name { get; }
        public Type PropertyType { get; }
    }

    public class DependencyObject
    {
        readonly Dictionary<object, object> values = new Dictionary<object, object>();
        internal event Action<string> Changed;

        public void SetValue(DependencyProperty property, object value) { values[property] = value; Changed?.Invoke(property.Name); }

        protected T Get<T>(T fallback = default, [CallerMemberName] string name = null)
        {
            return values.TryGetValue(name, out var v) ? (T)v : fallback;
        }

        /// <summary>Stores the value; the same value again changes nothing.</summary>
        protected void Set(object value, [CallerMemberName] string name = null)
        {
            if (values.TryGetValue(name, out var old) && Equals(old, value)) return;
            values[name] = value;
            Changed?.Invoke(name);
        }
    }

    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum TextWrapping { NoWrap, Wrap }
    public enum GridUnitType { Auto, Pixel, Star }

    public struct Thickness
    {
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left, Top, Right, Bottom;
    }

    public struct GridLength
    {
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) { TimeSpan = timeSpan; }
        public TimeSpan TimeSpan { get; }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get => Get<Visibility>(); set => Set(value); }
        public double Opacity { get => Get(1.0); set => Set(value); }

        public event EventHandler<ManipulationCompletedEventArgs> ManipulationCompleted;

        protected virtual void OnManipulationStarted(ManipulationStartedEventArgs e) { }
        protected virtual void OnManipulationDelta(ManipulationDeltaEventArgs e) { }
        protected virtual void OnManipulationCompleted(ManipulationCompletedEventArgs e) { ManipulationCompleted?.Invoke(this, e); }

        internal void Touch()
        {
            OnManipulationStarted(new ManipulationStartedEventArgs());
            OnManipulationCompleted(new ManipulationCompletedEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        object dataContext;
        bool hasDataContext;
        FrameworkElement parent;
        ResourceDictionary resources;
        internal Dictionary<string, object> NameScope;
        internal readonly List<BindingExpression> Bindings = new List<BindingExpression>();

        public string Name { get; set; }
        /// <summary>
        /// Always 0 here, because the stub does no layout. On Windows Phone, ActualWidth and
        /// ActualHeight give the rendered size after layout.
        /// </summary>
        public double ActualWidth { get { return 0; } }
        public double ActualHeight { get { return 0; } }
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public ResourceDictionary Resources { get => resources ??= new ResourceDictionary(); set => resources = value; }

        public Style Style
        {
            get => Get<Style>();
            set { Set(value); value?.Apply(this); }
        }

        public FrameworkElement Parent
        {
            get => parent;
            internal set { parent = value; Refresh(); }
        }

        public object DataContext
        {
            get => hasDataContext ? dataContext : parent?.DataContext;
            set
            {
                if (hasDataContext && ReferenceEquals(dataContext, value)) return;
                dataContext = value;
                hasDataContext = true;
                Refresh();
            }
        }

        public event RoutedEventHandler Loaded;
        internal void RaiseLoaded() { Loaded?.Invoke(this, new RoutedEventArgs()); }

        public object FindName(string name)
        {
            for (var e = this; e != null; e = e.parent)
                if (e.NameScope != null) return e.NameScope.TryGetValue(name, out var found) ? found : null;
            return null;
        }

        /// <summary>The elements shown inside this one, in order.</summary>
        internal virtual IEnumerable<FrameworkElement> Shown { get { yield break; } }

        /// <summary>Reads every binding of this element and of the elements inside it again.</summary>
        internal void Refresh()
        {
            foreach (var binding in Bindings.ToList()) binding.Update();
            foreach (var child in Shown.ToList()) child.Refresh();
        }

        internal object FindResource(object key)
        {
            for (var e = this; e != null; e = e.parent)
                if (e.resources != null && e.resources.TryGetValue(key, out var found)) return found;
            return Xaml.AppResource(key);
        }
    }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class Setter
    {
        public string Property { get; set; }
        public object Value { get; set; }
    }

    [ContentProperty("Setters")]
    public class Style
    {
        public Type TargetType { get; set; }
        public List<Setter> Setters { get; } = new List<Setter>();

        internal void Apply(object target)
        {
            foreach (var setter in Setters)
            {
                var property = Xaml.FindProperty(target.GetType(), setter.Property);
                // Each setter is written straight onto the target at once, replacing any value set
                // earlier, and TargetType is not checked. In Silverlight a style's values rank
                // below local values, and a TargetType that does not match the element is an
                // error.
                property.SetValue(target, setter.Value is string s ? Xaml.ConvertText(s, property.PropertyType, null) : setter.Value);
            }
        }
    }

    public class FrameworkTemplate
    {
        internal XElement Xml;

        /// <summary>Builds the template's elements; static resources are looked up from the host outwards.</summary>
        internal FrameworkElement Build(FrameworkElement host)
        {
            return (FrameworkElement)Xaml.Load(Xml.Elements().First(), null, host);
        }
    }

    public class DataTemplate : FrameworkTemplate { }
    public class ControlTemplate : FrameworkTemplate { }

    public enum MessageBoxResult { None, OK, Cancel }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            // Nothing is shown and the call does not wait. The text is only recorded and OK is
            // returned at once, whereas Windows Phone blocks until the user dismisses the box.
            PhoneState.Current.Record("MessageBox: " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }

    public class Application
    {
        [ThreadStatic] static Application current;

        public Application() { current = this; }

        public static Application Current => current;
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public UIElement RootVisual { get; set; }
        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Xaml.Load(Xaml.Document(component.GetType().Assembly, resourceLocator.OriginalString), component, null);
        }
    }
}

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace System.Windows.Input
{
    public class ManipulationStartedEventArgs : RoutedEventArgs { }
    public class ManipulationDeltaEventArgs : RoutedEventArgs { }
    public class ManipulationCompletedEventArgs : RoutedEventArgs { }
}

namespace System.Windows.Data
{
    public enum BindingMode { OneWay, TwoWay }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
    }

    public class Binding
    {
        public string Path { get; set; }
        public BindingMode Mode { get; set; }
        public object Source { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
    }
}
