// Stands in for the MvvmCross File plugin's file store: IMvxFileStore and IMvxFileStoreAsync over a
// root folder on disk.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace MvvmCross.Plugins.File
{
    public class MvxFileStore : IMvxFileStore, IMvxFileStoreAsync
    {
        private readonly string _rootFolder;

        public MvxFileStore(string rootFolder)
        {
            _rootFolder = rootFolder;
        }

        public string NativePath(string path)
        {
            return Path.Combine(_rootFolder, path);
        }

        public bool Exists(string path)
        {
            return System.IO.File.Exists(NativePath(path));
        }

        public bool TryReadBinaryFile(string path, out byte[] contents)
        {
            var fullPath = NativePath(path);
            if (!System.IO.File.Exists(fullPath))
            {
                contents = null;
                return false;
            }

            contents = System.IO.File.ReadAllBytes(fullPath);
            return true;
        }

        public void WriteFile(string path, IEnumerable<byte> contents)
        {
            System.IO.File.WriteAllBytes(NativePath(path), contents.ToArray());
        }

        public Task WriteFileAsync(string path, IEnumerable<byte> contents)
        {
            return System.IO.File.WriteAllBytesAsync(NativePath(path), contents.ToArray());
        }

        public void DeleteFile(string path)
        {
            System.IO.File.Delete(NativePath(path));
        }

        public void EnsureFolderExists(string folderPath)
        {
            Directory.CreateDirectory(NativePath(folderPath));
        }

        /// <summary>
        /// Full paths of the files in the folder; none when it does not exist.
        /// </summary>
        public IEnumerable<string> GetFilesIn(string folderPath)
        {
            var fullPath = NativePath(folderPath);
            return Directory.Exists(fullPath) ? Directory.GetFiles(fullPath) : Enumerable.Empty<string>();
        }

        public string PathCombine(string items0, string items1)
        {
            return Path.Combine(items0, items1);
        }
    }
}
