// Stand-in for MAUI's XAML inflater: reads a XAML file of an assembly at run time and builds the object
// tree on the x:Class instance: types from the xmlns (MAUI, x:, clr-namespace, toolkit), attributes and
// property elements (type converters, attached properties, events wired to the code-behind), content
// properties and collections, resource dictionaries (merged by Source), styles, DataTemplate content
// made on demand, OnPlatform, and the markup extensions Binding, RelativeSource, StaticResource,
// DynamicResource, x:Static, x:Type, x:Null, AppThemeBinding and DataTemplate. Each XAML root and each
// template instance gets a name scope for x:Name.
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Maui.Controls.Xaml;

public class XamlParseException(string message, IXmlLineInfo? lineInfo = null)
    : Exception(lineInfo?.HasLineInfo() == true ? $"Position {lineInfo.LineNumber}:{lineInfo.LinePosition}. {message}" : message);

/// <summary>The value of {DynamicResource Key}: set on the target as a dynamic resource.</summary>
public sealed class DynamicResourceReference(string key)
{
    public string Key { get; } = key;
}

public static class XamlLoader
{
    private const string MauiNs = "http://schemas.microsoft.com/dotnet/2021/maui";
    private const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";
    private const string ToolkitNs = "http://schemas.microsoft.com/dotnet/2022/maui/toolkit";

    private static readonly string[] MauiNamespaces =
        ["Microsoft.Maui.Controls", "Microsoft.Maui.Controls.Shapes", "Microsoft.Maui.Graphics", "Microsoft.Maui"];

    private static readonly Dictionary<string, Type> XTypes = new()
    {
        ["String"] = typeof(string), ["Int32"] = typeof(int), ["Int64"] = typeof(long), ["Double"] = typeof(double),
        ["Single"] = typeof(float), ["Boolean"] = typeof(bool), ["Decimal"] = typeof(decimal), ["Object"] = typeof(object),
        ["Char"] = typeof(char), ["Byte"] = typeof(byte), ["TimeSpan"] = typeof(TimeSpan), ["DateTime"] = typeof(DateTime),
        ["Uri"] = typeof(Uri)
    };

    /// <summary>The state of one load: the file's assembly, the x:Class instance, the name scope and the objects above.</summary>
    private sealed class Context
    {
        public required Assembly Assembly { get; init; }

        public object? Root { get; init; }

        public required NameScope Names { get; init; }

        public Type? StyleTarget { get; set; }

        public List<object> Ancestors { get; init; } = new();

        public Context Nested(NameScope? names = null) => new()
        {
            Assembly = Assembly, Root = Root, Names = names ?? Names, StyleTarget = StyleTarget, Ancestors = new List<object>(Ancestors)
        };
    }

    /// <summary>Loads the XAML whose x:Class is <paramref name="declaringType"/> onto <paramref name="root"/>.</summary>
    public static INameScope Load(object root, Type declaringType)
    {
        var document = XDocument.Parse(ReadResource(declaringType.Assembly, FindByClass(declaringType)), LoadOptions.SetLineInfo);
        var names = new NameScope();
        if (root is Element element)
        {
            element.NameScope = names;
        }

        var context = new Context { Assembly = declaringType.Assembly, Root = root, Names = names };
        Apply(root, document.Root!, context);
        return names;
    }

    internal static void LoadResourceDictionary(ResourceDictionary dictionary, Assembly assembly, string path)
    {
        var document = XDocument.Parse(ReadResource(assembly, path), LoadOptions.SetLineInfo);
        Apply(dictionary, document.Root!, new Context { Assembly = assembly, Root = dictionary, Names = new NameScope(), Ancestors = CurrentAncestors() });
    }

    // the objects above a dictionary loaded by Source, so that it sees the dictionaries merged before it
    [ThreadStatic] private static List<object>? _loading;

    private static List<object> CurrentAncestors() => _loading != null ? new List<object>(_loading) : new List<object>();

    private static readonly Dictionary<Assembly, Dictionary<string, string>> Resources = new();

    private static Dictionary<string, string> XamlResources(Assembly assembly)
    {
        lock (Resources)
        {
            if (!Resources.TryGetValue(assembly, out var map))
            {
                map = assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                    .ToDictionary(n => n.Replace('\\', '/'), n => n);
                Resources[assembly] = map;
            }

            return map;
        }
    }

    private static string ReadResource(Assembly assembly, string path)
    {
        path = path.Replace('\\', '/').TrimStart('/');
        var map = XamlResources(assembly);
        var name = map.Keys.FirstOrDefault(k => k.Equals(path, StringComparison.OrdinalIgnoreCase))
            ?? map.Keys.FirstOrDefault(k => k.EndsWith("/" + path, StringComparison.OrdinalIgnoreCase))
            ?? throw new XamlParseException($"No XAML resource '{path}' in {assembly.GetName().Name}.");
        using var reader = new StreamReader(assembly.GetManifestResourceStream(map[name])!);
        return reader.ReadToEnd();
    }

    // the XAML file of each x:Class, per assembly, found once
    private static readonly Dictionary<Assembly, Dictionary<string, string>> Classes = new();

    /// <summary>
    /// The file is found by parsing every embedded .xaml resource of the assembly and matching its
    /// x:Class. MAUI maps a type to its XAML resource through XamlResourceId attributes.
    /// </summary>
    private static string FindByClass(Type type)
    {
        Dictionary<string, string>? classes;
        lock (Classes)
        {
            if (!Classes.TryGetValue(type.Assembly, out classes))
            {
                classes = new Dictionary<string, string>();
                foreach (var name in XamlResources(type.Assembly).Keys)
                {
                    var root = XDocument.Parse(ReadResource(type.Assembly, name)).Root!;
                    if ((string?)root.Attribute(XName.Get("Class", XNs)) is { } className)
                    {
                        classes[className] = name;
                    }
                }

                Classes[type.Assembly] = classes;
            }
        }

        return classes.TryGetValue(type.FullName!, out var resource)
            ? resource
            : throw new XamlParseException($"No XAML file with x:Class=\"{type.FullName}\" in {type.Assembly.GetName().Name}.");
    }

    // ---------------------------------------------------------------- types

    internal static Type ResolveType(string prefixedName, XElement scope, Assembly assembly)
    {
        var colon = prefixedName.IndexOf(':');
        var ns = colon < 0 ? scope.GetDefaultNamespace() : scope.GetNamespaceOfPrefix(prefixedName[..colon]) ??
            throw new XamlParseException($"Undeclared prefix in '{prefixedName}'.", scope);
        return ResolveType(ns + prefixedName[(colon + 1)..], assembly, scope);
    }

    private static Type ResolveType(XName name, Assembly assembly, IXmlLineInfo? line)
    {
        var ns = name.NamespaceName;
        var local = name.LocalName;
        if (ns == XNs && XTypes.TryGetValue(local, out var xType))
        {
            return xType;
        }

        var candidates = new List<string>();
        Assembly? named = null;
        if (ns == MauiNs)
        {
            candidates.AddRange(MauiNamespaces.Select(n => n + "." + local));
        }
        else if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal) || ns.StartsWith("using:", StringComparison.Ordinal))
        {
            var parts = ns[(ns.IndexOf(':') + 1)..].Split(';');
            candidates.Add(parts[0] + "." + local);
            var assemblyPart = parts.FirstOrDefault(p => p.StartsWith("assembly=", StringComparison.Ordinal));
            if (assemblyPart != null)
            {
                try
                {
                    named = Assembly.Load(assemblyPart["assembly=".Length..]);
                }
                catch (IOException)
                {
                    // the stand-in of a package may carry another assembly name: the namespace finds the type
                }
            }
        }

        foreach (var candidate in candidates)
        {
            var found = (named ?? assembly).GetType(candidate) ?? FindLoaded(t => t == candidate, assembly);
            if (found != null)
            {
                return found;
            }
        }

        if (ns == ToolkitNs)
        {
            var found = FindLoaded(t => t.StartsWith("CommunityToolkit.Maui.", StringComparison.Ordinal) && t.EndsWith("." + local, StringComparison.Ordinal), assembly);
            if (found != null)
            {
                return found;
            }
        }

        throw new XamlParseException($"Type {local} not found in xmlns {ns}", line);
    }

    private static Type? FindLoaded(Func<string, bool> fullName, Assembly assembly)
    {
        foreach (var reference in assembly.GetReferencedAssemblies())
        {
            try
            {
                Assembly.Load(reference);
            }
            catch (IOException)
            {
            }
        }

        foreach (var loaded in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
        {
            Type[] types;
            try
            {
                types = loaded.GetExportedTypes();
            }
            catch (Exception e) when (e is NotSupportedException or ReflectionTypeLoadException or FileNotFoundException)
            {
                continue;
            }

            var type = types.FirstOrDefault(t => t.FullName != null && fullName(t.FullName.Split('`')[0]));
            if (type != null)
            {
                return type;
            }
        }

        return null;
    }

    private static Type TypeOf(XElement element, Context context)
    {
        var type = ResolveType(element.Name, context.Assembly, element);
        var arguments = (string?)element.Attribute(XName.Get("TypeArguments", XNs));
        return arguments == null
            ? type
            : type.MakeGenericType(arguments.Split(',').Select(a => ResolveType(a.Trim(), element, context.Assembly)).ToArray());
    }

    // ---------------------------------------------------------------- objects

    private static object? Create(XElement element, Context context)
    {
        var type = TypeOf(element, context);
        if (type == typeof(DataTemplate))
        {
            var content = element.Elements().Single(e => !e.Name.LocalName.Contains('.'));
            var template = context.Nested();
            return new DataTemplate(() =>
            {
                var names = new NameScope();
                var view = Create(content, template.Nested(names));
                if (view is Element root)
                {
                    root.NameScope = names;
                }

                return view!;
            });
        }

        var text = string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value)).Trim();
        if (!element.HasElements && text.Length > 0 && (type.IsPrimitive || type == typeof(string) || type.GetConstructor(Type.EmptyTypes) == null
            || type.IsValueType || type == typeof(Graphics.Color)))
        {
            var value = ConvertText(text, type, null, element, context);
            Register(element, value, context);
            return value;
        }

        var instance = Instantiate(type, element, context, out var usedAttributes);
        Register(element, instance, context);
        Apply(instance, element, context, usedAttributes);
        return instance;
    }

    private static object Instantiate(Type type, XElement element, Context context, out HashSet<string> usedAttributes)
    {
        usedAttributes = new HashSet<string>();
        if (type.GetConstructor(Type.EmptyTypes) != null || type.IsValueType)
        {
            return Activator.CreateInstance(type)!;
        }

        // a constructor whose parameters are given as attributes (e.g. Style(Type targetType) and TargetType="Label")
        foreach (var constructor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
        {
            var parameters = constructor.GetParameters();
            var attributes = parameters.Select(p => element.Attributes().FirstOrDefault(a =>
                a.Name.Namespace == XNamespace.None && a.Name.LocalName.Equals(p.Name, StringComparison.OrdinalIgnoreCase))).ToArray();
            if (attributes.All(a => a != null))
            {
                var arguments = parameters.Select((p, i) => ConvertValue(attributes[i]!.Value, p.ParameterType, null, element, context)).ToArray();
                foreach (var attribute in attributes)
                {
                    usedAttributes.Add(attribute!.Name.LocalName);
                }

                return constructor.Invoke(arguments);
            }
        }

        throw new XamlParseException($"Cannot create {type.Name}: no parameterless constructor.", element);
    }

    private static void Register(XElement element, object? value, Context context)
    {
        var name = (string?)element.Attribute(XName.Get("Name", XNs));
        if (name != null && value != null)
        {
            context.Names.RegisterName(name, value);
            if (value is Element e)
            {
                e.StyleId ??= name;
            }
        }
    }

    private static void Apply(object target, XElement element, Context context, HashSet<string>? skip = null)
    {
        var type = target.GetType();
        context = context.Nested();
        context.Ancestors.Add(target);
        if (target is Style style)
        {
            context.StyleTarget = style.TargetType;
        }

        // attributes: the property of a Setter comes before its value
        foreach (var attribute in element.Attributes().OrderBy(a => a.Name.LocalName == "Value" ? 1 : 0))
        {
            // Attributes in a namespace without a dot, such as x:FactoryMethod, x:Arguments or
            // x:DataType, are skipped here. As a result, no factory method is ever called, unlike
            // in MAUI, which uses x:FactoryMethod to create the object.
            if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None && !attribute.Name.LocalName.Contains('.')
                || skip?.Contains(attribute.Name.LocalName) == true)
            {
                continue;
            }

            if (attribute.Name.Namespace != XNamespace.None || attribute.Name.LocalName.Contains('.'))
            {
                SetAttached(target, attribute, element, context);
                continue;
            }

            SetMember(target, attribute.Name.LocalName, attribute.Value, element, context);
        }

        var previous = _loading;
        _loading = context.Ancestors;
        try
        {
            foreach (var child in element.Elements())
            {
                var local = child.Name.LocalName;
                var dot = local.IndexOf('.');
                if (dot > 0)
                {
                    var owner = ResolveType(child.Name.Namespace + local[..dot], context.Assembly, child);
                    var member = local[(dot + 1)..];
                    if (owner.IsAssignableFrom(type))
                    {
                        SetPropertyElement(target, member, child.Elements().ToList(), child, context);
                    }
                    else
                    {
                        var property = BindableProperty.Find(owner, member) ?? throw new XamlParseException($"No property {local}.", child);
                        var value = Create(child.Elements().Single(), context);
                        ((BindableObject)target).SetValue(property, TypeConversion.Convert(value, property.ReturnType));
                    }

                    continue;
                }

                AddContent(target, child, context);
            }

            var text = string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value)).Trim();
            if (text.Length > 0 && ContentProperty(type) is { } contentName)
            {
                SetMember(target, contentName, text, element, context);
            }
        }
        finally
        {
            _loading = previous;
        }
    }

    private static string? ContentProperty(Type type) => type.GetCustomAttribute<ContentPropertyAttribute>(true)?.Name;

    private static void AddContent(object target, XElement child, Context context)
    {
        if (target is ResourceDictionary dictionary)
        {
            var value = Create(child, context);
            var key = (string?)child.Attribute(XName.Get("Key", XNs));
            if (key != null)
            {
                dictionary[key] = value!;
            }
            else if (value is Style style)
            {
                dictionary.Add(style);
            }
            else if (value is ResourceDictionary merged)
            {
                dictionary.MergedDictionaries.Add(merged);
            }
            else
            {
                throw new XamlParseException("A resource needs an x:Key.", child);
            }

            return;
        }

        var content = ContentProperty(target.GetType());
        if (content != null)
        {
            SetPropertyElement(target, content, [child], child, context);
            return;
        }

        if (target is IList list)
        {
            list.Add(Create(child, context));
            return;
        }

        throw new XamlParseException($"{target.GetType().Name} has no content property.", child);
    }

    /// <summary>Gives a property the objects of a property element: added to a collection, or set.</summary>
    private static void SetPropertyElement(object target, string member, IReadOnlyList<XElement> children, XElement propertyElement, Context context)
    {
        var clr = target.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
        var bindable = target is BindableObject ? BindableProperty.Find(target.GetType(), member) : null;
        var propertyType = clr?.PropertyType ?? bindable?.ReturnType ?? throw new XamlParseException($"No property {member} on {target.GetType().Name}.", propertyElement);
        if (children.Count == 0)
        {
            var text = propertyElement.Value.Trim();
            SetMember(target, member, text, propertyElement, context);
            return;
        }

        var current = clr != null ? clr.GetValue(target) : ((BindableObject)target).GetValue(bindable!);
        var writable = bindable != null || clr?.CanWrite == true;
        foreach (var child in children)
        {
            var value = Create(child, context);
            if (current is ResourceDictionary resources && child.Attribute(XName.Get("Key", XNs)) is { } key)
            {
                resources[key.Value] = value!;
                continue;
            }

            var isCollection = current != null && current is not string && (current is IList || AddMethod(current) != null);
            if (isCollection && (!writable || value == null || !propertyType.IsInstanceOfType(value)))
            {
                AddToCollection(current!, value, child);
                continue;
            }

            SetValue(target, member, value, clr, bindable, child);
        }
    }

    private static MethodInfo? AddMethod(object collection) =>
        collection.GetType().GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1);

    private static void AddToCollection(object collection, object? value, IXmlLineInfo line)
    {
        var add = collection.GetType().GetInterfaces().Append(collection.GetType())
            .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>))
            .Select(i => i.GetMethod("Add")!)
            .FirstOrDefault() ?? AddMethod(collection);
        if (add == null && collection is IList list)
        {
            list.Add(value);
            return;
        }

        var itemType = add!.GetParameters()[0].ParameterType;
        add.Invoke(collection, [TypeConversion.Convert(value, itemType)]);
    }

    // ---------------------------------------------------------------- members

    private static void SetMember(object target, string member, string text, XElement element, Context context)
    {
        var type = target.GetType();
        var eventInfo = type.GetEvent(member);
        if (eventInfo != null)
        {
            var handler = context.Root?.GetType().GetMethod(text, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                ?? throw new XamlParseException($"No method {text} for the event {member}.", element);
            eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType!, context.Root, handler));
            return;
        }

        if (target is ResourceDictionary dictionary && member == nameof(ResourceDictionary.Source))
        {
            dictionary.SetAndLoadSource(new Uri(text, UriKind.RelativeOrAbsolute), text, context.Assembly);
            return;
        }

        var clr = type.GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
        var bindable = target is BindableObject ? BindableProperty.Find(type, member) : null;
        if (clr == null && bindable == null)
        {
            throw new XamlParseException($"No property, bindable property, or event found for '{member}' on {type.Name}.", element);
        }

        var propertyType = target is Setter && member == nameof(Setter.Value) && ((Setter)target).Property != null
            ? ((Setter)target).Property.ReturnType
            : clr?.PropertyType ?? bindable!.ReturnType;
        var value = ConvertValue(text, propertyType, clr, element, context);
        SetValue(target, member, value, clr, bindable, element);
    }

    private static void SetValue(object target, string member, object? value, PropertyInfo? clr, BindableProperty? bindable, IXmlLineInfo line)
    {
        if (bindable != null && target is BindableObject bindableObject)
        {
            switch (value)
            {
                case BindingBase binding:
                    bindableObject.SetBinding(bindable, binding);
                    return;
                case DynamicResourceReference dynamic when target is Element element:
                    element.SetDynamicResource(bindable, dynamic.Key);
                    return;
            }

            bindableObject.SetValue(bindable, TypeConversion.Convert(value, bindable.ReturnType));
            return;
        }

        if (value is BindingBase && target is not Setter)
        {
            throw new XamlParseException($"Cannot bind {member}: it is not a bindable property.", line);
        }

        if (clr?.CanWrite != true)
        {
            throw new XamlParseException($"The property {member} cannot be set.", line);
        }

        clr.SetValue(target, target is Setter && member == nameof(Setter.Value) ? value : TypeConversion.Convert(value, clr.PropertyType));
    }

    private static void SetAttached(object target, XAttribute attribute, XElement element, Context context)
    {
        var name = attribute.Name.LocalName;
        var dot = name.LastIndexOf('.');
        var owner = ResolveType(attribute.Name.Namespace == XNamespace.None ? element.GetDefaultNamespace() + name[..dot] : attribute.Name.Namespace + name[..dot],
            context.Assembly, element);
        var property = BindableProperty.Find(owner, name[(dot + 1)..]) ?? throw new XamlParseException($"No attached property {name}.", element);
        var value = ConvertValue(attribute.Value, property.ReturnType, null, element, context);
        SetValue(target, name, value, null, property, element);
    }

    private static object? ConvertValue(string text, Type type, PropertyInfo? clr, XElement element, Context context)
    {
        var trimmed = text.Trim();
        if (trimmed.StartsWith('{') && !trimmed.StartsWith("{}", StringComparison.Ordinal))
        {
            return new MarkupParser(trimmed, element, context.Assembly, key => StaticResource(key, context, element)).Parse();
        }

        return ConvertText(trimmed.StartsWith("{}", StringComparison.Ordinal) ? trimmed[2..] : text, type, clr, element, context);
    }

    private static object? ConvertText(string text, Type type, PropertyInfo? clr, XElement element, Context context)
    {
        if (type == typeof(Type))
        {
            return ResolveType(text.Trim(), element, context.Assembly);
        }

        if (type == typeof(BindableProperty))
        {
            var name = text.Trim();
            var dot = name.LastIndexOf('.');
            return dot > 0
                ? BindableProperty.Find(ResolveType(name[..dot], element, context.Assembly), name[(dot + 1)..])
                : BindableProperty.Find(context.StyleTarget ?? throw new XamlParseException("A Setter needs the TargetType of its Style.", element), name)
                  ?? throw new XamlParseException($"No bindable property {name} on {context.StyleTarget.Name}.", element);
        }

        var converterType = clr?.GetCustomAttribute<TypeConverterAttribute>()?.ConverterTypeName;
        if (converterType != null)
        {
            var converter = (TypeConverter)Activator.CreateInstance(Type.GetType(converterType, true)!)!;
            return converter.ConvertFromInvariantString(text.Trim());
        }

        if (type == typeof(object))
        {
            return text;
        }

        return TypeConversion.TryConvert(text, type, out var value)
            ? value
            : throw new XamlParseException($"Cannot convert \"{text}\" into {type.Name}.", element);
    }

    private static object StaticResource(string key, Context context, XElement element)
    {
        foreach (var ancestor in Enumerable.Reverse(context.Ancestors))
        {
            var resources = ancestor switch
            {
                VisualElement { IsResourcesCreated: true } visual => visual.Resources,
                ResourceDictionary dictionary => dictionary,
                Application application => application.Resources,
                _ => null
            };
            if (resources != null && resources.TryGetValue(key, out var value))
            {
                return value;
            }
        }

        if (Application.Current?.Resources.TryGetValue(key, out var found) == true)
        {
            return found;
        }

        throw new XamlParseException($"StaticResource not found for key {key}", element);
    }
}
