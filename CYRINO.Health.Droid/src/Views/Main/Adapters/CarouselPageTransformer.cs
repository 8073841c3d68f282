/*
 * Page transformer for the home carousel ViewPager that fades and slides each page's inner
 * controls as it scrolls, instead of moving the page as a whole. Pages without a title view are
 * left untouched. Pages with a progress donut animate the donut, the result text, both icons and
 * the join view, while pages without a donut animate only the title. Positions outside -1..1 just
 * get page alpha 1. Any exception ends the transform for that frame and is not rethrown.
 */
using System;
using Android.Support.V4.View;
using Android.Views;
using MvvmCross.Platform;
using CircularProgress = CYRINO.Health.Droid.CustomUI.Controls.CircularProgress;

namespace CYRINO.Health.Droid.Views.Main.Adapters
{
    public class CarouselPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        private const float MainControlsAlphaMultiplier = 8.5f;
        private const float ButtonAlphaMultiplier = 14f;
        private const float TranslationMultiplier = 0.6f;

        public void TransformPage(View page, float position)
        {
            try
            {
                int pageWidth = page.Width;

                var title = page.FindViewById(Resource.Id.tv_carousel_item_title);
                var donut = page.FindViewById<CircularProgress>(Resource.Id.cp_carousel_item_progress);
                var results = page.FindViewById(Resource.Id.tv_carousel_item_results);
                var left = page.FindViewById(Resource.Id.iv_carousel_item_left_healthy_part_icon);
                var middle = page.FindViewById(Resource.Id.iv_carousel_item_middle_healthy_part_icon);

                var join = page.FindViewById(Resource.Id.hv_carousel_item);

                if(title == null)
                    return;

                if (position < -1)
                {
                    page.Alpha = 1;
                }
                else if (position <= 1)
                {
                    // The fade is steep with a multiplier of 8.5. For example, position 0.1 gives
                    // 1 - 0.85 = 0.15, and the value reaches 0 at about |position| 0.118.
                    float alphaProgress = 1 - Math.Abs(position) * MainControlsAlphaMultiplier;

                    // Adds 60% of the page width per unit of position to the page's own offset.
                    // For example, a width of 1000 px at position 0.5 gives 300 px.
                    float mainControlsTranslationX = (pageWidth * TranslationMultiplier) * position;

                    if (donut != null)
                    {
                        donut.TranslationX = mainControlsTranslationX;
                        donut.Alpha = alphaProgress;
                        // The donut scale falls linearly to 0 at |position| 0.5; for example, 0.25
                        // gives 0.5.
                        donut.ScaleFactor = 1 - Math.Abs(position) * 2;

                        if (results != null)
                        {
                            results.TranslationX = mainControlsTranslationX;
                            results.Alpha = alphaProgress;
                        }

                        if (left != null)
                        {
                            left.TranslationX = mainControlsTranslationX;
                            left.Alpha = alphaProgress;
                        }

                        if (middle != null)
                        {
                            middle.TranslationX = mainControlsTranslationX;
                            middle.Alpha = alphaProgress;
                        }

                        if (join != null)
                        {
                            // Offsets by minus width × position, cancelling the page's own shift,
                            // so the join view stays put on screen while it fades. With multiplier
                            // 14 its alpha reaches 0 near |position| 0.071.
                            join.TranslationX = pageWidth * -position;
                            join.Alpha = 1 - Math.Abs(position) * ButtonAlphaMultiplier;
                        }
                    }
                    else
                    {
                        title.Alpha = alphaProgress;
                        title.TranslationX = mainControlsTranslationX;
                    }
                }
                else
                {
                    page.Alpha = 1;
                }
            }
            catch (Exception e)
            {
            }
        }
    }
}
