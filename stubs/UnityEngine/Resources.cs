// Stand-in for Unity's Resources: Load(name) reads Resources/<name>.xml beside the program once
// and builds a template (not in the scene, no messages); null where there is no such file.
// Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Loads each path once from Resources/&lt;path&gt;.xml: a GUISkin element becomes a skin, and
    /// any other element a GameObject template whose child elements give child objects or
    /// components, with attributes set on fields or properties; a missing file gives null, cached
    /// like a hit.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (!loaded.TryGetValue(path, out var obj))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
                loaded[path] = null;
                if (File.Exists(file)) loaded[path] = obj = Build(XElement.Load(file), Path.GetFileName(path), null);
            }
            return obj;
        }

        static Object Build(XElement e, string name, Transform parent)
        {
            if (e.Name == "GUISkin")
                return new GUISkin { name = name, customStyles = e.Elements("GUIStyle").Select(s => new GUIStyle { name = (string)s.Attribute("name") }).ToArray() };
            var go = new GameObject(name, false) { tag = (string)e.Attribute("tag") ?? "Untagged", layer = (int?)e.Attribute("layer") ?? 0 };
            if (parent != null) go.transform.SetParent(parent, false);
            if (e.Attribute("position") is XAttribute at)
            {
                var xyz = at.Value.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                go.transform.localPosition = new Vector3(xyz[0], xyz[1], xyz[2]);
            }
            foreach (var child in e.Elements())
            {
                if (child.Name == "GameObject") { Build(child, (string)child.Attribute("name"), go.transform); continue; }
                var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(t => t.Name == child.Name.LocalName && typeof(Component).IsAssignableFrom(t));
                var c = (Component)Activator.CreateInstance(type);
                c.gameObject = go;
                go.components.Add(c);
                foreach (var a in child.Attributes()) Set(c, a.Name.LocalName, a.Value);
            }
            return go;
        }

        static void Set(Component c, string member, string text)
        {
            var field = Host.Fields(c.GetType()).FirstOrDefault(f => f.Name == member);
            var property = field == null ? c.GetType().GetProperty(member) : null;
            var type = field?.FieldType ?? property.PropertyType;
            object value = type == typeof(GameObject) ? Load(text)
                : type == typeof(Texture2D) ? new Texture2D(0, 0) { name = text }
                : type.IsEnum ? Enum.Parse(type, text)
                : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            if (field != null) field.SetValue(c, value); else property.SetValue(c, value);
        }
    }
}
