/*
 * Opens a task's PDF document. It strips the query string from the content URI and makes sure a
 * local copy exists that is recent enough. If not, it downloads the file behind a blocking loader,
 * then hands the file to a platform PDF opener resolved at open time. Problems show a toast on the
 * parent view model. Only OpenAsync does the work.
 */
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenDocumentBehaviour : IAsyncTaskOpenBehaviour
    {
        /// <summary>
        /// Resolved once in the constructor and shared by the existence, age and download calls.
        /// Subclasses can read it.
        /// </summary>
        protected readonly IDownloadFileService FileService;

        /// <summary>
        /// A stored document older than this many days is downloaded again.
        /// </summary>
        private const int DocumentMaxDays = 7;

        public DefaultOpenDocumentBehaviour()
        {
            FileService = Mvx.Resolve<IDownloadFileService>();
        }

        /// <summary>
        /// The synchronous entry point only logs. Callers must use OpenAsync.
        /// </summary>
        public void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            Logger.Warn("Not supporting synchronous operations.", LogLevel.Error);
        }

        public virtual async System.Threading.Tasks.Task OpenAsync(BaseTaskListItemViewModel task, IBaseViewModel parent, CancellationToken token)
        {
            var uri = task.ContentUri;
            // A null or empty URI stops here with a toast, before any file access.
            if (string.IsNullOrEmpty(uri))
            {
                parent.ToastService.ShowMessage("Unable to open pdf. Wrong Url.", ToastType.Default);
                return;
            }

            // Example: "docs/a.pdf?v=2" becomes "docs/a.pdf". The stripped URI is then used for
            // the existence check, the download and the open, so they all refer to the same file.
            var uriParts = uri.Split('?');
            if (uriParts.Length > 1)
                uri = uriParts[0];

            bool isDownloaded = await EnsureDocumentDownloaded(uri, parent);

            // Cancellation is checked only after the download. A cancelled call still keeps the
            // downloaded file, but opens nothing and shows no toast.
            if (token.IsCancellationRequested)
                return;

            if (isDownloaded)
            {
                OpenPdf(parent, uri, task.ContentName);
            }
            else
            {
                ShowErrorMessage(parent);
            }
        }


        private async Task<bool> EnsureDocumentDownloaded(string uri, IBaseViewModel modelToShowLoader)
        {
            bool isExists = FileService.IsFileExists(uri);
            // Age is checked only when the file exists. With DocumentMaxDays = 7, a stored copy
            // passes only if it is within seven days.
            bool isValidDocument = isExists && FileService.IsFileValid(uri, DocumentMaxDays);

            if (!isExists || !isValidDocument)
            {
                // The loader stays up only while the download is awaited. The method returns the
                // download result, and true when the stored copy is used.
                modelToShowLoader.ShowBlockingLoader = true;
                var result = await FileService.DownloadFileAsync(uri);
                modelToShowLoader.ShowBlockingLoader = false;
                return result;
            }

            return true;
        }



        private void OpenPdf(IBaseViewModel parent, string uri, string title)
        {
            // If no IPdfOpener is registered, the method returns without any message.
            if (Mvx.TryResolve<IPdfOpener>(out var pdfOpener))
            {
                var pdfStatus = pdfOpener.OpenFile(uri, title);
                // Only NoPdfReader and Error need handling. Any other status means there is
                // nothing more to do.
                switch (pdfStatus)
                {
                    case PdfStatusResult.NoPdfReader:
                        pdfOpener.ShowSnackBar();
                        break;
                    case PdfStatusResult.Error:
                        ShowErrorMessage(parent);
                        break;
                }
            }
        }

        private void ShowErrorMessage(IBaseViewModel parent)
        {
            parent.ToastService.ShowMessage(AppRes.Strings.SomethingWrong, ToastType.Default);
        }

    }
}
