// Stand-in for the Silverlight 2 runtime, namespace System.Windows.Markup: XamlReader and the XAML
// loader behind it and Application.LoadComponent. Elements become objects of the same name,
// attributes become property values, children go to the element's content.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    public static class XamlReader
    {
        public static object Load(string xaml)
        {
            return XamlLoader.Load(xaml, null);
        }
    }

    internal static class XamlLoader
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        /// <summary>
        /// Elements are matched by local name alone across all exported System.Windows types, and
        /// the first type is kept where names repeat. Silverlight resolves them through the
        /// element's XML namespace.
        /// </summary>
        private static readonly Dictionary<string, Type> PresentationTypes = typeof(XamlLoader).Assembly.GetExportedTypes()
            .Where(t => t.Namespace != null && t.Namespace.StartsWith("System.Windows") && !t.IsGenericType)
            .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

        /// <summary>Reads the XAML; with a component, the root element's values go to that object.</summary>
        internal static object Load(string xaml, object component)
        {
            Dictionary<string, object> names = new Dictionary<string, object>();
            object root = Build(XElement.Parse(xaml), component, names);
            FrameworkElement fe = root as FrameworkElement;
            if (fe != null) fe.NameScope = names;
            return root;
        }

        internal static object Build(XElement element, object instance, Dictionary<string, object> names)
        {
            object obj = instance ?? Activator.CreateInstance(ResolveType(element.Name));
            foreach (XAttribute a in element.Attributes())
            {
                if (a.IsNamespaceDeclaration) continue;
                if (a.Name.NamespaceName == XamlNamespace)
                {
                    // Every x: attribute other than x:Name, such as x:Key, is skipped.
                    if (a.Name.LocalName != "Name") continue;
                    // A repeated name silently replaces the earlier object, where Silverlight's
                    // parser reports a duplicate-name error.
                    names[a.Value] = obj;
                    if (obj is FrameworkElement) ((FrameworkElement)obj).Name = a.Value;
                }
                else if (a.Name.LocalName.Contains("."))
                {
                    string[] parts = a.Name.LocalName.Split('.');
                    FieldInfo field = ResolveType(XName.Get(parts[0])).GetField(parts[1] + "Property");
                    DependencyProperty dp = (DependencyProperty)field.GetValue(null);
                    ((DependencyObject)obj).SetValue(dp, Convert(a.Value, dp.PropertyType));
                }
                else
                {
                    PropertyInfo p = Property(obj, a.Name.LocalName);
                    p.SetValue(obj, Convert(a.Value, p.PropertyType));
                }
            }
            if (obj is ControlTemplate)
            {
                ((ControlTemplate)obj).Root = element.Elements().Single();
                return obj;
            }
            foreach (XNode node in element.Nodes())
            {
                XElement child = node as XElement;
                if (child == null)
                {
                    XText text = node as XText;
                    if (text != null && text.Value.Trim() != "") AddContent(obj, text.Value.Trim());
                    continue;
                }
                if (child.Name.LocalName.Contains("."))
                {
                    PropertyInfo p = Property(obj, child.Name.LocalName.Split('.')[1]);
                    foreach (XElement value in child.Elements())
                    {
                        object built = Build(value, null, names);
                        IList list = p.GetValue(obj) as IList;
                        if (list != null && !p.CanWrite) list.Add(built);
                        else p.SetValue(obj, built);
                    }
                }
                else
                {
                    AddContent(obj, Build(child, null, names));
                }
            }
            return obj;
        }

        private static void AddContent(object parent, object child)
        {
            if (parent is Panel) ((Panel)parent).Children.Add((UIElement)child);
            else if (parent is Border) ((Border)parent).Child = (UIElement)child;
            else if (parent is UserControl) ((UserControl)parent).Content = (UIElement)child;
            else if (parent is ListBox) ((ListBox)parent).Items.Add(child);
            else if (parent is ContentControl) ((ContentControl)parent).Content = child;
            else if (parent is TransformGroup) ((TransformGroup)parent).Children.Add((Transform)child);
            else if (parent is TextBlock) ((TextBlock)parent).Text = (string)child;
            else throw new InvalidOperationException(parent.GetType().Name + " does not take content.");
        }

        private static PropertyInfo Property(object obj, string name)
        {
            PropertyInfo p = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
            if (p == null) throw new InvalidOperationException("Unknown property " + obj.GetType().Name + "." + name);
            return p;
        }

        private static Type ResolveType(XName name)
        {
            const string clr = "clr-namespace:";
            if (name.NamespaceName.StartsWith(clr))
            {
                string ns = name.NamespaceName.Substring(clr.Length).Split(';')[0];
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = asm.GetType(ns + "." + name.LocalName);
                    if (t != null) return t;
                }
            }
            else
            {
                Type t;
                if (PresentationTypes.TryGetValue(name.LocalName, out t)) return t;
            }
            throw new InvalidOperationException("Unknown element " + name);
        }

        /// <summary>
        /// Markup extensions such as {Binding} or {StaticResource} are not read: the braces reach
        /// this converter as plain text.
        /// </summary>
        internal static object Convert(string value, Type type)
        {
            Type nullable = Nullable.GetUnderlyingType(type);
            if (nullable != null) type = nullable;
            if (type == typeof(string) || type == typeof(object)) return value;
            if (type == typeof(double)) return double.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(int)) return int.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(Brush)) return new SolidColorBrush(ParseColor(value));
            if (type == typeof(Color)) return ParseColor(value);
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(value, UriKind.Relative));
            // The path markup is kept as text, not parsed into figures.
            if (type == typeof(Geometry)) return new PathMarkupGeometry { Markup = value };
            if (type == typeof(Cursor)) return typeof(Cursors).GetProperty(value).GetValue(null);
            // Only a single value is read; Silverlight also takes four corner values.
            if (type == typeof(CornerRadius)) return new CornerRadius(double.Parse(value, CultureInfo.InvariantCulture));
            if (type == typeof(Thickness))
            {
                double[] v = value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                // Only one or four values are read. Silverlight's two-value form, for left/right
                // and top/bottom, is not taken.
                return v.Length == 1 ? new Thickness(v[0], v[0], v[0], v[0]) : new Thickness(v[0], v[1], v[2], v[3]);
            }
            throw new InvalidOperationException("Cannot convert '" + value + "' to " + type.Name);
        }

        private static Color ParseColor(string value)
        {
            if (!value.StartsWith("#"))
            {
                PropertyInfo named = typeof(Colors).GetProperty(value);
                if (named == null) throw new InvalidOperationException("Unknown colour " + value);
                return (Color)named.GetValue(null);
            }
            string hex = value.Substring(1);
            if (hex.Length == 6) hex = "FF" + hex;
            uint argb = uint.Parse(hex, NumberStyles.HexNumber);
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }
}
