/*
 * Positions header and task rows in the week details lists. A static constructor converts the 8dp
 * and 16dp margins to pixels once, and the instance methods only read them, so one builder can
 * serve any number of adapters. Headers at the first position hide their top spacer and drop their
 * top margin. A task row at the first position gets the 8dp top margin.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.Views.Programs.Adapters.WeekDetails
{
    public sealed class WeekDetailsLayoutBuilder
    {
        private static readonly int TopMargin;
        private static readonly int BottomMargin;

        /// <summary>
        /// Runs before the first use of the type, so the dp conversion happens only once for the
        /// whole process.
        /// </summary>
        static WeekDetailsLayoutBuilder()
        {
            TopMargin = (int)DimensionHelper.DpToPixels(8);
            BottomMargin = (int)DimensionHelper.DpToPixels(16);
        }

        public void SetHeaderPlacement(RecyclerView.ViewHolder holder, int position)
        {
            // The row must contain both header_container and its top spacer, because neither
            // lookup is checked before use.
            var layout = holder.ItemView.FindViewById<RelativeLayout>(Resource.Id.header_container);
            var spaceTop = layout.FindViewById(Resource.Id.header_container_space_top);

            // Example: a header at position 0 gets the spacer hidden, top 0 and bottom 16dp, while
            // one at position 3 gets the spacer visible, top 8dp and bottom 16dp.
            if (position == 0)
            {
                spaceTop.Visibility = ViewStates.Gone;
                LayoutHelper.SetMargins(layout, 0, 0, 0, BottomMargin);
            }
            else
            {
                spaceTop.Visibility = ViewStates.Visible;
                LayoutHelper.SetMargins(layout, 0, TopMargin, 0, BottomMargin);
            }
        }

        public void SetListItemPlacement(RecyclerView.ViewHolder holder, int position)
        {
            // The row's layout parameters must be margin layout parameters, or the cast throws.
            var params1 = (ViewGroup.MarginLayoutParams)holder.ItemView.LayoutParameters;

            // The first position gets the 8dp top margin. Other positions keep the top margin the
            // view already has, and the left, right and bottom margins are carried over unchanged.
            var topMargin = position == 0 ? TopMargin : params1.TopMargin;
            LayoutHelper.SetMargins(holder.ItemView, params1.LeftMargin, topMargin, params1.RightMargin, params1.BottomMargin);
        }
    }
}
