// Stands in for Android.OS.Build, BuildVersionCodes, Environment and Debug: an Android 9 (API 28) device
// whose public folders are under Host.DataFolder/external.
using System.IO;
using Android.Runtime;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        JellyBean = 16, JellyBeanMr1 = 17, JellyBeanMr2 = 18, Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22,
        M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28,
    }

    public static class Build
    {
        public static string Model => "Host";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
            public static string Release => "9";
        }
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => Folder(type);

        static Java.IO.File Folder(string name)
        {
            var path = Path.Combine(Host.DataFolder, "external", name);
            // The folder is made on every call; Android may give a public directory that does not
            // exist yet.
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }

    public static class Debug
    {
        public static void GetMemoryInfo(MemoryInfo memoryInfo) =>
            memoryInfo.TotalPss = (int)(System.GC.GetTotalMemory(false) / 1024);

        public class MemoryInfo : Java.Lang.Object
        {
            public int TotalPss { get; set; }
        }
    }

    public class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; private set; }
        public void Cancel() => IsCanceled = true;
    }
}
