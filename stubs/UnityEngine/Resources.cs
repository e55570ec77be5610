// Stand-in for Unity's UnityEngine.Resources: prefabs read from src/Resources/<path>.prefab (component type names, then "Field = N" lines
// and "Field: Type, Type" lines for components that a field's child object carries besides the field's own type),
// built once into a template object outside the scene; image paths give a placeholder Texture2D.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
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

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        // ---- prefabs ----

        // The assemblies of the running app: those of the load context the engine itself is loaded in.
        static IEnumerable<Assembly> AppAssemblies()
        {
            AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(typeof(Object).Assembly);
            return context != null ? context.Assemblies : AppDomain.CurrentDomain.GetAssemblies();
        }

        static GameObject BuildPrefab(string path, string file)
        {
            List<string> typeNames = new List<string>();
            Dictionary<string, int> counts = new Dictionary<string, int>();
            Dictionary<string, string[]> childComponents = new Dictionary<string, string[]>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal) || line.StartsWith("//", StringComparison.Ordinal))
                    continue;
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    // "Field: Type, Type": components the field's child object carries as well
                    childComponents[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    int n;
                    if (int.TryParse(line.Substring(eq + 1).Trim(), out n))
                        counts[line.Substring(0, eq).Trim()] = n;
                    else
                        Debug.LogError("Prefab " + path + ": bad line '" + line + "'");
                    continue;
                }
                typeNames.Add(line);
            }

            Engine.TemplateDepth++;
            try
            {
                GameObject go = new GameObject(Path.GetFileName(path));
                foreach (string typeName in typeNames)
                {
                    Type t = FindComponentType(typeName);
                    if (t == null)
                    {
                        Debug.LogError("Prefab " + path + ": unknown component type " + typeName);
                        continue;
                    }
                    if (go.GetComponent(t) == null || go.GetComponent(t).GetType() != t)
                        go.AddComponent(t);
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is Transform) && !IsStandIn(c.GetType()))
                        FillFields(go, c, counts, childComponents, path);
                }
                return go;
            }
            finally
            {
                Engine.TemplateDepth--;
            }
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

        static void FillFields(GameObject root, Component c, Dictionary<string, int> counts, Dictionary<string, string[]> childComponents, string path)
        {
            foreach (FieldInfo f in Engine.SerializedFields(c.GetType()))
            {
                if (IsStandIn(f.DeclaringType))
                    continue;
                Type ft = f.FieldType;
                object current = f.GetValue(c);
                int n;
                counts.TryGetValue(f.Name, out n);
                string[] extra;
                childComponents.TryGetValue(f.Name, out extra);
                if (IsObjectField(ft))
                {
                    if (current as Object == null)
                        f.SetValue(c, MakeChild(root, f.Name, ft, extra, path));
                }
                else if (ft.IsArray && ft.GetArrayRank() == 1 && IsObjectField(ft.GetElementType()))
                {
                    Array existing = current as Array;
                    if (existing == null || existing.Length == 0)
                    {
                        Array arr = Array.CreateInstance(ft.GetElementType(), n);
                        for (int i = 0; i < n; i++)
                            arr.SetValue(MakeChild(root, f.Name + i, ft.GetElementType(), extra, path), i);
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
                        for (int i = 0; i < n; i++)
                            list.Add(MakeChild(root, f.Name + i, ft.GetGenericArguments()[0], extra, path));
                    }
                }
            }
        }

        static Object MakeChild(GameObject root, string name, Type type, string[] extra, string path)
        {
            GameObject child = new GameObject(name);
            child.layer = root.layer;
            child.transform.SetParent(root.transform, false);
            foreach (string typeName in extra ?? new string[0])
            {
                Type t = FindComponentType(typeName.Trim());
                if (t == null)
                    Debug.LogError("Prefab " + path + ": unknown component type " + typeName.Trim());
                else if (child.GetComponent(t) == null)
                    child.AddComponent(t);
            }
            if (type == typeof(GameObject))
                return child;
            if (type == typeof(Transform) || type == typeof(Component))
                return child.transform;
            return child.GetComponent(type) ?? child.AddComponent(type);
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
