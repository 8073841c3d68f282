// Stands in for Android.Net.Uri: a parsed URI string.
namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);
        public static string Encode(string s) => System.Uri.EscapeDataString(s ?? "");
        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);
        /// <summary>
        /// The parts are joined as given; Android's FromParts encodes the scheme-specific part and
        /// the fragment.
        /// </summary>
        public static Uri FromParts(string scheme, string ssp, string fragment) => new StringUri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));

        public abstract string Scheme { get; }
        public abstract string Host { get; }
        public abstract string Path { get; }
        /// <summary>
        /// This is everything after the first colon, fragment included; Android's version stops
        /// before the '#'.
        /// </summary>
        public string EncodedSchemeSpecificPart => ToString().Substring(ToString().IndexOf(':') + 1);
        public abstract string GetQueryParameter(string key);

        sealed class StringUri : Uri
        {
            readonly string text;
            readonly System.Uri uri;

            public StringUri(string text)
            {
                this.text = text;
                System.Uri.TryCreate(text, System.UriKind.Absolute, out uri);
            }

            public override string Scheme => uri?.Scheme ?? (text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null);
            public override string Host => uri?.Host;
            public override string Path => uri?.AbsolutePath ?? text;

            public override string GetQueryParameter(string key)
            {
                if (uri == null)
                    return null;
                foreach (var part in uri.Query.TrimStart('?').Split('&'))
                {
                    var eq = part.IndexOf('=');
                    if (eq > 0 && System.Uri.UnescapeDataString(part.Substring(0, eq)) == key)
                        return System.Uri.UnescapeDataString(part.Substring(eq + 1));
                }
                return null;
            }

            public override string ToString() => text;
        }
    }
}
