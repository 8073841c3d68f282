/*
 * Depth-style page transformer. The current page and pages moving off to the left keep full size
 * and opacity. The page coming in from the right is held in place against the normal slide, faded
 * and scaled down, with a minimum scale of 75%. Pages further away are fully transparent.
 */
using System;

using Android.Support.V4.View;
using Android.Views;

namespace CYRINO.Health.Droid.Views.Coach.CoachScheduler.ViewPagerTransormers
{
    public class ViewPagerChangePageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        private const float MinScale = 0.75f;

        public void TransformPage(View page, float position)
        {
            var pageWidth = page.Width;

            if (position < -1) // [-Infinity,-1)
            {
                // Pages more than one width to the left are hidden.
                page.Alpha = 0;
            }
            else if (position <= 0) // [-1,0]
            {
                page.Alpha = 1;
                page.TranslationX = 0;
                page.ScaleX = 1;
                page.ScaleY = 1;
            }
            else if (position <= 1) // (0,1]
            {
                page.Alpha = 1 - position;
                // Offsets the pager's own slide, so the incoming page stays in place behind the
                // current one.
                page.TranslationX = pageWidth * -position;
                // Example: position 0.5 gives scale 0.75 + 0.25 * 0.5 = 0.875, alpha 0.5 and a
                // translation of half the page width to the left.
                float scaleFactor = MinScale
                                    + (1 - MinScale) * (1 - Math.Abs(position));
                page.ScaleX = scaleFactor;
                page.ScaleY = scaleFactor;
            }
            else // (1,+Infinity]
            {
                page.Alpha = 0;
            }
        }
    }
}
