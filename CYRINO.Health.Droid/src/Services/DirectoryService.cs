/*
 * Answers file-system questions on Android: where the public Downloads folder and the personal
 * folder are, when a file was last written (in UTC), and whether external storage may be written.
 */
using CYRINO.Health.Core.Interfaces;
using System;
using System.Collections.Generic;
using Android.OS;
using System.IO;

namespace CYRINO.Health.Droid.Services
{
    public class DirectoryService : IDirectoryService
    {
        public string GetDownloadDirectory()
        {
            return Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
        }

        public DateTime GetFileLastUpdateDateTime(string path)
        {
            return File.GetLastWriteTimeUtc(path);
        }

        public bool CheckWriteExternalStoragePermission()
        {
            var checker = new SelfPermissionChecker();
            var permissions = new List<string>
            {
                Android.Manifest.Permission.WriteExternalStorage
            };
            // On API 23 or later, when the permission is missing, this returns false and asks for
            // it; the answer comes back later under the WriteToExternalStorage request code.
            return checker.CheckAndRequestSelfPermission(permissions, (int)PermissionType.WriteToExternalStorage);
        }

        public string GetPersonalDirectory()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        }
    }
}
