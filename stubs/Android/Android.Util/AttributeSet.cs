// Stands in for Android.Util.IAttributeSet: the attributes of one element of a layout file, as the
// inflater read them; Attributes applies the common android: ones to a new view.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Runtime;
using Android.Views;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    public class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
        readonly List<XAttribute> attributes;

        public XmlAttributeSet(XElement element)
        {
            Element = element;
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        public XElement Element { get; }
        public int AttributeCount => attributes.Count;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;

        // A null namespace matches the name in any namespace.
        public string GetAttributeValue(string namespaceUri, string name) =>
            attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
    }

    internal static class Attributes
    {
        internal static string Get(IAttributeSet attrs, string name) => attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, name);

        internal static void Apply(View view, IAttributeSet attrs)
        {
            var id = Get(attrs, "id");
            if (id != null)
                view.Id = ResourceId(id);
            switch (Get(attrs, "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
            }
            if (Get(attrs, "enabled") == "false")
                view.Enabled = false;
            var tag = Get(attrs, "tag");
            if (tag != null)
                view.Tag = tag;
        }

        // "@+id/name", "@id/name", "@string/name" give the id the app's Resource class holds for the name.
        internal static int ResourceId(string reference)
        {
            var slash = reference.IndexOf('/');
            if (!reference.StartsWith("@") || slash < 0)
                return 0;
            var kind = reference.Substring(1, slash - 1).TrimStart('+');
            return Host.ResourceId(kind, reference.Substring(slash + 1));
        }

        // "match_parent", "wrap_content" or a dimension such as "12dp" (density 1, so dp and sp are pixels).
        internal static int Size(string value)
        {
            switch (value)
            {
                case null: case "wrap_content": return ViewGroup.LayoutParams.WrapContent;
                case "match_parent": case "fill_parent": return ViewGroup.LayoutParams.MatchParent;
            }
            var digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            return float.TryParse(digits, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var size) ? (int)size : 0;
        }

        // A literal text, or the text of an @string reference.
        internal static string Text(Android.Content.Context context, IAttributeSet attrs, string name)
        {
            var value = Get(attrs, name);
            if (value != null && value.StartsWith("@string/"))
                return context.GetString(ResourceId(value));
            return value;
        }
    }
}
