// Stands in for Android.Print (PrintDocumentAdapter and its callbacks) and Android.OS.ParcelFileDescriptor:
// the host has no printers, so nothing asks an adapter to lay out or write.
using Android.OS;

namespace Android.Print
{
    public enum PrintContentType { Unknown = -1, Document = 0, Photo = 1 }

    public sealed class PrintAttributes : Java.Lang.Object { }

    public sealed class PageRange : Java.Lang.Object
    {
        public static PageRange AllPages { get; } = new PageRange();
    }

    public sealed class PrintDocumentInfo : Java.Lang.Object
    {
        public sealed class Builder : Java.Lang.Object
        {
            public Builder(string name) { }
            public Builder SetContentType(PrintContentType type) => this;
            public Builder SetPageCount(int pageCount) => this;
            /// <summary>
            /// The info comes back empty: the name, content type and page count given to the
            /// builder are dropped.
            /// </summary>
            public PrintDocumentInfo Build() => new PrintDocumentInfo();
        }
    }

    public abstract class LayoutResultCallback : Java.Lang.Object
    {
        public virtual void OnLayoutFinished(PrintDocumentInfo info, bool changed) { }
        public virtual void OnLayoutCancelled() { }
    }

    public abstract class WriteResultCallback : Java.Lang.Object
    {
        public virtual void OnWriteFinished(PageRange[] pages) { }
        public virtual void OnWriteFailed(string error) { }
    }

    public abstract class PrintDocumentAdapter : Java.Lang.Object
    {
        public abstract void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras);
        public abstract void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback);
    }

    public class PrintManager : Java.Lang.Object
    {
        /// <summary>
        /// Nothing is printed and the adapter is never called; Android returns a print job and then
        /// asks the adapter to lay out.
        /// </summary>
        public Java.Lang.Object Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes) => null;
    }
}

namespace Android.OS
{
    public sealed class ParcelFileDescriptor : Java.Lang.Object
    {
        public Java.IO.FileDescriptor FileDescriptor { get; } = new Java.IO.FileDescriptor();
    }
}
