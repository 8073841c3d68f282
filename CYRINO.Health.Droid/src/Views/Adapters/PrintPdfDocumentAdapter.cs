/*
 * Hands an existing file to the Android print framework. OnLayout reports a document with the page
 * count given to the constructor, or reports cancellation. OnWrite then copies the file byte for
 * byte into the destination the framework supplies and reports either success or the failure
 * message. The page count comes from the caller and is not read from the file.
 */
using Android.OS;
using Android.Print;
using Java.IO;

namespace CYRINO.Health.Droid.Views.Adapters
{
    public class PrintPdfDocumentAdapter : PrintDocumentAdapter
    {
        private string _fileName;
        private int _pageCount;

        public PrintPdfDocumentAdapter(string fileName, int pageCount)
        {
            _fileName = fileName;
            _pageCount = pageCount;
        }

        public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras)
        {
            if (cancellationSignal.IsCanceled)
            {
                callback.OnLayoutCancelled();
                return;
            }
            string name = new File(_fileName).Name;
            PrintDocumentInfo info = new PrintDocumentInfo.Builder("output.pdf")
                .SetContentType(PrintContentType.Document)
                .SetPageCount(_pageCount)
                .Build();
            callback.OnLayoutFinished(info, true);
        }

        public override void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback)
        {
            InputStream input = null;
            OutputStream output = null;
            try
            {
                input = new Java.IO.FileInputStream(new File(_fileName));
                output = new Java.IO.FileOutputStream(destination.FileDescriptor);
                byte[] buf = new byte[1024];
                int bytesRead;
                // Read returns the number of bytes read, or -1 at the end of the file, so the loop
                // stops there; a 2500-byte file is copied as 1024, 1024 and 452 bytes.
                while ((bytesRead = input.Read(buf)) > 0)
                {
                    output.Write(buf, 0, bytesRead);
                }
                // Reports all pages as written, whatever ranges were requested, because the whole
                // file is copied.
                callback.OnWriteFinished(new PageRange[] { PageRange.AllPages });
            }
            catch (FileNotFoundException e)
            {
                callback.OnWriteFailed(e.Message);
            }
            catch (System.Exception e)
            {
                callback.OnWriteFailed(e.Message);
            }
            finally
            {
                // Both streams are closed even after a failure; an error while closing is only
                // printed and does not change the result already reported.
                try
                {
                    if (input != null)
                        input.Close();
                    if (output != null)
                        output.Close();
                }
                catch (IOException e)
                {
                    e.PrintStackTrace();
                }
            }
        }
    }
}
