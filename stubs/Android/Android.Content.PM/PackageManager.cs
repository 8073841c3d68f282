// Stands in for Android.Content.PM.PackageManager and PackageInfo: the installed package is the one the
// host read from the app's manifest; beside it, a PDF viewer.
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Host.PackageName)
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = Host.VersionName, VersionCode = Host.VersionCode };
        }

        // Installed are the app itself and a PDF viewer, as a phone has: a launcher query finds the app, a view of a
        // PDF finds the viewer, any other finds nothing.
        public virtual IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) =>
            intent.Action == Intent.ActionMain && intent.Categories.Contains(Intent.CategoryLauncher) ? Found(Host.PackageName)
                : intent.Action == Intent.ActionView && intent.Type == "application/pdf" ? Found("pdf.viewer")
                : new List<ResolveInfo>();

        static IList<ResolveInfo> Found(string packageName) =>
            new List<ResolveInfo> { new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = packageName } } };

        public virtual Intent GetLaunchIntentForPackage(string packageName) =>
            packageName == Host.PackageName ? new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetPackage(packageName) : null;

        public class NameNotFoundException : System.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    [System.Flags]
    public enum PackageInfoFlags { Activities = 1, MetaData = 128 }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string Name { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }
}
