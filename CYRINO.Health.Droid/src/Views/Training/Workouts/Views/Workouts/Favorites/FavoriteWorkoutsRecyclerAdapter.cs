/*
 * An adapter creates a FavoriteWorkoutRecyclerViewItem for each view holder and keeps each item's
 * AttachedToRecyclerView flag in step with window attach and detach. The item relies on that flag
 * to decide when to apply or animate the edit mode.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Favorites
{
    public class FavoriteWorkoutsRecyclerAdapter : MvxRecyclerAdapter
    {
        public FavoriteWorkoutsRecyclerAdapter(): base() { }

        public FavoriteWorkoutsRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext) { }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // Items take the current top activity as their context, not the parent's context.
            var currentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();

            return new FavoriteWorkoutRecyclerViewItem(currentTopActivity.Activity, bindingContext);
        }

        public override void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
            // Setting the flag also resets the item's layout count, so its next layout applies the
            // current edit mode.
            base.OnViewAttachedToWindow(holder);

            ((holder as MvxRecyclerViewHolder).ItemView as FavoriteWorkoutRecyclerViewItem).AttachedToRecyclerView = true;
        }

        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            base.OnViewDetachedFromWindow(holder);

            ((holder as MvxRecyclerViewHolder).ItemView as FavoriteWorkoutRecyclerViewItem).AttachedToRecyclerView = false;
        }
    }
}
