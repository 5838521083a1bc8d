// Stand-in for Unity's Resources (files under <output>/Resources), TextAsset, PlayerPrefs (a JSON file) and JsonUtility (via Newtonsoft).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_Text;

        internal TextAsset(string text)
        {
            m_Text = text;
        }

        public string text { get { return m_Text; } }
    }

    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        static Object Load(string path, Type type)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string f in Files(dir))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                {
                    Object o = FromFile(f, type);
                    if (o != null)
                    {
                        return o;
                    }
                }
            }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            List<Object> list = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
            {
                foreach (string f in Files(dir))
                {
                    Object o = FromFile(f, typeof(Object));
                    if (o != null)
                    {
                        list.Add(o);
                    }
                }
            }
            return list.ToArray();
        }

        static string[] Files(string dir)
        {
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object o = null;
            if (ext == ".json" || ext == ".txt")
            {
                o = new TextAsset(File.ReadAllText(file));
            }
            else if (ext == ".png" || ext == ".jpg")
            {
                // The image file is never read: each .png or .jpg becomes a new 4 by 4 Texture2D
                // named after the file. Unlike Unity, only .json and .txt load as TextAsset, and
                // every other extension gives null.
                o = new Texture2D(4, 4);
            }
            if (o == null || !type.IsInstanceOfType(o))
            {
                return null;
            }
            o.name = Path.GetFileNameWithoutExtension(file);
            return o;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>
        /// Unity has no such member. A null path or a missing file leaves the prefs empty, and the
        /// path is kept for Save.
        /// </summary>
        internal static void Load(string path)
        {
            file = path;
            values = new Dictionary<string, string>();
            if (path != null && File.Exists(path))
            {
                JsonSerializerSettings s = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
                values = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path), s) ?? values;
            }
        }

        // Only strings are ever set, so no int key exists.
        public static int GetInt(string key, int defaultValue)
        {
            return defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value ?? "";
        }

        /// <summary>
        /// Unity also saves prefs on quit. Here prefs are written only when Save is called and Load
        /// was given a path.
        /// </summary>
        public static void Save()
        {
            if (file != null)
            {
                File.WriteAllText(file, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }
    }

    public static class JsonUtility
    {
        // Unity's rules: public or [SerializeField] instance fields, base class fields first, no properties.
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> list = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    int at = 0;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                            && Serializable(f.FieldType)
                            && !list.Exists(m => m.Name == f.Name))
                        {
                            list.Insert(at++, f);
                        }
                    }
                }
                return list;
            }

            static bool Serializable(Type t)
            {
                if (t.IsArray)
                {
                    t = t.GetElementType();
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    t = t.GetGenericArguments()[0];
                }
#pragma warning disable SYSLIB0050
                return t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.IsValueType && !t.IsGenericType)
                    || (t.IsClass && t.IsSerializable && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t));
#pragma warning restore SYSLIB0050
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None
        };

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json.TrimStart('\uFEFF'), settings);
        }

        public static string ToJson(object obj)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, settings);
        }
    }
}
