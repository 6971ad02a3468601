// Stand-in for Unity's AssetBundle. It reads the placeholder format: a YAML map from asset name to
// asset (`Sprite`, a `type: Material` map, or a GameObject given as component name -> fields, with
// `children`). A string given for a field that holds an asset names an asset of the same bundle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using YamlDotNet.RepresentationModel;

namespace UnityEngine;

/// <summary>
/// Loading creates every top-level asset first and only then runs the field assignments queued in
/// fill, so a field can name an asset declared later in the file. GameObjects are made as dormant
/// templates, and their children are created under the parent's transform. Only top-level entries
/// are stored in _assets, so only those can be named from a field or loaded.
/// </summary>
public class AssetBundle : Object
{
    private readonly Dictionary<string, Object> _assets = new();

    public static AssetBundle LoadFromStream(Stream stream)
    {
        var yaml = new YamlStream();
        using (var reader = new StreamReader(stream)) yaml.Load(reader);
        var bundle = new AssetBundle();
        var root = (YamlMappingNode)yaml.Documents[0].RootNode;
        var fill = new List<Action>();
        foreach (var (key, node) in root.Children)
            bundle._assets[key.ToString()] = bundle.Create(key.ToString(), node, null, fill);
        foreach (Action action in fill) action();
        return bundle;
    }

    public T LoadAsset<T>(string name) where T : Object => _assets.TryGetValue(name, out Object o) ? o as T : null;
    /// <summary>
    /// Names come back exactly as they are keyed in the YAML, whereas Unity returns lowercased
    /// asset paths.
    /// </summary>
    public string[] GetAllAssetNames() => _assets.Keys.ToArray();

    private Object Create(string name, YamlNode node, Transform parent, List<Action> fill)
    {
        if (node is YamlScalarNode { Value: "Sprite" }) return new Sprite { name = name };
        var map = (YamlMappingNode)node;
        if (map.Children.TryGetValue(new YamlScalarNode("type"), out YamlNode type) && type.ToString() == "Material")
            return new Material(new Shader(map.Children[new YamlScalarNode("shader")].ToString())) { name = name };
        GameObject go = GameObject.Template(name, parent);
        foreach (var (key, value) in map.Children)
        {
            if (key.ToString() == "children")
            {
                foreach (var (childName, child) in ((YamlMappingNode)value).Children) Create(childName.ToString(), child, go.transform, fill);
                continue;
            }
            Type componentType = FindType(key.ToString());
            Component component = go.GetComponent(componentType) ?? go.AddComponent(componentType);
            fill.Add(() => Set(component, (YamlMappingNode)value));
        }
        return go;
    }

    private static Type FindType(string name) =>
        AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes)
            .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
        ?? throw new InvalidDataException($"Unknown component type {name}");

    private static IEnumerable<Type> SafeTypes(Assembly a)
    {
        try { return a.GetTypes(); }
        catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
    }

    private void Set(object target, YamlMappingNode fields)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (var (key, node) in fields.Children)
        {
            string member = key.ToString();
            FieldInfo field = target.GetType().GetField(member, flags);
            if (field != null)
            {
                object current = field.GetValue(target);
                field.SetValue(target, Value(field.FieldType, node, current));
                continue;
            }
            PropertyInfo property = target.GetType().GetProperty(member, flags)
                ?? throw new InvalidDataException($"{target.GetType().Name} has no member {member}");
            property.SetValue(target, Value(property.PropertyType, node, property.CanRead ? property.GetValue(target) : null));
        }
    }

    private object Value(Type type, YamlNode node, object current)
    {
        if (node is YamlSequenceNode seq)
        {
            Type element = type.IsArray ? type.GetElementType()! : type.GetGenericArguments()[0];
            object[] items = seq.Children.Select(n => Value(element, n, null)).ToArray();
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(element, items.Length);
                items.CopyTo(array, 0);
                return array;
            }
            var list = (IList)Activator.CreateInstance(type)!;
            foreach (object item in items) list.Add(item);
            return list;
        }
        if (node is YamlMappingNode map)
        {
            object value = current ?? Activator.CreateInstance(type)!;
            Set(value, map);
            return value;
        }
        string text = node.ToString();
        if (typeof(Object).IsAssignableFrom(type))
            return _assets.TryGetValue(text, out Object asset) ? asset : throw new InvalidDataException($"No asset {text} in the bundle");
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(string)) return text;
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
