// Stands in for Android.Util.Base64.
namespace Android.Util
{
    [System.Flags]
    public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2, UrlSafe = 8 }

    /// <summary>
    /// Flags are ignored by both methods here; on Android they set line wrapping, padding and the
    /// URL-safe alphabet.
    /// </summary>
    public static class Base64
    {
        public static string EncodeToString(byte[] input, Base64Flags flags) => System.Convert.ToBase64String(input);
        public static byte[] Decode(string str, Base64Flags flags) => System.Convert.FromBase64String(str);
    }
}
