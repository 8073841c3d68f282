// Stands in for Android.Resource and Android.Manifest: the framework's own resource ids and permission names.
namespace Android
{
    /// <summary>
    /// Holds only a handful of framework ids, where Android.Resource has hundreds; Host registers
    /// these nested classes under the kinds id, attribute and layout.
    /// </summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 0x0102002c;
            public const int Content = 0x01020002;
            public const int Text1 = 0x01020014;
            public const int Button1 = 0x01020019;
            public const int Button2 = 0x0102001a;
            public const int Button3 = 0x0102001b;
        }

        public sealed class Attribute
        {
            public const int StateEnabled = 0x0101009e;
            public const int StateFocused = 0x0101009c;
            public const int StatePressed = 0x010100a7;
            public const int TextColor = 0x01010098;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
            public const string Camera = "android.permission.CAMERA";
        }
    }
}
