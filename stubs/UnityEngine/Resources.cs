// Stand-in for Unity's UnityEngine.Resources: prefabs read from src/Resources/<path>.prefab (component type names, "Field = N" and
// "Field = Name" lines and "Field: Type, Type" lines, see PrefabSpec),
// built once into a template object outside the scene; image paths give a placeholder Texture2D.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace UnityEngine
{
    public sealed partial class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static string s_Folder;
        static bool s_FolderSearched;

        static readonly string[] s_ImageExtensions = { ".png", ".jpg", ".jpeg" };
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv" };

        internal static string ResourcesFolder
        {
            get
            {
                if (!s_FolderSearched)
                {
                    s_Folder = FindFolder();
                    s_FolderSearched = true;
                }
                return s_Folder;
            }
        }

        internal static void ResetCache()
        {
            s_Cache.Clear();
            s_Folder = null;
            s_FolderSearched = false;
        }

        static string FindFolder()
        {
            string env = Environment.GetEnvironmentVariable("E_RESOURCES");
            if (!string.IsNullOrEmpty(env))
            {
                string nested = Path.Combine(env, "src", "Resources");
                return Path.GetFullPath(Directory.Exists(nested) ? nested : env);
            }
            List<string> starts = new List<string>();
            starts.Add(AppContext.BaseDirectory);
            foreach (Assembly a in AppAssemblies())
            {
                if (a.GetName().Name == "E" && !string.IsNullOrEmpty(a.Location))
                    starts.Add(Path.GetDirectoryName(a.Location));
            }
            starts.Add(Directory.GetCurrentDirectory());
            foreach (string start in starts)
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, "src", "Resources");
                    if (Directory.Exists(candidate))
                        return candidate;
                }
            }
            return null;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            Type type = systemTypeInstance ?? typeof(Object);
            string folder = ResourcesFolder;
            string basePath = folder == null ? null : Path.Combine(folder, path.Replace('\\', '/'));

            if (basePath != null && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)) && File.Exists(basePath + ".prefab"))
            {
                GameObject go = (GameObject)Cached("prefab:" + path, () => BuildPrefab(path, basePath + ".prefab"));
                if (type.IsAssignableFrom(typeof(GameObject)))
                    return go;
                return go == null ? null : go.GetComponent(type);
            }
            if (type.IsAssignableFrom(typeof(Texture2D)))
            {
                string image = basePath == null ? null : FindFile(basePath, s_ImageExtensions);
                if (image != null)
                    return Cached("texture:" + path, () => LoadImageFile(path, image));
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string textFile = basePath == null ? null : FindFile(basePath, s_TextExtensions);
                if (textFile != null)
                    return Cached("text:" + path, () => new TextAsset(File.ReadAllBytes(textFile)) { name = Path.GetFileName(path) });
            }
            if (type.IsAssignableFrom(typeof(Texture2D)) && (type != typeof(Object) || !IsPrefabPath(path, basePath)))
                return Cached("texture:" + path, () => new Texture2D(8, 8) { name = path });
            return null;
        }

        static bool IsPrefabPath(string path, string basePath)
        {
            if (path.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
                return true;
            string dir = basePath == null ? null : Path.GetDirectoryName(basePath);
            return dir != null && Directory.Exists(dir) && Directory.GetFiles(dir, "*.prefab").Length > 0;
        }

        static string FindFile(string basePath, string[] extensions)
        {
            foreach (string ext in extensions)
            {
                if (File.Exists(basePath + ext))
                    return basePath + ext;
            }
            return null;
        }

        static Object Cached(string key, Func<Object> make)
        {
            Object o;
            if (s_Cache.TryGetValue(key, out o) && o != null)
                return o;
            o = make();
            if (o != null)
                s_Cache[key] = o;
            return o;
        }

        static Texture2D LoadImageFile(string path, string file)
        {
            Texture2D tex = new Texture2D(8, 8);
            tex.LoadImage(File.ReadAllBytes(file));
            tex.name = path;
            return tex;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        // ---- prefabs ----

        // The assemblies of the running app: those of the load context the engine itself is loaded in.
        static IEnumerable<Assembly> AppAssemblies()
        {
            AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(typeof(Object).Assembly);
            return context != null ? context.Assemblies : AppDomain.CurrentDomain.GetAssemblies();
        }

        // What a prefab file says: the root's component types (a type listed twice is added twice), "Field = N" counts for
        // array and list fields, "Field = Name" the name of a field's child object where the code reads it (else the field's
        // name), and "Field: Type, Type" for components a field's child carries besides the field's own type.
        // Fields of components on children are named "Parent.Field" (e.g. "StampsPopularList.stars = 5"). "Field/Name: Type" gives
        // the field's child object a child of its own named Name (in file order), for code that walks the children ("Field/A/B":
        // B under A); "/Name: Type" gives the root such a child, before the fields' children (a field of that
        // name is that child). The fields of app components on such children are named "Field/Name.Field" and filled once the
        // root's are.
        // "Field = @Path" makes the field hold an object filled in before it (see Linked); "Field = "text"" gives its label a text.
        // "Path.member = Value" sets what the inspector sets on the object at Path (see Wire): its active box, position or
        // enabled box, an event list (onChange = a root view's method), an enum, a position or a number (of a widget or an app component).
        // "Field[i] = Name" names the i-th child of an array or list field (a number too), where the code reads it.
        sealed class PrefabSpec
        {
            public string Path;
            public readonly List<string> TypeNames = new List<string>();
            public readonly Dictionary<string, int> Counts = new Dictionary<string, int>();
            public readonly Dictionary<string, string> Names = new Dictionary<string, string>();
            public readonly Dictionary<string, string[]> ChildComponents = new Dictionary<string, string[]>();
            public readonly List<KeyValuePair<string, string[]>> SubChildren = new List<KeyValuePair<string, string[]>>();
            public readonly List<KeyValuePair<string, GameObject>> SubChildObjects = new List<KeyValuePair<string, GameObject>>();
        }

        const int MaxPrefabDepth = 4;

        static GameObject BuildPrefab(string path, string file)
        {
            PrefabSpec spec = new PrefabSpec { Path = path };
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal) || line.StartsWith("//", StringComparison.Ordinal))
                    continue;
                int colon = line.IndexOf(':');
                int eq = line.IndexOf('=');
                int n;
                if (colon > 0 && line.IndexOf('/') >= 0 && line.IndexOf('/') < colon)
                    spec.SubChildren.Add(new KeyValuePair<string, string[]>(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)));
                else if (colon > 0)
                    spec.ChildComponents[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                else if (eq > 0 && int.TryParse(line.Substring(eq + 1).Trim(), out n))
                    spec.Counts[line.Substring(0, eq).Trim()] = n;
                else if (eq > 0)
                    spec.Names[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                else
                    spec.TypeNames.Add(line);
            }

            Engine.TemplateDepth++;
            try
            {
                GameObject go = new GameObject(Path.GetFileName(path));
                Dictionary<Type, int> added = new Dictionary<Type, int>();
                foreach (string typeName in spec.TypeNames)
                {
                    Type t = FindComponentType(typeName);
                    if (t == null)
                    {
                        Debug.LogError("Prefab " + path + ": unknown component type " + typeName);
                        continue;
                    }
                    int have;
                    added.TryGetValue(t, out have);
                    added[t] = have + 1;
                    if (go.GetComponents(t).Length <= have)
                        go.AddComponent(t);
                }
                foreach (KeyValuePair<string, string[]> sub in spec.SubChildren)
                {
                    if (sub.Key.StartsWith("/", StringComparison.Ordinal))
                        AddComponents(MakeHolder(go, sub.Key.Substring(1)), sub.Value, spec);
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is Transform) && !IsStandIn(c.GetType()))
                        FillFields(go, c, string.Empty, spec, 0);
                }
                foreach (KeyValuePair<string, GameObject> sub in spec.SubChildObjects)
                {
                    foreach (Component c in sub.Value.m_Components.ToArray())
                    {
                        if (!(c is Transform) && !IsStandIn(c.GetType()))
                            FillFields(sub.Value, c, sub.Key + ".", spec, MaxPrefabDepth);
                    }
                }
                foreach (KeyValuePair<string, string> name in spec.Names)
                {
                    if (name.Key.IndexOf('.') > 0)
                        Wire(go, name.Key, name.Value, spec);
                }
                return go;
            }
            finally
            {
                Engine.TemplateDepth--;
            }
        }

        // "Path.member = Value" sets what the inspector sets on the object at Path (a link's path from the root, see Linked):
        // activeSelf its active box, localPosition its position ("x,y,z"), enabled its first behaviour's box; on a widget there, a
        // position field ("x,y,z") or a number, an enum member the value named Value, an EventDelegate list the method
        // Value of the nearest object from there up to the root that has it, an object field "@Path" (a link's path from the root).
        static void Wire(GameObject root, string key, string value, PrefabSpec spec)
        {
            int dot = key.LastIndexOf('.');
            string name = key.Substring(dot + 1);
            GameObject go = Linked(root.transform, "/" + key.Substring(0, dot), typeof(GameObject), spec) as GameObject;
            if (go == null)
                return;
            if (name == "activeSelf")
            {
                go.SetActive(bool.Parse(value));
                return;
            }
            if (name == "localPosition")
            {
                go.transform.localPosition = ParseVector(value);
                return;
            }
            if (name == "enabled")
            {
                go.m_Components.OfType<Behaviour>().First().enabled = bool.Parse(value);
                return;
            }
            Component widget = go.m_Components.FirstOrDefault(w => w.GetType().GetField(name) != null);
            FieldInfo member = widget == null ? null : widget.GetType().GetField(name);
            MonoBehaviour target = null;
            for (Transform t = go.transform; t != null && target == null; t = t.parent)
                target = t.gameObject.m_Components.OfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(value) != null);
            if (member != null && member.FieldType.IsEnum)
                member.SetValue(widget, Enum.Parse(member.FieldType, value));
            else if (member != null && member.FieldType == typeof(Vector3))
                member.SetValue(widget, ParseVector(value));
            else if (member != null && member.FieldType == typeof(float))
                member.SetValue(widget, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
            else if (member != null && member.FieldType == typeof(List<EventDelegate>) && target != null)
                ((List<EventDelegate>)member.GetValue(widget)).Add(new EventDelegate(target, value));
            else if (member != null && value.StartsWith("@", StringComparison.Ordinal) && IsStandIn(member.DeclaringType))
                member.SetValue(widget, Linked(root.transform, "/" + value.Substring(1), member.FieldType, spec));
        }

        // "x,y,z" as the inspector shows a position.
        static Vector3 ParseVector(string value)
        {
            float[] v = value.Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
        }

        static bool IsStandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static bool IsObjectField(Type t)
        {
            if (t == typeof(GameObject) || t == typeof(Transform) || t == typeof(Component))
                return true;
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        }

        // Gives each null object field of an app component a child of owner (arrays and lists: N children under a holder
        // named after the field), as the prefab's own children would be; components on those children are filled in turn.
        // Linked fields ("Field = @Path") come after the component's others, so they may name a child of a later field.
        static void FillFields(GameObject owner, Component c, string prefix, PrefabSpec spec, int depth)
        {
            foreach (FieldInfo f in Engine.SerializedFields(c.GetType()).OrderBy(f => spec.Names.TryGetValue(prefix + f.Name, out string at) && at.StartsWith("@", StringComparison.Ordinal)))
            {
                if (IsStandIn(f.DeclaringType))
                    continue;
                Type ft = f.FieldType;
                object current = f.GetValue(c);
                string key = prefix + f.Name;
                int n;
                spec.Counts.TryGetValue(key, out n);
                if (IsObjectField(ft))
                {
                    // an app component that the object or one above it carries is that one, as the prefab wires it
                    Component above = IsStandIn(ft) || !typeof(Component).IsAssignableFrom(ft) ? null : Above(owner, ft);
                    string link;
                    if (current as Object == null && spec.Names.TryGetValue(key, out link) && link.StartsWith("@", StringComparison.Ordinal))
                        f.SetValue(c, Linked(c, link.Substring(1), ft, spec));
                    else if (current as Object == null)
                        f.SetValue(c, above != null ? above : MakeChild(owner, f.Name, ft, key, spec, depth));
                }
                else if (ft.IsArray && ft.GetArrayRank() == 1 && IsObjectField(ft.GetElementType()))
                {
                    Array existing = current as Array;
                    string link;
                    bool linked = spec.Names.TryGetValue(key, out link) && link.StartsWith("@", StringComparison.Ordinal);
                    if (existing == null || existing.Length == 0)
                    {
                        GameObject holder = linked ? null : MakeHolder(owner, f.Name);
                        Array arr = Array.CreateInstance(ft.GetElementType(), n);
                        for (int i = 0; i < n; i++)
                            arr.SetValue(linked ? Linked(c, Indexed(link.Substring(1), i), ft.GetElementType(), spec) : MakeChild(holder, ElementName(spec, key, f.Name, i), ft.GetElementType(), key, spec, depth), i);
                        f.SetValue(c, arr);
                    }
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsObjectField(ft.GetGenericArguments()[0]))
                {
                    IList list = current as IList;
                    if (list == null)
                    {
                        list = (IList)Activator.CreateInstance(ft);
                        f.SetValue(c, list);
                    }
                    if (list.Count == 0)
                    {
                        GameObject holder = MakeHolder(owner, f.Name);
                        for (int i = 0; i < n; i++)
                            list.Add(MakeChild(holder, ElementName(spec, key, f.Name, i), ft.GetGenericArguments()[0], key, spec, depth));
                    }
                }
            }
        }

        // The i-th child of an array or list field: "Field[i] = Name" (a number is read as one), else the field's name and i.
        static string ElementName(PrefabSpec spec, string key, string field, int i)
        {
            string name;
            int number;
            if (spec.Names.TryGetValue(key + "[" + i + "]", out name))
                return name;
            return spec.Counts.TryGetValue(key + "[" + i + "]", out number) ? number.ToString() : field + i;
        }

        // "Field = @Path": the field holds an object filled in before it, as prefab references do: Path starts at a field of
        // the same component (or of the root's, "/A"), goes on through fields of the components on that field's object ("A.B")
        // and down to named children ("A/Name"); "A[i]" is element i of an array field, and a name that no field has is a
        // named child of the object. An array field's element i takes the path from element i of the array it starts at.
        static Object Linked(Component c, string path, Type type, PrefabSpec spec)
        {
            GameObject go = c.gameObject;
            if (path.StartsWith("/", StringComparison.Ordinal))
            {
                while (go.transform.parent != null)
                    go = go.transform.parent.gameObject;
                path = path.Substring(1);
            }
            foreach (string step in path.Split('.'))
            {
                string[] names = step.Split('/');
                int bracket = names[0].IndexOf('[');
                int index = bracket > 0 ? int.Parse(names[0].Substring(bracket + 1).TrimEnd(']')) : -1;
                names[0] = bracket > 0 ? names[0].Substring(0, bracket) : names[0];
                Object value = null;
                foreach (Component holder in go.m_Components)
                {
                    foreach (FieldInfo f in Engine.SerializedFields(holder.GetType()))
                    {
                        if (f.Name == names[0] && value == null)
                            value = index < 0 ? f.GetValue(holder) as Object : f.GetValue(holder) is IList list && index < list.Count ? list[index] as Object : null;
                    }
                }
                Transform named = value == null ? go.transform.Find(names[0]) : null;
                if (named != null)
                    value = named.gameObject;
                go = value is Component comp ? comp.gameObject : value as GameObject;
                for (int i = 1; i < names.Length && go != null; i++)
                {
                    Transform child = go.transform.Find(names[i]);
                    go = child != null ? child.gameObject : null;
                }
                if (go == null)
                {
                    Debug.LogError("Prefab " + spec.Path + ": nothing filled in at @" + path);
                    return null;
                }
            }
            if (type == typeof(GameObject))
                return go;
            if (type == typeof(Transform) || type == typeof(Component))
                return go.transform;
            return go.GetComponent(type);
        }

        // The path "A/B" or "A.B" taken from element i of the array A: "A[i]/B".
        static string Indexed(string path, int i)
        {
            int end = path.IndexOfAny(new[] { '/', '.' }, path.StartsWith("/", StringComparison.Ordinal) ? 1 : 0);
            return path.Insert(end < 0 ? path.Length : end, "[" + i + "]");
        }

        static void AddComponents(GameObject go, string[] typeNames, PrefabSpec spec)
        {
            foreach (string typeName in typeNames ?? new string[0])
            {
                Type t = FindComponentType(typeName.Trim());
                if (t == null)
                    Debug.LogError("Prefab " + spec.Path + ": unknown component type " + typeName.Trim());
                else if (go.GetComponent(t) == null)
                    go.AddComponent(t);
            }
        }

        static Component Above(GameObject owner, Type type)
        {
            for (Transform t = owner.transform; t != null; t = t.parent)
            {
                Component found = t.gameObject.GetComponent(type);
                if (found != null)
                    return found;
            }
            return null;
        }

        static GameObject MakeHolder(GameObject owner, string name)
        {
            GameObject holder = new GameObject(name);
            holder.layer = owner.layer;
            holder.transform.SetParent(owner.transform, false);
            return holder;
        }

        static Object MakeChild(GameObject owner, string name, Type type, string key, PrefabSpec spec, int depth)
        {
            Transform declared = depth == 0 && spec.SubChildren.Exists(sub => sub.Key == "/" + name) ? owner.transform.Find(name) : null;
            string given;
            spec.Names.TryGetValue(key, out given);
            bool text = given != null && given.StartsWith("\"", StringComparison.Ordinal);
            GameObject child = declared != null ? declared.gameObject : MakeHolder(owner, given != null && !text ? given : name);
            string[] extra;
            spec.ChildComponents.TryGetValue(key, out extra);
            AddComponents(child, extra, spec);
            foreach (KeyValuePair<string, string[]> sub in spec.SubChildren)
            {
                if (sub.Key.StartsWith(key + "/", StringComparison.Ordinal))
                {
                    GameObject go = child;
                    foreach (string part in sub.Key.Substring(key.Length + 1).Split('/'))
                    {
                        Transform found = go.transform.Find(part);
                        go = found != null ? found.gameObject : MakeHolder(go, part);
                    }
                    AddComponents(go, sub.Value, spec);
                    spec.SubChildObjects.Add(new KeyValuePair<string, GameObject>(sub.Key, go));
                }
            }
            Object result = child;
            if (type == typeof(Transform) || type == typeof(Component))
                result = child.transform;
            else if (type != typeof(GameObject))
                result = child.GetComponent(type) ?? child.AddComponent(type);
            if (text && result is UILabel label)
                label.text = given.Trim('"');
            if (depth < MaxPrefabDepth)
            {
                foreach (Component c in child.m_Components.ToArray())
                {
                    if (!(c is Transform) && !IsStandIn(c.GetType()))
                        FillFields(child, c, key + ".", spec, depth + 1);
                }
            }
            return result;
        }

        static Type FindComponentType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found))
                return found;
            Type bySimpleName = null;
            foreach (Assembly a in AppAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
                        continue;
                    if (t.FullName == name)
                    {
                        found = t;
                        break;
                    }
                    if (t.Name == name && (bySimpleName == null || a.GetName().Name == "E"))
                        bySimpleName = t;
                }
                if (found != null)
                    break;
            }
            found = found ?? bySimpleName;
            if (found != null)
                s_Types[name] = found;
            return found;
        }
    }
}
