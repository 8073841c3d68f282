/*
 * Abstracts platform file-system queries: download and personal directory paths, a file's last
 * update time and the write-storage permission check.
 */
namespace CYRINO.Health.Core.Interfaces
{
    public interface IDirectoryService
    {
        string GetDownloadDirectory();
        System.DateTime GetFileLastUpdateDateTime(string path);
        bool CheckWriteExternalStoragePermission();
        string GetPersonalDirectory();
    }
}
