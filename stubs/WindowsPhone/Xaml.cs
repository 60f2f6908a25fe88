// Stand-in for the phone's XAML parser and data binding: builds objects from the embedded .xaml files.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>Keys of the phone theme that the app's XAML names.</summary>
        static readonly Dictionary<object, object> Theme = new Dictionary<object, object>
        {
            { "PhoneTextNormalStyle", new Style() },
        };

        /// <summary>An embedded .xaml by its path, "/Pages/X.xaml" or "/Assembly;component/pages/X.xaml", in any case.</summary>
        internal static XElement Document(Assembly assembly, string path)
        {
            var component = path.IndexOf("component/", StringComparison.OrdinalIgnoreCase);
            path = component >= 0 ? path.Substring(component + 10) : path.TrimStart('/');
            var name = assembly.GetManifestResourceNames().First(n => string.Equals(n, path, StringComparison.OrdinalIgnoreCase));
            using (var stream = assembly.GetManifestResourceStream(name))
                return XDocument.Load(stream).Root;
        }

        internal static Type ClassOf(Assembly assembly, string path)
        {
            return assembly.GetType((string)Document(assembly, path).Attribute(X + "Class"));
        }

        internal static object AppResource(object key)
        {
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var found)) return found;
            // The theme here holds one key, PhoneTextNormalStyle, mapped to an empty Style. The
            // phone's own theme has many more keys, and its PhoneTextNormalStyle sets font and
            // color.
            if (Theme.TryGetValue(key, out found)) return found;
            throw new InvalidOperationException("No resource " + key);
        }

        internal static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (property != null) return property;
            }
            return null;
        }

        static readonly Dictionary<XName, Type> types = new Dictionary<XName, Type>();

        /// <summary>The default xmlns names the stand-in's System.Windows types; clr-namespace: any loaded assembly's.</summary>
        internal static Type ResolveType(XName name)
        {
            if (types.TryGetValue(name, out var type)) return type;
            var ns = name.NamespaceName;
            if (ns.StartsWith("clr-namespace:"))
            {
                var fullName = ns.Substring(14).Split(';')[0] + "." + name.LocalName;
                var loaded = AppDomain.CurrentDomain.GetAssemblies();
                type = loaded.Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null)
                    ?? loaded.SelectMany(a => a.GetReferencedAssemblies()).Select(Assembly.Load).Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
            }
            else
                type = typeof(Xaml).Assembly.GetExportedTypes().FirstOrDefault(t => t.Name == name.LocalName && t.Namespace.StartsWith("System.Windows"));
            return types[name] = type ?? throw new InvalidOperationException("Unknown XAML type " + name);
        }

        internal static object ConvertText(string text, Type type, XElement context)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(Type))
                return ResolveType((text.Contains(':') ? context.GetNamespaceOfPrefix(text.Split(':')[0]) : context.GetDefaultNamespace()) + text.Split(':').Last());
            // A part that is not a number becomes 0 here instead of failing to parse.
            var numbers = text.Split(',').Select(n => double.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0).ToArray();
            if (type == typeof(Thickness))
                return numbers.Length == 4 ? new Thickness(numbers[0], numbers[1], numbers[2], numbers[3]) : new Thickness(numbers[0]);
            if (type == typeof(GridLength))
                return text == "Auto" ? new GridLength(1, GridUnitType.Auto)
                     : text.EndsWith("*") ? new GridLength(text == "*" ? 1 : double.Parse(text.TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star)
                     : new GridLength(numbers[0], GridUnitType.Pixel);
            if (type == typeof(Duration)) return new Duration(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Fits a bound value to the target's type.</summary>
        internal static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            if (value is string s) return ConvertText(s, type, null);
            if (type == typeof(string)) return value.ToString();
            return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds an element into instance (or a new object), with the names it declares. Resources are looked up
        /// in the elements being built, then from host outwards, then in the application and the theme.
        /// </summary>
        internal static object Load(XElement xml, object instance, FrameworkElement host)
        {
            var loader = new Loader { Root = instance, Host = host };
            var built = loader.Build(xml, instance);
            if (built is FrameworkElement element) element.NameScope = loader.Names;
            foreach (var binding in loader.Bindings) binding.Start();
            return built;
        }

        class Loader
        {
            public object Root;
            public FrameworkElement Host;
            public readonly Dictionary<string, object> Names = new Dictionary<string, object>();
            public readonly List<BindingExpression> Bindings = new List<BindingExpression>();
            readonly List<object> building = new List<object>();

            public object Build(XElement xml, object instance)
            {
                if (xml.Name.LocalName.EndsWith("Template"))
                {
                    var template = (FrameworkTemplate)Activator.CreateInstance(ResolveType(xml.Name));
                    template.Xml = xml;
                    return template;
                }
                var type = instance?.GetType() ?? ResolveType(xml.Name);
                var obj = instance ?? Activator.CreateInstance(type);
                Root ??= obj;
                building.Add(obj);
                foreach (var attribute in xml.Attributes().Where(a => !a.IsNamespaceDeclaration))
                    SetAttribute(obj, xml, attribute);
                foreach (var child in xml.Elements())
                {
                    if (obj is IDictionary resources)
                    {
                        Add(resources, child);
                        continue;
                    }
                    var dot = child.Name.LocalName.IndexOf('.');
                    if (dot > 0)
                    {
                        var property = FindProperty(type, child.Name.LocalName.Substring(dot + 1));
                        var target = property.GetValue(obj);
                        if (target is IDictionary || target is IList && !property.CanWrite)
                            foreach (var item in child.Elements()) Add(target, item);
                        else
                            property.SetValue(obj, Build(child.Elements().Single(), null));
                    }
                    else
                    {
                        var content = type.GetCustomAttributes<ContentPropertyAttribute>(true).First().Name;
                        var property = FindProperty(type, content);
                        if (property.GetValue(obj) is IList list && !property.CanWrite) Add(list, child);
                        else property.SetValue(obj, Build(child, null));
                    }
                }
                building.Remove(obj);
                return obj;
            }

            void Add(object collection, XElement item)
            {
                var built = Build(item, null);
                if (collection is IDictionary dictionary)
                {
                    var key = (string)item.Attribute(X + "Key") ?? (string)item.Attribute(X + "Name") ?? (object)(built as Style)?.TargetType;
                    dictionary[key] = built;
                }
                else ((IList)collection).Add(built);
            }

            void SetAttribute(object obj, XElement xml, XAttribute attribute)
            {
                var name = attribute.Name.LocalName;
                if (attribute.Name.Namespace == X)
                {
                    if (name == "Name")
                    {
                        Names[attribute.Value] = obj;
                        if (obj is FrameworkElement element) element.Name = attribute.Value;
                    }
                    return;
                }
                var dot = name.IndexOf('.');
                if (dot > 0)
                {
                    var owner = ResolveType((attribute.Name.Namespace == XNamespace.None ? xml.GetDefaultNamespace() : attribute.Name.Namespace) + name.Substring(0, dot));
                    var attached = (DependencyProperty)owner.GetField(name.Substring(dot + 1) + "Property").GetValue(null);
                    ((DependencyObject)obj).SetValue(attached, ConvertText(attribute.Value, attached.PropertyType, xml));
                    return;
                }
                var ev = obj.GetType().GetEvent(name);
                if (ev != null)
                {
                    var handler = Root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, Root, handler));
                    return;
                }
                var property = FindProperty(obj.GetType(), name) ?? throw new InvalidOperationException(obj.GetType().Name + " has no " + name);
                var value = attribute.Value.StartsWith("{") ? Extension(attribute.Value, xml) : ConvertText(attribute.Value, property.PropertyType, xml);
                if (value is Binding binding) Bindings.Add(new BindingExpression((FrameworkElement)obj, property, binding));
                else property.SetValue(obj, Coerce(value, property.PropertyType));
            }

            /// <summary>Reads {Binding ...} and {StaticResource Key}.</summary>
            object Extension(string text, XElement xml)
            {
                var parts = Split(text.Substring(1, text.Length - 2).Trim());
                var kind = parts[0].Split(' ')[0];
                var args = new List<string> { parts[0].Substring(kind.Length).Trim() };
                args.AddRange(parts.Skip(1));
                // Every extension other than StaticResource is read as a Binding here. So {x:Null}
                // gives an empty Binding and {TemplateBinding X} a Binding with path X, unlike
                // XAML.
                if (kind == "StaticResource") return Resource(args[0]);
                var binding = new Binding();
                foreach (var arg in args.Where(a => a.Length > 0))
                {
                    var eq = arg.IndexOf('=');
                    var value = eq < 0 ? arg : arg.Substring(eq + 1).Trim();
                    // Only these five binding parts are read here. ElementName, RelativeSource,
                    // StringFormat, FallbackValue and the other Binding properties that XAML
                    // accepts throw.
                    switch (eq < 0 ? "Path" : arg.Substring(0, eq).Trim())
                    {
                        case "Path": binding.Path = value; break;
                        case "Mode": binding.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), value); break;
                        case "Source": binding.Source = Extension(value, xml); break;
                        case "Converter": binding.Converter = (IValueConverter)Extension(value, xml); break;
                        case "ConverterParameter": binding.ConverterParameter = value; break;
                        default: throw new InvalidOperationException("Unknown binding part " + arg);
                    }
                }
                return binding;
            }

            static List<string> Split(string text)
            {
                var parts = new List<string>();
                int depth = 0, start = 0;
                for (var i = 0; i < text.Length; i++)
                {
                    if (text[i] == '{') depth++;
                    else if (text[i] == '}') depth--;
                    else if (text[i] == ',' && depth == 0) { parts.Add(text.Substring(start, i - start).Trim()); start = i + 1; }
                }
                parts.Add(text.Substring(start).Trim());
                return parts;
            }

            object Resource(string key)
            {
                for (var i = building.Count - 1; i >= 0; i--)
                {
                    var resources = building[i] is FrameworkElement e ? e.Resources : (building[i] as Application)?.Resources;
                    if (resources != null && resources.TryGetValue(key, out var found)) return found;
                }
                return Host != null ? Host.FindResource(key) : AppResource(key);
            }
        }
    }

    /// <summary>Keeps one target property up to date with a path read from the DataContext or the Source.</summary>
    internal class BindingExpression
    {
        readonly FrameworkElement target;
        readonly PropertyInfo property;
        readonly Binding binding;
        readonly List<(INotifyPropertyChanged, PropertyChangedEventHandler)> hooks = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        object lastSource;
        PropertyInfo lastProperty;
        bool updating;

        public BindingExpression(FrameworkElement target, PropertyInfo property, Binding binding)
        {
            this.target = target;
            this.property = property;
            this.binding = binding;
        }

        public void Start()
        {
            target.Bindings.Add(this);
            target.Changed += WriteBack;
            Update();
        }

        public void Update()
        {
            foreach (var (source, handler) in hooks) source.PropertyChanged -= handler;
            hooks.Clear();
            var value = binding.Source ?? (property.Name == "DataContext" ? target.Parent?.DataContext : target.DataContext);
            lastSource = null;
            lastProperty = null;
            // The path is split only on dots, with no indexers or attached properties as XAML
            // paths allow. A part that names no property leaves lastProperty null, so the next
            // read throws. A XAML binding with a bad path instead raises no error.
            foreach (var part in string.IsNullOrEmpty(binding.Path) ? new string[0] : binding.Path.Split('.'))
            {
                if (value == null) break;
                if (value is INotifyPropertyChanged observed)
                {
                    PropertyChangedEventHandler handler = (s, e) => { if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == part) Update(); };
                    observed.PropertyChanged += handler;
                    hooks.Add((observed, handler));
                }
                lastSource = value;
                lastProperty = Xaml.FindProperty(value.GetType(), part);
                value = lastProperty.GetValue(value);
            }
            if (binding.Converter != null) value = binding.Converter.Convert(value, property.PropertyType, binding.ConverterParameter, CultureInfo.CurrentCulture);
            updating = true;
            try { property.SetValue(target, Xaml.Coerce(value, property.PropertyType)); }
            finally { updating = false; }
        }

        void WriteBack(string name)
        {
            if (updating || name != property.Name || binding.Mode != BindingMode.TwoWay || lastProperty == null) return;
            var value = property.GetValue(target);
            if (binding.Converter != null) value = binding.Converter.ConvertBack(value, lastProperty.PropertyType, binding.ConverterParameter, CultureInfo.CurrentCulture);
            lastProperty.SetValue(lastSource, Xaml.Coerce(value, lastProperty.PropertyType));
        }
    }
}
