// Stand-in for Xamarin.Forms (Xamarin.Forms package): Xamarin.Forms.Xaml (XamlCompilation, LoadFromXaml) and name scopes; builds the element tree from the embedded .xaml.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;

namespace Xamarin.Forms
{
    public static class NameScopeExtensions
    {
        /// <summary>The object named x:Name in the XAML scope of this element (or of an ancestor), else default.</summary>
        public static T FindByName<T>(this Element element, string name)
        {
            for (Element e = element; e != null; e = e.Parent)
            {
                Dictionary<string, object> scope;
                object value;
                if (NameScope.Scopes.TryGetValue(e, out scope) && scope.TryGetValue(name, out value))
                {
                    return (T)value;
                }
            }
            // When neither the element nor any ancestor has a name scope this gives default;
            // Xamarin.Forms throws InvalidOperationException instead.
            return default(T);
        }
    }

    static class NameScope
    {
        public static readonly ConditionalWeakTable<object, Dictionary<string, object>> Scopes = new ConditionalWeakTable<object, Dictionary<string, object>>();
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions
    {
        /// <summary>
        /// Only Compile exists here; Xamarin.Forms also defines Skip = 1.
        /// </summary>
        Compile = 2
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
            XamlCompilationOptions = xamlCompilationOptions;
        }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message, IXmlLineInfo xmlInfo = null, Exception innerException = null)
            : base(xmlInfo != null && xmlInfo.HasLineInfo() ? "Position " + xmlInfo.LineNumber + ":" + xmlInfo.LinePosition + ". " + message : message, innerException)
        {
        }
    }

    public static class Extensions
    {
        /// <summary>Builds into view the embedded .xaml of callingType's assembly whose x:Class is callingType.FullName.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            XamlLoader.Load(view, callingType);
            return view;
        }
    }

    sealed class XamlLoader
    {
        const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly ConcurrentDictionary<Assembly, Dictionary<string, XElement>> Documents = new ConcurrentDictionary<Assembly, Dictionary<string, XElement>>();

        readonly object root;
        readonly Assembly assembly;
        readonly Dictionary<string, object> scope;
        readonly XamlLoader outer;
        readonly List<object> ancestors;

        XamlLoader(object root, Assembly assembly, Dictionary<string, object> scope, XamlLoader outer, IEnumerable<object> ancestors)
        {
            this.root = root;
            this.assembly = assembly;
            this.scope = scope;
            this.outer = outer;
            this.ancestors = new List<object>(ancestors);
        }

        public static void Load(object view, Type callingType)
        {
            var documents = Documents.GetOrAdd(callingType.Assembly, ReadDocuments);
            XElement element;
            if (!documents.TryGetValue(callingType.FullName, out element))
            {
                throw new XamlParseException("No embedded XAML resource with x:Class=\"" + callingType.FullName + "\" in " + callingType.Assembly.GetName().Name);
            }
            var scope = NameScope.Scopes.GetValue(view, o => new Dictionary<string, object>());
            new XamlLoader(view, callingType.Assembly, scope, null, new object[0]).Fill(view, element);
        }

        static Assembly LoadOrNull(AssemblyName name)
        {
            try
            {
                return Assembly.Load(name);
            }
            catch (Exception)
            {
                return null;
            }
        }

        static Dictionary<string, XElement> ReadDocuments(Assembly assembly)
        {
            var result = new Dictionary<string, XElement>();
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
            {
                using (var stream = assembly.GetManifestResourceStream(name))
                using (var reader = new StreamReader(stream))
                {
                    var element = XDocument.Parse(reader.ReadToEnd(), LoadOptions.SetLineInfo).Root;
                    var xClass = (string)element.Attribute(XName.Get("Class", XNs));
                    if (xClass != null)
                    {
                        result[xClass] = element;
                    }
                }
            }
            return result;
        }

        object Create(XElement node)
        {
            var type = ResolveType(node.Name, node);
            if (type == typeof(DataTemplate) && node.Elements().Any())
            {
                var content = node.Elements().First();
                var snapshot = ancestors.ToArray();
                return new DataTemplate(() =>
                {
                    var inner = new Dictionary<string, object>();
                    var created = new XamlLoader(root, assembly, inner, this, snapshot).Create(content);
                    NameScope.Scopes.AddOrUpdate(created, inner);
                    return created;
                });
            }
            if ((type.IsValueType || type == typeof(string)) && !node.HasElements)
            {
                return ValueConversion.ConvertTo(node.Value.Trim(), type);
            }
            object instance;
            try
            {
                instance = Activator.CreateInstance(type);
            }
            catch (TargetInvocationException ex)
            {
                throw new XamlParseException("Creating " + type.FullName + " failed: " + ex.InnerException?.Message, node, ex.InnerException);
            }
            Fill(instance, node);
            return instance;
        }

        void Fill(object target, XElement node)
        {
            var name = (string)node.Attribute(XName.Get("Name", XNs));
            if (name != null)
            {
                scope[name] = target;
            }
            ancestors.Add(target);
            var resources = node.Elements().Where(e => e.Name.LocalName.EndsWith(".Resources")).ToList();
            foreach (var child in resources)
            {
                SetPropertyElement(target, child);
            }
            foreach (var attribute in node.Attributes())
            {
                var ns = attribute.Name.NamespaceName;
                var local = attribute.Name.LocalName;
                // Every x: attribute is skipped here (x:Name is read above and x:Key by the
                // dictionary code), whereas Xamarin.Forms also acts on x:FactoryMethod,
                // x:TypeArguments and x:DataType.
                if (attribute.IsNamespaceDeclaration || ns == XNs)
                {
                    continue;
                }
                var dot = local.IndexOf('.');
                if (dot > 0)
                {
                    var ownerType = ResolveType(XName.Get(local.Substring(0, dot), ns.Length == 0 ? node.GetDefaultNamespace().NamespaceName : ns), node);
                    SetValue(target, ownerType, local.Substring(dot + 1), Evaluate(attribute.Value, node), attribute);
                }
                else if (ns.Length == 0)
                {
                    SetValue(target, target.GetType(), local, Evaluate(attribute.Value, node), attribute);
                }
            }
            foreach (var child in node.Elements().Except(resources))
            {
                if (child.Name.LocalName.Contains("."))
                {
                    SetPropertyElement(target, child);
                }
                else
                {
                    AddContent(target, Create(child), child);
                }
            }
            ancestors.RemoveAt(ancestors.Count - 1);
        }

        void SetPropertyElement(object target, XElement node)
        {
            var local = node.Name.LocalName;
            var ownerType = ResolveType(XName.Get(local.Substring(0, local.IndexOf('.')), node.Name.NamespaceName), node);
            var property = local.Substring(local.IndexOf('.') + 1);
            var items = node.Elements().Select(e => new KeyValuePair<XElement, object>(e, Create(e))).ToList();
            var info = ownerType.IsInstanceOfType(target) ? FindProperty(target.GetType(), property) : null;
            var current = info != null && info.CanRead ? info.GetValue(target) : null;
            var single = items.Count == 1 ? items[0].Value : null;
            if (current is ResourceDictionary dictionary && !(single is ResourceDictionary && KeyOf(items[0].Key) == null))
            {
                foreach (var item in items)
                {
                    AddContent(dictionary, item.Value, item.Key);
                }
            }
            else if (items.Count == 1 && (info == null || info.CanWrite || current == null))
            {
                SetValue(target, ownerType, property, single, node);
            }
            else if (current != null)
            {
                foreach (var item in items)
                {
                    AddToCollection(current, item.Value, node);
                }
            }
            else
            {
                throw new XamlParseException("Cannot set property element " + local, node);
            }
        }

        static string KeyOf(XElement node) => (string)node.Attribute(XName.Get("Key", XNs));

        void AddContent(object target, object value, XElement node)
        {
            if (target is ResourceDictionary dictionary)
            {
                var key = KeyOf(node);
                if (key == null && value is ResourceDictionary merged)
                {
                    dictionary.MergedDictionaries.Add(merged);
                }
                else
                {
                    // A Style without x:Key throws here; Xamarin.Forms adds it as an implicit
                    // style keyed by its TargetType.
                    dictionary.Add(key ?? throw new XamlParseException("Resources in ResourceDictionary require a x:Key attribute", node), value);
                }
                return;
            }
            var content = target.GetType().GetCustomAttribute<ContentPropertyAttribute>(true);
            if (content != null)
            {
                var info = FindProperty(target.GetType(), content.Name);
                var current = info?.GetValue(target);
                if (current is IEnumerable && !(current is string) && !(info.CanWrite && info.PropertyType.IsInstanceOfType(value)))
                {
                    AddToCollection(current, value, node);
                }
                else
                {
                    SetValue(target, target.GetType(), content.Name, value, node);
                }
                return;
            }
            AddToCollection(target, value, node);
        }

        static void AddToCollection(object collection, object value, XElement node)
        {
            var add = collection.GetType().GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (add == null)
            {
                throw new XamlParseException("Cannot add " + value?.GetType().Name + " to " + collection.GetType().Name, node);
            }
            add.Invoke(collection, new[] { value });
        }

        static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var info = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return info;
                }
            }
            return null;
        }

        static BindableProperty FindBindableProperty(Type type, string name)
        {
            return type.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)?.GetValue(null) as BindableProperty;
        }

        /// <summary>Sets property (a bindable property, also an attached one of ownerType, a CLR property, or an event) on target.</summary>
        void SetValue(object target, Type ownerType, string property, object value, IXmlLineInfo line)
        {
            var bindable = FindBindableProperty(ownerType, property);
            if (bindable != null && target is BindableObject bindableObject)
            {
                if (value is BindingBase binding)
                {
                    bindableObject.SetBinding(bindable, binding);
                }
                else
                {
                    bindableObject.SetValue(bindable, ValueConversion.ConvertTo(value, bindable.ReturnType));
                }
                return;
            }
            var info = FindProperty(target.GetType(), property);
            if (info != null && info.CanWrite && !(value is BindingBase))
            {
                info.SetValue(target, ValueConversion.ConvertTo(value, info.PropertyType));
                return;
            }
            var ev = target.GetType().GetEvent(property);
            if (ev != null && value is string handlerName)
            {
                MethodInfo method = null;
                for (var t = root.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(handlerName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                }
                if (method == null)
                {
                    throw new XamlParseException("No method " + handlerName + " on " + root.GetType().FullName + " for event " + property, line);
                }
                ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, root, method));
                return;
            }
            throw new XamlParseException("Cannot assign property \"" + property + "\": Property does not exist, or is not assignable, or mismatching type between value and property", line);
        }

        object Evaluate(string text, XElement node)
        {
            // Any value starting with { goes to ProvideMarkup here, whereas Xamarin.Forms treats a
            // value starting with {} as the literal text after those two characters.
            return text.StartsWith("{") ? ProvideMarkup(text.Trim(), node) : text;
        }

        object ProvideMarkup(string text, XElement node)
        {
            var body = text.Substring(1, text.Length - 2).Trim();
            var nameEnd = body.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
            var name = nameEnd < 0 ? body : body.Substring(0, nameEnd);
            var positional = new List<object>();
            var named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var part in SplitTopLevel(nameEnd < 0 ? string.Empty : body.Substring(nameEnd)))
            {
                var eq = part.IndexOf('=');
                var isNamed = eq > 0 && part.IndexOfAny(new[] { '{', '\'', '"' }) is int start && (start < 0 || start > eq);
                var raw = (isNamed ? part.Substring(eq + 1) : part).Trim();
                var value = raw.StartsWith("{") ? ProvideMarkup(raw, node) : (object)Unquote(raw);
                if (isNamed)
                {
                    named[part.Substring(0, eq).Trim()] = value;
                }
                else
                {
                    positional.Add(value);
                }
            }
            object Arg(string key) => named.TryGetValue(key, out var v) ? v : positional.Count > 0 ? positional[0] : null;
            switch (name)
            {
                case "Binding":
                    // Only Path, Mode, Converter, StringFormat and Source are read; other
                    // arguments such as ConverterParameter are dropped here, while Xamarin.Forms
                    // applies them.
                    return new Binding
                    {
                        Path = (string)Arg("Path"),
                        Mode = named.ContainsKey("Mode") ? (BindingMode)Enum.Parse(typeof(BindingMode), (string)named["Mode"], true) : BindingMode.Default,
                        Converter = named.TryGetValue("Converter", out var converter) ? (IValueConverter)converter : null,
                        StringFormat = named.TryGetValue("StringFormat", out var format) ? (string)format : null,
                        Source = named.TryGetValue("Source", out var source) ? source : null
                    };
                case "StaticResource":
                    var key = (string)Arg("Key");
                    object resource;
                    if (TryFindResource(key, out resource))
                    {
                        return resource;
                    }
                    throw new XamlParseException("StaticResource not found for key " + key, node);
                case "x:Reference":
                    return FindName((string)Arg("Name")) ?? throw new XamlParseException("Can not find the object referenced by `" + Arg("Name") + "`", node);
                // Any other extension throws here, whereas Xamarin.Forms also handles
                // DynamicResource, x:Static, x:Type, x:Null and others.
                default:
                    throw new XamlParseException("Markup extension " + name + " is not supported", node);
            }
        }

        static IEnumerable<string> SplitTopLevel(string text)
        {
            var depth = 0;
            var quote = '\0';
            var start = 0;
            for (var i = 0; i <= text.Length; i++)
            {
                var c = i < text.Length ? text[i] : ',';
                if (quote != '\0')
                {
                    quote = c == quote && i < text.Length ? '\0' : quote;
                    if (i < text.Length)
                    {
                        continue;
                    }
                }
                if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '{')
                {
                    depth++;
                }
                else if (c == '}')
                {
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    var part = text.Substring(start, i - start).Trim();
                    if (part.Length > 0)
                    {
                        yield return part;
                    }
                    start = i + 1;
                }
            }
        }

        static string Unquote(string raw)
        {
            return raw.Length >= 2 && (raw[0] == '\'' || raw[0] == '"') && raw[raw.Length - 1] == raw[0] ? raw.Substring(1, raw.Length - 2) : raw;
        }

        object FindName(string name)
        {
            for (var loader = this; loader != null; loader = loader.outer)
            {
                object value;
                if (loader.scope.TryGetValue(name, out value))
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>The resources of the elements being built (innermost first), then the application's.</summary>
        bool TryFindResource(string key, out object value)
        {
            for (var i = ancestors.Count - 1; i >= 0; i--)
            {
                var dictionary = ancestors[i] as ResourceDictionary ?? (ancestors[i] is VisualElement element && element.HasResources ? element.Resources : null);
                if (dictionary != null && dictionary.TryGetValue(key, out value))
                {
                    return true;
                }
            }
            value = null;
            return Application.Current != null && Application.Current.Resources.TryGetValue(key, out value);
        }

        /// <summary>Forms types by the Forms xmlns; clr-namespace types from its assembly=, this assembly, the loaded ones and those this one references.</summary>
        Type ResolveType(XName name, IXmlLineInfo line)
        {
            var ns = name.NamespaceName;
            var local = name.LocalName;
            if (ns == FormsNs || ns.Length == 0)
            {
                return typeof(Element).Assembly.GetType("Xamarin.Forms." + local) ?? throw new XamlParseException("Type " + local + " not found in xmlns " + ns, line);
            }
            if (ns.StartsWith("clr-namespace:"))
            {
                var parts = ns.Substring(ns.IndexOf(':') + 1).Split(';');
                var assemblyPart = parts.Skip(1).FirstOrDefault(p => p.StartsWith("assembly="));
                var named = assemblyPart == null ? null : LoadOrNull(new AssemblyName(assemblyPart.Substring("assembly=".Length)));
                var assemblies = new[] { named ?? assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies())
                    .Concat(assembly.GetReferencedAssemblies().Select(LoadOrNull).Where(a => a != null));
                foreach (var a in assemblies)
                {
                    var type = a.GetType(parts[0] + "." + local);
                    if (type != null)
                    {
                        return type;
                    }
                }
            }
            throw new XamlParseException("Type " + local + " not found in xmlns " + ns, line);
        }
    }
}
