/*
 * Abstracts opening a PDF by URL with a title, returning a PdfStatusResult, plus a snackbar and a
 * storage-permission check.
 */
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Interfaces
{
    public interface IPdfOpener
    {
        PdfStatusResult OpenFile(string url, string title);
        void ShowSnackBar();
        bool CheckWriteExternalStoragePermission();
    }
}
