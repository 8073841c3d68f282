/*
 * Sizes a ListView or GridView to hold its items by building each item view from the adapter,
 * measuring it and writing the sum into the view's layout height. The ListView height can be
 * capped by a maximum in dp. The GridView version measures only the first item of each row.
 */
using Android.Views;
using Android.Widget;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class ListViewHeightHelper
    {
        public static void SetListViewHeightBasedOnChildren(this ListView listView, int maxHeightInDp = 0)
        {
            var adapter = listView.Adapter;
            if (adapter == null)
            {
                return;
            }
            var totalHeight = listView.PaddingTop + listView.PaddingBottom;
            var count = adapter.Count;
            var shown = count;
            // Converts the dp cap to pixels; for example, 200 dp at density 2.0 gives 400 px. A
            // maxHeightInDp of 0 means no cap.
            var maxHeightInPx = (int)(maxHeightInDp * listView.Resources.DisplayMetrics.Density);
            // Before the ListView has been laid out its width is 0. A spec of 0 is UNSPECIFIED, so
            // items measure at their own width, and wrapping text may then measure to a different
            // height.
            var desiredWidth = listView.Width > 0 ? View.MeasureSpec.MakeMeasureSpec(listView.Width, MeasureSpecMode.Exactly) : 0;
            for (var i = 0; i < count; i++)
            {
                // Passing null as convertView offers no recycled view, so the adapter builds a
                // view just for measuring.
                var listItem = adapter.GetView(i, null, listView);
                if (listItem is ViewGroup)
                {
                    listItem.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                }
                listItem.Measure(desiredWidth, 0);
                totalHeight += listItem.MeasuredHeight;
                // Stops at the first item that reaches the cap, counting that whole item, so the
                // height can go past the cap. Example: 400 px cap, no padding, 150 px items:
                // totals 150, 300, 450, so shown = 3.
                if (totalHeight >= maxHeightInPx && maxHeightInDp != 0)
                {
                    shown = i + 1;
                    break;
                }
            }

            var layoutParameters = listView.LayoutParameters;
            // Adds one divider between each pair of counted items, shown - 1 in all.
            layoutParameters.Height = totalHeight + (listView.DividerHeight * (shown - 1));
            listView.LayoutParameters = layoutParameters;
        }

        public static void SetGridViewHeightBasedOnChildren(this GridView gridView, int numColumns, int padding = 0)
        {
            var adapter = gridView.Adapter;
            if (adapter == null)
            {
                return;
            }
            var totalHeight = gridView.PaddingTop + gridView.PaddingBottom;

            var items = numColumns;
            // Steps by numColumns and measures only the first item of each row, so each row counts
            // as tall as its first item. Example: 7 items in 3 columns measure i = 0, 3 and 6,
            // giving three rows.
            for (var i = 0; i < adapter.Count; i += items)
            {
                var gridItem = adapter.GetView(i, null, gridView);
                if (gridItem is ViewGroup)
                {
                    gridItem.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                }
                gridItem.Measure(0, 0);
                totalHeight += gridItem.MeasuredHeight;
            }
            var layoutParameters = gridView.LayoutParameters;
            gridView.Measure(0, 0);
            // The padding argument is subtracted from the summed row heights; no vertical spacing
            // between rows is added.
            layoutParameters.Height = totalHeight - padding;
            gridView.LayoutParameters = layoutParameters;
        }
    }
}
