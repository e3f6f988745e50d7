// Stand-in for the Silverlight runtime's XAML reader: Application.LoadComponent builds the elements
// of the .xaml that the build embedded (see Silverlight.targets) into the component that asked for it.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class ComponentLoader
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string Component = ";component/";

        /// <summary>
        /// Element types are looked up by local name alone, among the public concrete
        /// System.Windows types of the assembly of UIElement and whatever the XML namespace, so an
        /// element whose type is in another assembly throws NotSupportedException. Silverlight maps
        /// each xmlns to its CLR namespace and assembly.
        /// </summary>
        private static readonly Dictionary<string, Type> types = typeof(UIElement).Assembly.GetTypes()
            .Where(t => t.IsPublic && !t.IsAbstract && t.Namespace.StartsWith("System.Windows") && typeof(DependencyObject).IsAssignableFrom(t))
            .ToDictionary(t => t.Name);

        public static void Load(object component, Uri resourceLocator)
        {
            var path = resourceLocator.OriginalString;
            path = path.Substring(path.IndexOf(Component, StringComparison.Ordinal) + Component.Length);
            using (var stream = component.GetType().Assembly.GetManifestResourceStream(path))
            {
                if (stream == null) throw new ArgumentException("No XAML resource " + resourceLocator, nameof(resourceLocator));
                var names = new Dictionary<string, object>();
                Fill(component, XDocument.Load(stream).Root, component, names);
                if (component is FrameworkElement element) element.nameScope = names;
            }
        }

        private static void Fill(object target, XElement element, object root, Dictionary<string, object> names)
        {
            foreach (var attribute in element.Attributes())
                SetAttribute(target, attribute, root, names);

            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                if (dot >= 0)
                {
                    // A property element: X.RenderTransform is set; X.Resources only names its resources.
                    var property = child.Name.LocalName.Substring(dot + 1);
                    foreach (var value in child.Elements().Select(e => Create(e, root, names)).ToList())
                    {
                        if (property != "Resources") target.GetType().GetProperty(property).SetValue(target, value);
                    }
                    continue;
                }

                var item = Create(child, root, names);
                switch (target)
                {
                    case Panel panel: panel.Children.Add((UIElement)item); break;
                    case UserControl userControl: userControl.Content = (UIElement)item; break;
                    case ContentControl contentControl: contentControl.Content = item; break;
                    default: throw new NotSupportedException(target.GetType().Name + " takes no child element.");
                }
            }
        }

        private static object Create(XElement element, object root, Dictionary<string, object> names)
        {
            if (!types.TryGetValue(element.Name.LocalName, out var type))
                throw new NotSupportedException("Unknown XAML element " + element.Name.LocalName);
            var created = Activator.CreateInstance(type);
            Fill(created, element, root, names);
            return created;
        }

        private static void SetAttribute(object target, XAttribute attribute, object root, Dictionary<string, object> names)
        {
            var name = attribute.Name.LocalName;
            if (attribute.IsNamespaceDeclaration) return;
            if (attribute.Name.NamespaceName == XamlNamespace || (attribute.Name.NamespaceName == "" && name == "Name"))
            {
                if (name != "Name") return;
                names[attribute.Value] = target;
                if (target is FrameworkElement element) element.Name = attribute.Value;
                return;
            }
            if (attribute.Name.NamespaceName != "") return; // mc:Ignorable, d:…

            var dot = name.IndexOf('.');
            if (dot >= 0)
            {
                // Attached property, such as Canvas.Left.
                var property = (DependencyProperty)types[name.Substring(0, dot)].GetField(name.Substring(dot + 1) + "Property").GetValue(null);
                ((DependencyObject)target).SetValue(property, double.Parse(attribute.Value, CultureInfo.InvariantCulture));
                return;
            }

            var ev = target.GetType().GetEvent(name);
            if (ev != null)
            {
                var method = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                ev.AddEventHandler(target, method.CreateDelegate(ev.EventHandlerType, root));
                return;
            }

            var info = target.GetType().GetProperty(name) ?? throw new NotSupportedException(target.GetType().Name + " has no " + name);
            info.SetValue(target, Convert(attribute.Value, info.PropertyType));
        }

        private static object Convert(string value, Type type)
        {
            // Markup extensions are not evaluated: a value such as {StaticResource key} stays as
            // text on a string or object property and is parsed as plain text for the other types,
            // whereas Silverlight would resolve it.
            if (type == typeof(string) || type == typeof(object)) return value;
            if (type == typeof(double)) return double.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(Brush)) return new SolidColorBrush(ParseColor(value));
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(value, UriKind.RelativeOrAbsolute));
            throw new NotSupportedException("No XAML conversion to " + type.Name);
        }

        private static Color ParseColor(string value)
        {
            if (value.StartsWith("#"))
            {
                var argb = uint.Parse(value.Substring(1), NumberStyles.HexNumber);
                if (value.Length == 7) argb |= 0xFF000000;
                return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
            }
            var named = Drawing.Color.FromName(value);
            if (!named.IsKnownColor) throw new FormatException("Unknown colour " + value);
            return Color.FromArgb(named.A, named.R, named.G, named.B);
        }
    }
}
