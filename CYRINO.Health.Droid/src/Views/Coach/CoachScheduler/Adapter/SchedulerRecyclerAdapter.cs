/*
 * Recycler adapter for one scheduler page. It builds a ScrollListenerBubble that knows the screen
 * height. Whenever it creates a holder for a bubble row, it finds the bubble container in that row
 * and gives it to the listener, so scrolling can fade and shift the bubble.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using CYRINO.Health.Droid.Views.Coach.CoachScheduler.Adapter.ItemTemplateSelector;

using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.Coach.CoachScheduler.Adapter
{
    public class SchedulerRecyclerAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// Created once in the constructor; SchedulerAdapter registers it as the list's scroll
        /// listener.
        /// </summary>
        public ScrollListenerBubble ScrollListener { get; }
        public RelativeLayout BubbleHolder { get; private set; }

        public SchedulerRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
            // Screen height in pixels, from the display metrics of the binding context's inflater
            // context; the listener compares the bubble's bottom edge against it.
            this.ScrollListener = new ScrollListenerBubble(this.BindingContext.LayoutInflaterHolder.LayoutInflater.Context.Resources.DisplayMetrics.HeightPixels);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = base.OnCreateViewHolder(parent, viewType);
            // Only bubble rows carry a bubble container. Each new bubble holder replaces the
            // previous one, so the listener always tracks the most recently created bubble.
            if (viewType == SchedulerItemTemplateSelector.ScheduleBubble)
            {
                this.BubbleHolder = holder.ItemView.FindViewById<RelativeLayout>(Resource.Id.scheduler_bubble_holder);
                this.ScrollListener.BubbleHolder = this.BubbleHolder;
            }

            return holder;
        }
    }
}
