/*
 * Lets a user position a photo under a circular crop window and then cut that area out. Setting
 * ImageName decodes the file, scales it to fit the view, centres it and sets a minimum zoom.
 * OnTouchEvent then drags and pinch-zooms a working matrix and pushes it to ImageMatrix.
 * GetCroppedBitmap captures the view and cuts the centred square around the circle. The circle
 * size comes from ScalingImageViewMask.CircleRadius, so the crop lines up with the hole that class
 * draws.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using CYRINO.Health.Droid.Infrastructure.Extentions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using Plugin.Media.Abstractions;
using Size = System.Drawing.Size;

namespace CYRINO.Health.Droid.CustomUI.Controls.ImageView
{
    [Register("common.ScalingImageView")]
    public class ScalingImageView : ImageViewX
    {
        /// <summary>
        /// Two-finger distances at or below 10 pixels neither take a new snapshot at PointerDown
        /// nor rescale during Move.
        /// </summary>
        private const float MinAllowedDistanceBetweenPoint = 10f;

        private enum UserMotionEvent { None, Drag, Zoom };

        private MediaFile _imageName;

        /// <summary>
        /// Replaced by ZoomToFitMinSizeIfNeeded each time an image loads.
        /// </summary>
        public float MinScale { get; private set; } = 1f;

        public float MaxScale { get; private set; } = 4f;

        /// <summary>
        /// Working matrix that every gesture edits before it is assigned back to ImageMatrix.
        /// </summary>
        private Matrix _imageMatrixCopy = new Matrix();
        /// <summary>
        /// Snapshot taken when a gesture starts. Drag and zoom rebuild from it on each Move, so
        /// changes do not pile up from event to event.
        /// </summary>
        private readonly Matrix _savedMatrix = new Matrix();

        private readonly PointF _start = new PointF();

        private PointF _middlePointBetweenFingers = new PointF();

        private float _oldDist = 1f;

        private UserMotionEvent _event;

        protected ScalingImageView(
            IntPtr javaReference,
            JniHandleOwnership transfer)
            : base(
                javaReference,
                transfer) { }

        public ScalingImageView(Context context)
            : base(context)
        {
            Init();
        }

        public ScalingImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init();
        }

        private void Init()
        {
            SetScaleType(global::Android.Widget.ImageView.ScaleType.Matrix);
            // The matrix scale type lets ImageMatrix alone decide placement, and the black
            // background shows around the image.
            SetBackgroundColor(Color.ParseColor("#000000"));

            // Converts the mask's dp radius to pixels so the crop size matches the clear circle in
            // ScalingImageViewMask.
            Radius = (int) DimensionHelper.DpToPixels(ScalingImageViewMask.CircleRadius);
            CircleDiameter = Radius * 2;
        }

        public int Radius { get; private set; }

        public int CircleDiameter { get; private set; }

        public float TranslateX => GetValue(_imageMatrixCopy, Matrix.MtransX);

        public float TranslateY => GetValue(_imageMatrixCopy, Matrix.MtransY);

        public float Scale => GetValue(_imageMatrixCopy, Matrix.MscaleX);

        public MediaFile ImageName
        {
            get => _imageName;
            set
            {
                _imageName = value;
                // A null file returns early, and the current image stays on screen.
                if (_imageName == null)
                {
                    return;
                }

                // The decoding is queued with Post and runs later on the UI thread, where the
                // view's current Width and Height are read.
                Post(async () =>
                {
                    using (var bm = await BitmapFactory.DecodeFileAsync(_imageName.Path))
                    {
                        var imageSize = new Size(bm.Width, bm.Height);
                        var frameSize = new Size(Width, Height);
                        var newImageSize = GetBitmapSizeToFitImageInFrame(imageSize, frameSize);
                        using (var bitmap = Bitmap.CreateScaledBitmap(bm, newImageSize.Width, newImageSize.Height, true))
                        {
                            SetImageBitmap(bitmap);
                            _imageMatrixCopy = ImageMatrix;
                            _imageMatrixCopy.TranslateToCenter(newImageSize, frameSize);
                            var circleSize = new Size(CircleDiameter, CircleDiameter);
                            var frameCenter = new PointF(frameSize.Width / 2f, frameSize.Height / 2f);
                            // The returned value becomes the lower bound that pinch zoom passes to
                            // ZoomTo.
                            MinScale = _imageMatrixCopy.ZoomToFitMinSizeIfNeeded(newImageSize, circleSize, frameCenter);
                            ImageMatrix = _imageMatrixCopy;
                        }
                    }
                });
            }
        }

        public Bitmap GetCroppedBitmap()
        {
            // The drawing cache holds what the view shows, with the matrix and the black
            // background already applied. Example: a 1080x1920 view with Radius 480 gives x=60 and
            // y=480, and a 960-pixel square is cut out.
            DrawingCacheEnabled = true;
            using (var viewBitmap = Bitmap.CreateBitmap(GetDrawingCache(true)))
            {
                var x = (int) (viewBitmap.Width / 2f) - Radius;
                var y = (int) (viewBitmap.Height / 2f) - Radius;
                return Bitmap.CreateBitmap(viewBitmap, x, y, CircleDiameter, CircleDiameter);
            }
        }

        private static Size GetBitmapSizeToFitImageInFrame(Size bitmapSize, Size frameSize)
        {
            var ratio = GetRatioToFitImageInFrame(bitmapSize, frameSize);
            var width = (int) (bitmapSize.Width * ratio);
            var height = (int) (bitmapSize.Height * ratio);
            return new Size(width, height);
        }

        /// <summary>
        /// Scales by whichever side overflows more, so the whole image fits. Example: a 4000x3000
        /// bitmap in a 1080x1920 frame gives width ratio 3.70 and height ratio 1.56. Width wins, so
        /// the ratio is 0.27 and the result is 1080x810.
        /// </summary>
        private static float GetRatioToFitImageInFrame(Size bitmapSize, Size frameSize)
        {
            var widthRatio = bitmapSize.Width / (float) frameSize.Width;
            var heightRatio = bitmapSize.Height / (float) frameSize.Height;
            return widthRatio > heightRatio
                ? frameSize.Width / (float) bitmapSize.Width
                : frameSize.Height / (float) bitmapSize.Height;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (Drawable == null)
            {
                return false;
            }

            // These are the edges of the circle's bounding square in view pixels, centred in the
            // view.
            var horLeftLimit = (Width - CircleDiameter) / 2;
            var horRightLimit = horLeftLimit + CircleDiameter;
            var verLeftLimit = (Height - CircleDiameter) / 2;
            var verRightLimit = verLeftLimit + CircleDiameter;
            // In Android's 3x3 matrix order, indices 0 and 4 are the X and Y scale, and 2 and 5
            // are the X and Y translation.
            var savedMatrix = ImageMatrix;
            var values = new float[9];
            savedMatrix.GetValues(values);
            var imageScaleX = values[0];
            var imageScaleY = values[4];
            var imageTranslateX = values[2];
            var imageTranslateY = values[5];
            var bottomImageLimit = imageTranslateY + Drawable.Bounds.Height() *
                                                   imageScaleY;
            var rightImageLimit = imageTranslateX + Drawable.Bounds.Width() *
                                                  imageScaleX;
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    _savedMatrix.Set(_imageMatrixCopy);
                    _start.Set(e.GetX(), e.GetY());
                    _event = UserMotionEvent.Drag;
                    break;
                case MotionEventActions.PointerDown:
                    _oldDist = GetDistanceBetweenPoints(e);
                    if (_oldDist > MinAllowedDistanceBetweenPoint)
                    {
                        _savedMatrix.Set(_imageMatrixCopy);
                    }

                    // The zoom pivot is fixed at the midpoint where the fingers first touched and
                    // does not follow them as they move.
                    _middlePointBetweenFingers = GetMiddlePoint(e);
                    _event = UserMotionEvent.Zoom;
                    break;
                // When any finger lifts, the image snaps back so it covers the circle. If its top
                // is below the circle's top, it moves up to the circle's top; otherwise, if its
                // bottom is above the circle's bottom, it moves down. The same is done
                // horizontally. Example: circle top 480 and image top 600 give a post-translate of
                // -120. A target of exactly 0 counts as no correction.
                case MotionEventActions.Up:
                case MotionEventActions.PointerUp:
                case MotionEventActions.Pointer2Up:
                    _event = UserMotionEvent.None;

                    var resultHTranslate = 0;
                    var resultVTranslate = 0;
                    if (verLeftLimit < imageTranslateY)
                    {
                        resultVTranslate = verLeftLimit;
                    }
                    else if (verRightLimit > bottomImageLimit)
                    {
                        resultVTranslate = (int) (verRightLimit - Drawable.Bounds.Height() *
                                                  imageScaleY);
                    }

                    if (horLeftLimit < imageTranslateX)
                    {
                        resultHTranslate = horLeftLimit;
                    }
                    else if (horRightLimit > rightImageLimit)
                    {
                        resultHTranslate = (int) (horRightLimit - Drawable.Bounds.Width() *
                                                  imageScaleX);
                    }

                    if (resultHTranslate != 0 && resultVTranslate != 0)
                    {
                        _imageMatrixCopy.PostTranslate(-(imageTranslateX - resultHTranslate),
                            -(imageTranslateY - resultVTranslate));
                    }
                    else if (resultVTranslate == 0 && resultHTranslate != 0)
                    {
                        _imageMatrixCopy.PostTranslate(-(imageTranslateX - resultHTranslate), 0);
                    }
                    else if (resultVTranslate != 0 && resultHTranslate == 0)
                    {
                        _imageMatrixCopy.PostTranslate(0, -(imageTranslateY - resultVTranslate));
                    }

                    // Resnapshots so the next gesture starts from the corrected position.
                    _savedMatrix.Set(_imageMatrixCopy);
                    break;
                case MotionEventActions.Move:
                    switch (_event)
                    {
                        case UserMotionEvent.Drag:
                            _imageMatrixCopy.Set(_savedMatrix);
                            // The offset is measured from the Down point, not from the previous
                            // Move.
                            _imageMatrixCopy.PostTranslate(e.GetX() - _start.X, e.GetY() - _start.Y);
                            break;
                        case UserMotionEvent.Zoom:
                            var newDist = GetDistanceBetweenPoints(e);
                            if (newDist > MinAllowedDistanceBetweenPoint)
                            {
                                _imageMatrixCopy.Set(_savedMatrix);
                                // The scale is relative to the distance at PointerDown. For
                                // example, a spread from 200 to 300 pixels gives 1.5, which ZoomTo
                                // applies about the first midpoint within MinScale and MaxScale.
                                var scale = newDist / _oldDist;
                                _imageMatrixCopy.ZoomTo(scale,
                                    (int) _middlePointBetweenFingers.X,
                                    (int) _middlePointBetweenFingers.Y,
                                    MinScale, MaxScale);
                            }

                            break;
                    }

                    break;
            }

            // Every event that reaches this point pushes the working matrix to the view and is
            // reported as consumed.
            ImageMatrix = _imageMatrixCopy;
            return true;
        }

        private static float GetDistanceBetweenPoints(MotionEvent e)
        {
            // Reads pointers 0 and 1, so this is only called on events that carry a second
            // pointer.
            var x = e.GetX(0) - e.GetX(1);
            var y = e.GetY(0) - e.GetY(1);
            return (float) Math.Sqrt(x * x + y * y);
        }

        private static PointF GetMiddlePoint(MotionEvent e)
        {
            var x = e.GetX(0) + e.GetX(1);
            var y = e.GetY(0) + e.GetY(1);
            var point = new PointF();
            point.Set(x / 2f, y / 2f);
            return point;
        }

        private float GetValue(Matrix matrix, int whichValue)
        {
            var values = new float[9];
            matrix.GetValues(values);
            return values[whichValue];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // On explicit disposal, the shown bitmap is released through ViewHelper before the
                // base view is disposed.
                ViewHelper.DisposeBitmap(this);
            }

            base.Dispose(disposing);
        }
    }
}
