// Stands in for Plugin.Media (CrossMedia and its abstractions): the device has no camera, so taking a photo
// gives nothing, as when the user cancels; its gallery is the Pictures folder (SpecialFolder.MyPictures), and
// picking gives a copy of its newest file (nothing when it holds none).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public bool SaveMetaData { get; set; } = true;
    }

    public class StoreCameraMediaOptions : PickMediaOptions
    {
    }

    public sealed class MediaFile : IDisposable
    {
        public MediaFile(string path) { Path = path; }
        public string Path { get; }
        public void Dispose() { }
    }

    public interface IMedia
    {
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new NoMedia();

        class NoMedia : IMedia
        {
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
            {
                var gallery = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
                var newest = gallery.Exists ? gallery.GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault() : null;
                return Task.FromResult(newest == null ? null : new MediaFile(newest.CopyTo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + newest.Extension)).FullName));
            }
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult<MediaFile>(null);
        }
    }
}
