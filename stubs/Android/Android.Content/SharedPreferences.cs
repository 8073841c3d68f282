// Stands in for Android.Content.ISharedPreferences and its editor: values kept in an XML file under
// Host.DataFolder/shared_prefs, written on Apply or Commit.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        long GetLong(string key, long defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        void Apply();
        bool Commit();
    }

    internal class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        static readonly Dictionary<string, SharedPreferences> opened = new Dictionary<string, SharedPreferences>();
        readonly string path;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        readonly Dictionary<string, string> pending = new Dictionary<string, string>();
        bool clear;

        SharedPreferences(string name)
        {
            path = Path.Combine(Host.DataFolder, "shared_prefs", name + ".xml");
            if (File.Exists(path))
                foreach (var e in XDocument.Load(path).Root.Elements())
                    values[(string)e.Attribute("name")] = e.Value;
        }

        public static SharedPreferences Open(string name)
        {
            lock (opened)
                return opened.TryGetValue(name, out var p) ? p : opened[name] = new SharedPreferences(name);
        }

        public bool Contains(string key) => values.ContainsKey(key);
        public string GetString(string key, string defValue) => values.TryGetValue(key, out var v) ? v : defValue;
        public int GetInt(string key, int defValue) => values.TryGetValue(key, out var v) ? int.Parse(v) : defValue;
        public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var v) ? bool.Parse(v) : defValue;
        public long GetLong(string key, long defValue) => values.TryGetValue(key, out var v) ? long.Parse(v) : defValue;
        /// <summary>
        /// Gives the object itself, so every editor shares one pending set; Android returns a new
        /// editor on each call.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        public ISharedPreferencesEditor PutString(string key, string value) { pending[key] = value; return this; }
        public ISharedPreferencesEditor PutInt(string key, int value) { pending[key] = value.ToString(); return this; }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) { pending[key] = value.ToString(); return this; }
        public ISharedPreferencesEditor PutLong(string key, long value) { pending[key] = value.ToString(); return this; }
        public ISharedPreferencesEditor Remove(string key) { pending[key] = null; return this; }
        public ISharedPreferencesEditor Clear() { clear = true; return this; }

        /// <summary>
        /// Writes the file before returning; Android's Apply updates memory at once and writes to
        /// disk in the background.
        /// </summary>
        public void Apply() => Commit();

        public bool Commit()
        {
            if (clear)
                values.Clear();
            foreach (var p in pending)
                if (p.Value == null) values.Remove(p.Key); else values[p.Key] = p.Value;
            pending.Clear();
            clear = false;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Every value is saved as a string element; Android writes int, boolean and long
            // values as elements of their own type.
            new XElement("map", values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value))).Save(path);
            return true;
        }
    }
}
