// Stands in for MvvmCross.Plugins.File.IMvxFileStore and IMvxFileStoreAsync: files under the app's
// folder. A relative path is taken under that folder; an absolute path is used as it is.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MvvmCross.Plugins.File
{
    public interface IMvxFileStore
    {
        bool Exists(string path);

        bool TryReadBinaryFile(string path, out byte[] contents);

        void WriteFile(string path, IEnumerable<byte> contents);

        void DeleteFile(string path);

        void EnsureFolderExists(string folderPath);

        IEnumerable<string> GetFilesIn(string folderPath);

        string PathCombine(string items0, string items1);

        string NativePath(string path);
    }

    public interface IMvxFileStoreAsync
    {
        Task WriteFileAsync(string path, IEnumerable<byte> contents);
    }
}
