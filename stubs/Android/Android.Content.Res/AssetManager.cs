// Stands in for Android.Content.Res.AssetManager: assets are files under Android.Runtime.Host.AssetsFolder.
using System.IO;
using Android.Runtime;

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        public Stream Open(string fileName)
        {
            var path = Path.Combine(Host.AssetsFolder, fileName);
            return File.Exists(path) ? File.OpenRead(path) : throw new Java.IO.FileNotFoundException(fileName);
        }

        public string[] List(string path)
        {
            var folder = Path.Combine(Host.AssetsFolder, path);
            if (!Directory.Exists(folder))
                return new string[0];
            return System.Array.ConvertAll(Directory.GetFileSystemEntries(folder), Path.GetFileName);
        }
    }
}
