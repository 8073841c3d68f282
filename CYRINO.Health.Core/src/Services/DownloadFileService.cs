/*
 * Downloads files by URL into the app's download directory and manages them there. Each URL maps
 * to one local path through UrlToFilePath, which SaveFile, IsFileExists, IsFileValid and
 * DeleteOldFile all use, so a file saved by DownloadFileAsync is found by the others. Age checks
 * count whole days between the directory service's last-update time and the current UTC time.
 * Download and per-file cleanup errors are shown as toasts rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;

namespace CYRINO.Health.Core.Services
{
    public class DownloadFileService : IDownloadFileService
    {
        private readonly IMvxFileStore _mvxFileStore;
        private readonly IDirectoryService _directoryService;
        private readonly IToastHelper _toastHelper;
        private const string LifeTimePrefix = "lifetime_";

        public DownloadFileService(
            IMvxFileStore mvxFileStore,
            IDirectoryService directoryService,
            IToastHelper toastHelper)
        {
            _mvxFileStore = mvxFileStore;
            _directoryService = directoryService;
            _toastHelper = toastHelper;
        }

        public async Task<bool> DownloadFileAsync(string url)
        {
            try
            {
                // The web worker is resolved from the MvvmCross container on every call rather
                // than injected.
                var bytes = await Mvx.Resolve<IWebWorker>().DownloadDataAsync(url).ConfigureAwait(false);

                // A null or empty body counts as failure, and nothing is written.
                if (bytes == null || !bytes.Any())
                {
                    return false;
                }

                SaveFile(url, bytes);
                return true;
            }
            catch (Exception exception)
            {
                // Any exception, including one from SaveFile, ends as a toast and a false result.
                _toastHelper.ShowMessage(exception.Message, ToastType.Default);
                return false;
            }
        }

        public string UrlToFilePath(string url)
        {
            // Only the last path segment is kept, so a URL ending in /docs/report.pdf becomes
            // lifetime_report.pdf, and two URLs with the same last segment share one file.
            var fileName = $"{LifeTimePrefix}{Path.GetFileName(url) ?? url}";
            string directory = _directoryService.GetDownloadDirectory();
            return Path.Combine(directory, fileName);
        }

        public bool IsFileExists(string url)
        {
            var filePath = UrlToFilePath(url);
            return _mvxFileStore.Exists(filePath);

        }

        public void DeleteOldFiles(int maxDays, FileExtensions extension)
        {
            foreach (var file in _mvxFileStore.GetFilesIn(_directoryService.GetDownloadDirectory()).Where(t => t.EndsWith(EnumHelper.Display(extension))))
            {
                try
                {
                    var fileDate = _directoryService.GetFileLastUpdateDateTime(file);
                    // Days is the whole-day part of the span. With maxDays 7, a file 7 days 23
                    // hours old gives 7 and is kept, while one 8 days old gives 8 and is deleted.
                    var deltaDays = (DateTime.UtcNow - fileDate).Days;

                    if (deltaDays > maxDays)
                    {
                        _mvxFileStore.DeleteFile(file);
                    }                   
                }
                catch (Exception ex)
                {
                    // A failure on one file is reported, and the loop moves on to the next file.
                    _toastHelper.ShowMessage($"Deleting old files error. {ex.Message}", ToastType.Default);
                }
            }
        }

        public void DeleteOldFile(string url)
        {
            string filePath;
            filePath = UrlToFilePath(url);
            _mvxFileStore.DeleteFile(filePath);
        }

        public void SaveFile(string url, byte[] bytes)
        {
            string filePath;
            filePath = UrlToFilePath(url);
            _mvxFileStore.WriteFile(filePath, bytes);
        }

        public bool IsFileValid(string url, int maxDays)
        {
            byte[] bytes;
            string filePath;

            filePath = UrlToFilePath(url);

            _mvxFileStore.TryReadBinaryFile(filePath, out bytes);

            var fileDate = _directoryService.GetFileLastUpdateDateTime(filePath);
            var deltaDate = DateTime.UtcNow - fileDate;
            var isNewBie = deltaDate.Days <= maxDays;

            // When bytes is null, bytes?.Length is null and null != 0 is true, so only an empty
            // array fails the content test. The age test uses <=, matching DeleteOldFiles, which
            // removes a file only when it is older than maxDays.
            return bytes?.Length != 0 && isNewBie;
        }

        [Obsolete("todo remove")]
        public bool CheckWriteExternalStoragePermission()
        {
            return _directoryService.CheckWriteExternalStoragePermission();
        }
    }
}
