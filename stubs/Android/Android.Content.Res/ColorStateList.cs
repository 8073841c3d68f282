// Stands in for Android.Content.Res.ColorStateList and TypedArray.
using System;

namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        readonly int[] colors;

        /// <summary>
        /// The states are ignored here, so DefaultColor is always the last color; in Android the
        /// states decide which color is the default.
        /// </summary>
        public ColorStateList(int[][] states, int[] colors) { this.colors = colors; }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
        public int DefaultColor => colors.Length > 0 ? colors[colors.Length - 1] : 0;
    }
}

namespace Android.Content.Res
{
    // The values a layout element gives for the asked attributes (index i is the attribute id attrs[i], found
    // by the name the app's Resource.Attribute class or Android.Resource.Attribute gives it).
    public class TypedArray : Java.Lang.Object
    {
        readonly string[] values;
        readonly Resources resources;

        internal TypedArray(Resources resources, Android.Util.IAttributeSet set, int[] attrs)
        {
            this.resources = resources;
            values = new string[attrs?.Length ?? 0];
            for (var i = 0; i < values.Length && set != null; i++)
            {
                var name = Android.Runtime.Host.ResourceName("attribute", attrs[i]);
                if (name != null)
                    values[i] = set.GetAttributeValue(null, name) ?? set.GetAttributeValue(null, char.ToLowerInvariant(name[0]) + name.Substring(1));
            }
        }

        public int Length() => values.Length;
        public bool HasValue(int index) => values[index] != null;
        public string GetString(int index) => values[index] == null ? null : Resolve(values[index], "string", resources.GetString);
        public bool GetBoolean(int index, bool defValue) => values[index] == null ? defValue : values[index] == "true";
        public int GetInt(int index, int defValue) => int.TryParse(values[index], out var v) ? v : defValue;
        public int GetInteger(int index, int defValue) => GetInt(index, defValue);
        public float GetFloat(int index, float defValue) => float.TryParse(values[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : defValue;
        public int GetColor(int index, int defValue) => values[index] == null ? defValue : Resolve(values[index], "color", resources.GetColor, s => Android.Graphics.Color.ParseColor(s).ToArgb());
        public float GetDimension(int index, float defValue) => values[index] == null ? defValue : Resolve(values[index], "dimen", resources.GetDimension, s => Android.Util.Attributes.Size(s));
        /// <summary>
        /// The cast truncates, so 12.7 gives 12; Android rounds such a size to the nearest pixel,
        /// giving 13.
        /// </summary>
        public int GetDimensionPixelSize(int index, int defValue) => (int)GetDimension(index, defValue);
        public int GetResourceId(int index, int defValue) => values[index] != null && values[index].StartsWith("@") ? Android.Util.Attributes.ResourceId(values[index]) : defValue;
        /// <summary>
        /// Does nothing here; Android returns the array for reuse and throws if it is recycled
        /// twice.
        /// </summary>
        public void Recycle() { }

        static T Resolve<T>(string value, string kind, System.Func<int, T> lookup, System.Func<string, T> literal = null) =>
            value.StartsWith("@" + kind + "/") ? lookup(Android.Util.Attributes.ResourceId(value)) : literal != null ? literal(value) : (T)(object)value;
    }
}
