/*
 * Opens a downloaded PDF in an outside viewer app and reports the outcome as a PdfStatusResult
 * instead of throwing. OpenFile turns the URL into a local file path through the download service,
 * builds a view intent on the current top activity and returns NoPdfReader when no installed app
 * can handle it. ShowSnackBar lets the user install a reader through the application manager.
 * CheckWriteExternalStoragePermission checks storage write permission and requests it if needed.
 */
using Android.App;
using Android.Content;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using static CYRINO.Health.Core.Resources.AppRes;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MvvmCross.Platform.Droid.Platform;
using System;
using Android.OS;
using Android.Support.V4.Content;
using Java.IO;
using CYRINO.Health.Droid.Services;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Infrastructure
{
    public class PdfOpener : IPdfOpener
    {
        private readonly IMvxAndroidCurrentTopActivity _mvxAndroidCurrentTopActivity;
        private readonly IDialogHelper _dialogHelper;
        private readonly IDownloadFileService _downloadFileService;
        private readonly IApplicationManager _applicationManager;

        public PdfOpener(IMvxAndroidCurrentTopActivity mvxAndroidCurrentTopActivity, IDialogHelper dialogHelper, IDownloadFileService downloadFileService, IApplicationManager applicationManager)
        {
            _mvxAndroidCurrentTopActivity = mvxAndroidCurrentTopActivity;
            _dialogHelper = dialogHelper;
            _downloadFileService = downloadFileService;
            _applicationManager = applicationManager;
        }

        /// <summary>
        /// Every failure inside the try is caught and mapped to NoPdfReader or Error, so callers
        /// branch on the returned status.
        /// </summary>
        public PdfStatusResult OpenFile(string url, string title)
        {
            try
            {
                var filePath = _downloadFileService.UrlToFilePath(url);

                var activity = _mvxAndroidCurrentTopActivity.Activity;

                // The Java File is disposed at the end of the block; it is only needed to build
                // the URI.
                using (var file = new File(filePath))
                {
                    var pdfUri = Android.Net.Uri.FromFile(file);

                    // From API 24, file scheme URIs cannot be passed to other apps, so a content
                    // URI from the FileProvider is used.
                    if ((int)Build.VERSION.SdkInt >= 24) {
                        // GetUriForFile throws if the file lies outside the provider's configured
                        // paths; that lands in the general catch and yields Error.
                        pdfUri = FileProvider.GetUriForFile(activity, "com.syrevia.interests.cybetix.fileprovider", file);
                    }
                 
                    var intent = new Intent(Intent.ActionView);
                    intent.SetDataAndType(pdfUri, "application/pdf");
                    // Grants the receiving viewer read access to the content URI.
                    intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                    // Checking for a handler first reports a missing reader without relying on the
                    // exception.
                    var list = activity.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.Activities);

                    // A null list and an empty list both mean no installed app handles
                    // application/pdf.
                    if (list == null || list.Count == 0)
                    {
                        return PdfStatusResult.NoPdfReader;
                    }

                    activity.StartActivity(intent);
                }

                // OK means the intent was sent, not that the viewer displayed the file.
                return PdfStatusResult.OK;
            }
            catch (ActivityNotFoundException e)
            {
                // This still fires if no activity resolves when StartActivity runs, and it is
                // reported the same way as a missing reader.
                Logger.Debug(e.Message, LogLevel.DEBUG);
                return PdfStatusResult.NoPdfReader;
            }
            catch (Exception e)
            {
                // Any other failure, such as a bad URL mapping, is logged at debug level and
                // reported as Error.
                Logger.Debug(e.Message, LogLevel.DEBUG);
                return PdfStatusResult.Error;
            }
        }

        public void ShowSnackBar()
        {
            _dialogHelper.ShowSnackBarDialog(Strings.YouWillNeedDownloadPdfReader, Strings.DownloadPdfReader,
                () => _applicationManager.OpenApplication("com.google.android.apps.pdfviewer"));
        }

        /// <summary>
        /// The PermissionType value is the request code, so a permission result callback can tell
        /// this request apart from others.
        /// </summary>
        public bool CheckWriteExternalStoragePermission()
        {
            var selfPermissionChecker = new SelfPermissionChecker();
            // Checks write external storage permission and requests it with request code 11.
            return selfPermissionChecker.CheckAndRequestSelfPermission(new System.Collections.Generic.List<string>
            {
                Android.Manifest.Permission.WriteExternalStorage
            }, (int)PermissionType.WriteToExternalStorage);
        }
    }
}
