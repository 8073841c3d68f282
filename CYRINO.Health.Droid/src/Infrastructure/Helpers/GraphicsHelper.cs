/*
 * Builds a Path for a rectangle with rounded top corners and, if asked, rounded bottom corners.
 * Negative radii become zero, and radii are clamped to half the width or height. The outline is
 * traced counterclockwise, starting on the right edge.
 */
using Android.Graphics;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public class GraphicsHelper
    {
        public static Path GetRoundedRectangle(
                float left,
                float top,
                float right,
                float bottom,
                float rx,
                float ry,
                bool roundBottomCorners)
        {
            var path = new Path();

            if (rx < 0)
            {
                rx = 0;
            }
            if (ry < 0)
            {
                ry = 0;
            }
            var width = right - left;
            var height = bottom - top;
            // Example: a width of 40 with rx 30 clamps rx to 20, so the two top arcs meet and
            // widthMinusCorners is 0.
            if (rx > width / 2)
            {
                rx = width / 2;
            }
            if (ry > height / 2)
            {
                ry = height / 2;
            }
            float widthMinusCorners = width - (2 * rx);
            float heightMinusCorners = height - (2 * ry);

            // Starts on the right edge just below the top-right corner. The path then takes the
            // top-right arc, the top edge and the top-left arc, and goes down the left side.
            path.MoveTo(right, top + ry);
            // With forceMoveTo false, ArcTo first draws a line from the current point. Start angle
            // 0 with sweep -90 runs from the oval's rightmost point up to its top.
            path.ArcTo(right - (2 * rx), top, right, top + (2 * ry), 0, -90, false);
            path.RLineTo(-widthMinusCorners, 0);
            path.ArcTo(left, top, left + (2 * rx), top + (2 * ry), 270, -90, false);
            path.RLineTo(0, heightMinusCorners);

            if (roundBottomCorners)
            {
                path.ArcTo(left, bottom - (2 * ry), left + (2 * rx), bottom, 180, -90, false);
                path.RLineTo(widthMinusCorners, 0);
                path.ArcTo(right - (2 * rx), bottom - (2 * ry), right, bottom, 90, -90, false);
            }
            else
            {
                // Square bottom: the path goes down the remaining ry to the bottom, across the
                // full width, and back up ry, ending level with the bottom-right arc's end.
                path.RLineTo(0, ry);
                path.RLineTo(width, 0);
                path.RLineTo(0, -ry);
            }

            // Goes up the right side to the start point; Close would join it anyway.
            path.RLineTo(0, -heightMinusCorners);
            path.Close();//Given close, last lineto can be removed.

            return path;
        }
    }
}
