/*
 * Serves a view pager whose pages are months of the goal calendar. Each page view gets a fresh
 * GoalCalendarDaysAdapter, filled with that month model's days and set on the page's days grid.
 * Taps on a grid cell become a DayClick event that carries the day model and the cell's on-screen
 * bounds. DestroyItem undoes this setup by unhooking the click handler and disposing the grid's
 * adapter, then lets the base class remove the page.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform.Droid.Platform;
using Orientation = Android.Widget.Orientation;

namespace CYRINO.Health.Droid.Views.Goal.Adapters
{
    public class GoalCalendarMonthPageAdapter : MvxBindablePagerAdapter
    {
        /// <summary>
        /// Raised for every tap on a day cell of any page. Subscribers get the tapped day model
        /// plus the cell's screen position and size.
        /// </summary>
        public event EventHandler<DayItemClickEventArgs> DayClick;

        public GoalCalendarMonthPageAdapter(Context context) : base(context)
        {
        }

        public GoalCalendarMonthPageAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            var bindableView = base.GetBindableView(convertView, source, parent, templateId);

            var gridView = bindableView.FindViewById<GridView>(Resource.Id.DaysGridView);

            // Each page gets its own days adapter. The source must be a GoalMonthModel, or the
            // cast below throws.
            var adapter = new GoalCalendarDaysAdapter(this.Context, false);

            adapter.SetItemSource(((GoalMonthModel) source).Days);

            gridView.Adapter = adapter;

            // One handler serves every page. It looks the tapped day up through the sending grid's
            // own adapter, so it needs no per-page state.
            gridView.ItemClick += GridView_ItemClick;

            return bindableView;
        }

        private void GridView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var gridView = (GridView) sender;

            var adapter = (GoalCalendarDaysAdapter) gridView.Adapter;

            this.DayClick?.Invoke(this,new DayItemClickEventArgs(adapter[e.Position], e.View));
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj)
        {
            var bindableView = (View) obj;

            var gridView = bindableView.FindViewById<GridView>(Resource.Id.DaysGridView);

            // Unhooks the handler that GetBindableView attached, so the destroyed grid no longer
            // points back at this adapter through its click event.
            gridView.ItemClick -= GridView_ItemClick;

            ((GridView) bindableView.FindViewById(Resource.Id.DaysGridView)).Adapter.Dispose();

            base.DestroyItem(container, position, obj);
        }

        public class DayItemClickEventArgs : EventArgs
        {
            public int X { get; }
            public int Y { get; }
            public int Width { get; }
            public int Height { get; }

            public GoalDayModel DayModel { get; }

            public View ItemView { get; }

            /// <summary>
            /// Captures the cell's bounds once, at construction. For example, a 96x96 cell at
            /// screen (120, 640) gives X=120, Y=640 and Width=Height=96. Scrolling afterwards does
            /// not update these values.
            /// </summary>
            public DayItemClickEventArgs(GoalDayModel model, View itemView)
            {
                this.ItemView = itemView;

                this.DayModel = model;

                var location = new int[2];

                itemView.GetLocationOnScreen(location);

                this.X = location[0];

                this.Y = location[1];

                this.Width = itemView.Width;

                this.Height = itemView.Height;
            }
        }
    }
}
