// Stands in for Android.Content.Res.Resources: values read from the app's Resources/values/*.xml files
// (strings, colors, dimensions, integers, booleans) by the name the app's Resource class gives an id.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        public static Resources System => Instance;
        Dictionary<string, string> values;

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();

        // The value of <kind name="name"> in the values files, e.g. ("string", "app_name").
        string Value(string kind, int id)
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                var folder = Path.Combine(Host.ResourcesFolder, "values");
                if (Directory.Exists(folder))
                    foreach (var file in Directory.GetFiles(folder, "*.xml"))
                        foreach (var e in XDocument.Load(file).Root.Elements())
                            values[(e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName) + "/" + (string)e.Attribute("name")] = e.Value;
            }
            var name = Host.ResourceName(kind, id);
            if (name == null)
                throw new NotFoundException($"Resource ID #0x{id:x}");
            // A name the values files lack gives the name itself here, where Android throws
            // Resources.NotFoundException.
            return values.TryGetValue(kind + "/" + name, out var value) ? Resolve(value) : name;
        }

        string Resolve(string value)
        {
            if (value.StartsWith("@") && value.Contains("/"))
            {
                var kind = value.Substring(1, value.IndexOf('/') - 1);
                return Value(kind, Host.ResourceId(kind, value.Substring(value.IndexOf('/') + 1)));
            }
            return value;
        }

        public string GetString(int id) => Value("string", id);
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => string.Format(GetString(id), formatArgs);
        public int GetInteger(int id) => int.Parse(Value("integer", id), CultureInfo.InvariantCulture);
        public bool GetBoolean(int id) => bool.Parse(Value("bool", id));
        public int GetColor(int id) => Android.Graphics.Color.ParseColor(Value("color", id)).ToArgb();
        public int GetColor(int id, Theme theme) => GetColor(id);
        /// <summary>
        /// Every unit, px included, is scaled by Density here; Android leaves px as it is and
        /// scales sp by the font scale.
        /// </summary>
        public float GetDimension(int id) => float.Parse(new string(Value("dimen", id).TrimEnd('p', 'x', 'd', 's', 'i', 'm').ToCharArray()), CultureInfo.InvariantCulture) * DisplayMetrics.Density;
        public int GetDimensionPixelSize(int id) => (int)GetDimension(id);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Android.Graphics.Drawables.ResourceDrawable.FromResource(id);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);

        public class NotFoundException : System.Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public int GetIdentifier(string name, string defType, string defPackage) => Host.ResourceId(defType == "attr" ? "attribute" : defType, name);

        public class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(Instance, set, attrs);
            /// <summary>
            /// Always false here, so no theme attribute resolves; Android looks the attribute up in
            /// the theme.
            /// </summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs) => false;
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }
}
