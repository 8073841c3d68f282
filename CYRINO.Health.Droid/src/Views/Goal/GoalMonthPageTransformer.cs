/*
 * ViewPager transformer that gives month cards a parallax swipe. While a page is within one page
 * width of centre, its counter and icon stay put, its title fades quickly and its grid moves
 * faster than the page.
 */
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace CYRINO.Health.Droid.Views.Goal
{
    public class GoalMonthPageTransformer : Object, ViewPager.IPageTransformer
    {
        public void TransformPage(View page, float position)
        {
            if (position >= -1 && position <= 1)
            {
                var title = page.FindViewById<TextView>(Resource.Id.card_title);
                var counter = page.FindViewById<TextView>(Resource.Id.card_goal_fulfillment_counter);
                var iconContainer = page.FindViewById<ViewGroup>(Resource.Id.card_icon_container);
                var grid = page.FindViewById<GridView>(Resource.Id.card_grid);
                int pageWidth = page.Width;
                // ViewPager offsets a page by width × position, so translating a child by -width ×
                // position cancels the slide and keeps it fixed on screen.
                var translationX = -pageWidth * position;

                counter.TranslationX = translationX;
                iconContainer.TranslationX = translationX;
                // The title is gone by a quarter swipe: position 0.1 gives alpha 0.6, and 0.25 or
                // more gives 0.
                title.Alpha = System.Math.Max(1 - System.Math.Abs(position * 4), 0);
                // The offset grows with the square of position: a width of 1000 at position 0.5
                // moves the grid 750 further in the slide direction.
                grid.TranslationX = pageWidth * position * 3 * System.Math.Abs(position);
            }
        }
    }
}
