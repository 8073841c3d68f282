// Stands in for the device the app is installed on: the hooks stubs/AndroidHost fills (data folder, assets,
// manifest values, resource names) and reads (the activities and the dialogs shown).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Android.Runtime
{
    public static class Host
    {
        public static string DataFolder = Path.Combine(Path.GetTempPath(), "android-host-data");
        public static string AssetsFolder = "Assets";
        public static string ResourcesFolder = "Resources";
        public static string PackageName = "app";
        public static string VersionName = "1.0";
        public static int VersionCode = 1;

        // Resource ids by kind ("layout", "id", "string", ...) and number, filled from the app's Resource class.
        public static readonly Dictionary<string, Dictionary<int, string>> ResourceNames = new Dictionary<string, Dictionary<int, string>>();
        // The same by kind and name: several names may share one number.
        static readonly Dictionary<string, int> ResourceIds = new Dictionary<string, int>();

        static Host() => RegisterResources(typeof(Android.Resource));

        // Reads the package name and versionName from an AndroidManifest.xml.
        public static void ReadManifest(string path)
        {
            var root = XDocument.Load(path).Root;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            PackageName = (string)root.Attribute("package") ?? PackageName;
            VersionName = (string)root.Attribute(android + "versionName") ?? VersionName;
            VersionCode = int.TryParse((string)root.Attribute(android + "versionCode"), out var code) ? code : VersionCode;
        }

        // Fills ResourceNames from the nested classes (Layout, Id, String...) of the app's Resource class.
        public static void RegisterResources(Type resource)
        {
            foreach (var kind in resource.GetNestedTypes())
            {
                var names = ResourceNames.TryGetValue(kind.Name.ToLowerInvariant(), out var n) ? n : ResourceNames[kind.Name.ToLowerInvariant()] = new Dictionary<int, string>();
                foreach (var field in kind.GetFields())
                {
                    if (field.FieldType == typeof(int) && field.IsStatic)
                    {
                        names[(int)field.GetValue(null)] = field.Name;
                        ResourceIds[kind.Name.ToLowerInvariant() + "/" + field.Name] = (int)field.GetValue(null);
                    }
                }
            }
        }

        public static string ResourceName(string kind, int id) =>
            ResourceNames.TryGetValue(kind, out var names) && names.TryGetValue(id, out var name) ? name : null;

        public static int ResourceId(string kind, string name)
        {
            return ResourceIds.TryGetValue(kind + "/" + name, out var id) ? id : 0;
        }
    }
}
