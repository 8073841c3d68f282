// Stands in for FFImageLoading: images are not loaded; a load asked for is written to the log and the
// view keeps the path it was given.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using FFImageLoading.Views;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public TaskParameter LoadFile(string filepath) => new TaskParameter(filepath);
        public TaskParameter LoadUrl(string url) => new TaskParameter(url);
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }

    public interface IScheduledWork
    {
        void Cancel();
    }

    public class TaskParameter : IScheduledWork
    {
        internal TaskParameter(string path) { Path = path; }

        public string Path { get; }
        public List<ITransformation> Transformations { get; } = new List<ITransformation>();

        public TaskParameter Transform(ITransformation transformation)
        {
            Transformations.Add(transformation);
            return this;
        }

        /// <summary>
        /// No image is loaded or shown. Into only stores the path on the view and logs it, and any
        /// transformations added are never applied. FFImageLoading loads the image and sets it into
        /// the view asynchronously.
        /// </summary>
        public IScheduledWork Into(ImageViewAsync imageView)
        {
            imageView.ImagePath = Path;
            Log.Info("FFImageLoading", "Not loaded: " + Path);
            return this;
        }

        /// <summary>
        /// Cancel does nothing here. In FFImageLoading it stops the pending load.
        /// </summary>
        public void Cancel() { }
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : Work.ITransformation
    {
    }
}

namespace FFImageLoading.Views
{
    public class ImageViewAsync : Android.Widget.ImageView
    {
        public ImageViewAsync(Context context) : base(context) { }
        public ImageViewAsync(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageViewAsync(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected ImageViewAsync(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string ImagePath { get; set; }
    }
}

namespace FFImageLoading.Cross
{
    public class MvxCachedImageView : ImageViewAsync
    {
        public MvxCachedImageView(Context context) : base(context) { }
        public MvxCachedImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MvxCachedImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool DownsampleUseDipUnits { get; set; }
        public double DownsampleWidth { get; set; }
        public double DownsampleHeight { get; set; }
        public bool IsLoading { get; private set; }
        public event EventHandler<EventArgs> IsLoadingChanged;
    }
}
