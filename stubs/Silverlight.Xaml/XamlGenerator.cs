// Stand-in for Silverlight's markup-compile step: for each .xaml with x:Class, a partial class with a
// field per x:Name, typed by its element, and InitializeComponent(), which loads the .xaml (embedded
// in the assembly under its file name) and looks the fields up by name.
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace Silverlight.Xaml
{
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] PresentationNamespaces =
        {
            "System.Windows.Controls", "System.Windows.Shapes", "System.Windows.Media", "System.Windows",
            "System.Windows.Controls.Primitives", "System.Windows.Media.Animation", "System.Windows.Media.Imaging"
        };

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider.Where(f => f.Path.EndsWith(".xaml"));
            context.RegisterSourceOutput(files.Combine(context.CompilationProvider), (spc, pair) =>
            {
                string text = pair.Left.GetText(spc.CancellationToken)?.ToString();
                if (text == null) return;
                string source = Generate(Path.GetFileName(pair.Left.Path), XElement.Parse(text), pair.Right);
                if (source != null) spc.AddSource(Path.GetFileNameWithoutExtension(pair.Left.Path) + ".g.cs", source);
            });
        }

        private static string Generate(string file, XElement root, Compilation compilation)
        {
            XAttribute cls = root.Attribute(XName.Get("Class", XamlNamespace));
            if (cls == null) return null;
            int dot = cls.Value.LastIndexOf('.');
            var fields = new StringBuilder();
            var lookups = new StringBuilder();
            foreach (XElement e in root.Descendants())
            {
                // Only x:Name makes a field here. The Silverlight markup compiler also makes one
                // for a plain Name attribute on an element.
                XAttribute name = e.Attribute(XName.Get("Name", XamlNamespace));
                if (name == null) continue;
                string type = TypeName(e.Name, compilation);
                fields.AppendLine($"        internal {type} {name.Value};");
                lookups.AppendLine($"            this.{name.Value} = ({type})this.FindName(\"{name.Value}\");");
            }
            return $@"// Generated from {file}.
namespace {cls.Value.Substring(0, dot)}
{{
    partial class {cls.Value.Substring(dot + 1)}
    {{
{fields}        private bool _contentLoaded;

        public void InitializeComponent()
        {{
            if (_contentLoaded) return;
            _contentLoaded = true;
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri(""/{compilation.AssemblyName};component/{file}"", global::System.UriKind.Relative));
{lookups}        }}
    }}
}}
";
        }

        private static string TypeName(XName element, Compilation compilation)
        {
            const string clr = "clr-namespace:";
            if (element.NamespaceName.StartsWith(clr))
                return "global::" + element.NamespaceName.Substring(clr.Length).Split(';')[0] + "." + element.LocalName;
            string found = PresentationNamespaces.Select(ns => ns + "." + element.LocalName)
                .FirstOrDefault(n => compilation.GetTypeByMetadataName(n) != null);
            // An element type not found in these namespaces becomes FrameworkElement, where the
            // Silverlight compiler would fail the build.
            return "global::" + (found ?? "System.Windows.FrameworkElement");
        }
    }
}
