/*
 * Abstracts downloading and keeping files by URL: UrlToFilePath maps a URL to its local path, and
 * the existence, validity, delete and save members work on URLs or paths, with age limits given in
 * days.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Interfaces
{
    public interface IDownloadFileService
    {
        Task<bool> DownloadFileAsync(string url);
        bool IsFileExists(string url);
        void DeleteOldFiles(int maxDays, FileExtensions extension);
        void DeleteOldFile(string url);
        void SaveFile(string path, byte[] bytes);
        bool IsFileValid(string path, int maxDays);
        string UrlToFilePath(string url);
        bool CheckWriteExternalStoragePermission();
    }
}
