/*
 * Checks WeekDetailsLayoutBuilder's placement of week-detail rows. Headers inflated from their
 * real layout and plain task views are placed at the first and at a later position. Their spacer
 * visibility and margins are then compared with dp values converted at the display density.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Droid;
using CYRINO.Health.Droid.Views.Programs.Adapters.WeekDetails;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Xunit;

namespace Droid.Programs.Tests
{
    public class WeekDetailsLayoutBuilderTests
    {
        /// <summary>
        /// Converts dp to pixels by the display density and truncates; at density 2, 8 dp becomes
        /// 16 px.
        /// </summary>
        private static int Dp(int dp) => (int)(dp * Application.Context.Resources.DisplayMetrics.Density);

        [Fact]
        public void HeadersAndTasksAreSpacedByTheirPosition()
        {
            var layouts = new Layouts();
            var builder = new WeekDetailsLayoutBuilder();

            foreach (var position in new[] { 0, 3 })
            {
                // Inflated from the real header layout with the recorder's binding context, so the
                // builder can find the header container and its top spacer by id.
                var row = new MvxRecyclerViewHolder(layouts.Context.BindingInflate(Resource.Layout.program_daily_task_list_item_header, layouts.Parent, false), layouts.Context);
                builder.SetHeaderPlacement(row, position);
                var header = row.ItemView.FindViewById<RelativeLayout>(Resource.Id.header_container);
                var margins = (ViewGroup.MarginLayoutParams)header.LayoutParameters;
                // The first header starts flush: no top spacer, no top margin.
                Assert.Equal(position == 0 ? ViewStates.Gone : ViewStates.Visible, header.FindViewById(Resource.Id.header_container_space_top).Visibility);
                // Every header keeps 16 dp below; only later headers get 8 dp on top.
                Assert.Equal((position == 0 ? 0 : Dp(8), Dp(16)), (margins.TopMargin, margins.BottomMargin));
            }

            foreach (var position in new[] { 0, 2 })
            {
                var task = new MvxRecyclerViewHolder(new View(Application.Context), layouts.Context);
                // -1 and -2 are Android's match-parent and wrap-content sizes.
                var margins = new ViewGroup.MarginLayoutParams(-1, -2);
                // Distinct starting margins of 4, 5, 6 and 7 px make any side the builder changes
                // visible.
                margins.SetMargins(4, 5, 6, 7);
                task.ItemView.LayoutParameters = margins;
                builder.SetListItemPlacement(task, position);
                // Only the first task gets the 8 dp top margin; the others keep theirs.
                Assert.Equal((4, position == 0 ? Dp(8) : 5, 6, 7), (margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin));
            }
        }
    }
}
