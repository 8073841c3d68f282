/*
 * Extension methods on Android Matrix for viewing images: zooming around a point with scale
 * limits, centering a bitmap in a frame, and enlarging a bitmap that is below a minimum size. Each
 * method post-multiplies, so its effect is added on top of the matrix's earlier transforms.
 */
using System.Drawing;
using Android.Graphics;
using PointF = Android.Graphics.PointF;

namespace CYRINO.Health.Droid.Infrastructure.Extentions
{
    public static class ImageMatrixExt
    {
        public static void ZoomTo(this Matrix matrix, float scaleFactor, int x, int y, float minScale, float maxScale)
        {
            var values = new float[9];
            matrix.GetValues(values);
            // The x scale stands for both axes, since every PostScale here uses the same factor
            // for x and y.
            var currentScale = values[Matrix.MscaleX];
            var targetScale = currentScale * scaleFactor;

            // The minimum is enforced in both directions. Example: current 1, min 0.5 and factor
            // 0.25 give a factor of 0.5.
            if (targetScale < minScale)
            {
                scaleFactor = minScale / currentScale;
            }
            else if (scaleFactor >= 1 && targetScale > maxScale) // zoom in only
            {
                scaleFactor = maxScale / currentScale;
            }

            matrix.PostScale(scaleFactor, scaleFactor, x, y);
        }

        public static void TranslateToCenter(this Matrix matrix, Size bitmapSize, Size frameSize)
        {
            // Float division allows half-pixel offsets; the offset is negative when the bitmap is
            // larger than the frame.
            var dx = (frameSize.Width - bitmapSize.Width) / 2f;
            var dy = (frameSize.Height - bitmapSize.Height) / 2f;
            matrix.PostTranslate(dx, dy);
        }

        public static float ZoomToFitMinSizeIfNeeded(this Matrix matrix, Size bitmapSize, Size minSize, PointF zoomPoint)
        {
            if (IsNeedToFitMinSize(bitmapSize, minSize, out var zoomRatio))
            {
                matrix.PostScale(zoomRatio, zoomRatio, zoomPoint.X, zoomPoint.Y);
            }

            // Returns 1 when no scaling was applied, otherwise the ratio that was used.
            return zoomRatio;
        }

        private static bool IsNeedToFitMinSize(Size bitmapSize, Size minSize, out float zoomRatio)
        {
            zoomRatio = 1;

            // Height is checked first; when it is short, width is never examined. Example: a
            // bitmap 50 tall against a minimum of 100 gives a ratio of 2.
            if (bitmapSize.Height < minSize.Height)
            {
                zoomRatio = 1f * minSize.Height / bitmapSize.Height;
                return true;
            }

            if (bitmapSize.Width < minSize.Width)
            {
                zoomRatio = 1f * minSize.Width / bitmapSize.Width;
                return true;
            }

            return false;
        }
    }
}
