/*
 * Feeds day cells to a goal calendar grid and decides which cells accept taps. SetItemSource
 * replaces the whole list and asks the attached view to redraw. GetView fills each cell with its
 * title, a today marker and a state icon for tracked days. IsEnabled lets a tap through only on
 * active days that are not yet tracked, or on today's tracked day.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure;
using System;

namespace CYRINO.Health.Droid.Views.Goal.Adapters
{
    public class GoalCalendarDaysAdapter : BaseAdapter<GoalDayModel>
    {
        private readonly Context _context;
        private List<GoalDayModel> _items = new List<GoalDayModel>();

        public GoalCalendarDaysAdapter(Context context, bool isGoalHistory)
        {
            _context = context;
            
        }

        public void SetItemSource(List<GoalDayModel> items)
        {
            // ToList gives the adapter its own list, so later edits to the caller's list have no
            // effect here; a null argument leaves an empty list and Count becomes 0.
            _items = items?.ToList() ?? new List<GoalDayModel>();
            NotifyDataSetChanged();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = this[position];

            // A recycled cell is reused as is; otherwise the layout is inflated with no parent.
            var itemView = convertView ?? LayoutInflater.FromContext(_context)
                               .Inflate(Resource.Layout.GoalCalendarDayItemView, null);


            var textView = itemView.FindViewById<TextViewX>(Resource.Id.CalendarDayTextView);
            textView.Text = item.Title;

            // The date style is applied only to untracked days that are not hidden; other cells
            // keep their current style.
            if (item.IsCompleted == null && !item.IsHidden)
            {
                textView.Style = item.DateStyle;
            }

            itemView.FindViewById<View>(Resource.Id.activeView).Visibility = item.IsToday ? ViewStates.Visible : ViewStates.Gone;
            var stateImage = itemView.FindViewById<ImageView>(Resource.Id.dayStateImageView);
            
            // IsCompleted is a nullable bool: true shows the active icon, false shows the failed
            // icon, and null hides the icon.
            if (item.IsCompleted != null)
            {
                stateImage.SetImageResource(item.IsCompleted.Value ? AppResources.Drawable.DayActiveId : AppResources.Drawable.DayFailedId);
                stateImage.Visibility = ViewStates.Visible;
                return itemView;
            }
            else
            {
                stateImage.Visibility = ViewStates.Gone;
            }
            return itemView;
        }

        public override int Count => _items.Count;

        public override GoalDayModel this[int position] => _items[position];

        /// <summary>
        /// Returning false makes the list ask IsEnabled for each position.
        /// </summary>
        public override bool AreAllItemsEnabled()
        {
            return false;
        }

        public override bool IsEnabled(int position)
        {
            var item = _items[position];

            // For example, an active day already marked done is tappable only if its Date equals
            // today's local date.
            if (item.IsActive)
            {
                if (item.IsCompleted == null)
                    return true;
                return item.Date == DateTime.Now.Date;
            }

            return false;
        }
    }
}
