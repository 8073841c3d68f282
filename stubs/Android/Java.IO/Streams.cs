// Stands in for Java.IO's streams and Java.Net.URLConnection: file streams over the host's files.
using System.IO;

namespace Java.IO
{
    public class FileDescriptor : Java.Lang.Object { }

    public abstract class InputStream : Java.Lang.Object
    {
        protected Stream Inner;
        public int Read(byte[] buffer) { var n = Inner.Read(buffer, 0, buffer.Length); return n == 0 ? -1 : n; }
        public void Close() => Inner.Dispose();
    }

    public abstract class OutputStream : Java.Lang.Object
    {
        protected Stream Inner;
        public void Write(byte[] buffer, int offset, int count) => Inner.Write(buffer, offset, count);
        public void Close() => Inner.Dispose();
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(File file)
        {
            if (!System.IO.File.Exists(file.Path))
                throw new FileNotFoundException(file.Path);
            Inner = System.IO.File.OpenRead(file.Path);
        }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(File file) { Inner = System.IO.File.Create(file.Path); }
        /// <summary>
        /// The descriptor is ignored and every byte goes to Stream.Null, so nothing is written,
        /// unlike Java, which writes to the open descriptor.
        /// </summary>
        public FileOutputStream(FileDescriptor fd) { Inner = Stream.Null; }
    }
}

namespace Java.Net
{
    public static class URLConnection
    {
        public static string GuessContentTypeFromName(string fname)
        {
            switch (Path.GetExtension(fname)?.ToLowerInvariant())
            {
                case ".mp4": return "video/mp4";
                case ".m3u8": return "application/vnd.apple.mpegurl";
                case ".pdf": return "application/pdf";
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".png": return "image/png";
                default: return null;
            }
        }
    }
}
