/*
 * Pager adapter whose pages are all inflated from view_scheduler_main with the pager's binding
 * context. Each page's scheduler list is then set up in code. It gets a new
 * SchedulerRecyclerAdapter sharing that binding context, the scheduler item template selector, a
 * vertical linear layout manager and the recycler adapter's scroll listener. SchedulerOverviewView
 * creates this adapter with the fragment's binding context, so page content binds against that
 * context.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;

using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler.Abstractions;
using CYRINO.Health.Droid.Views.Adapters;
using CYRINO.Health.Droid.Views.Coach.CoachScheduler.Adapter.ItemTemplateSelector;

using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Coach.CoachScheduler.Adapter
{
    public class SchedulerAdapter : MvxBindablePagerAdapter
    {
        public SchedulerAdapter(Context context) : base(context)
        {
        }

        public SchedulerAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            // The templateId argument is ignored; every page uses the same scheduler layout.
            var bindableView = base.GetBindableView(convertView, source, parent, Resource.Layout.view_scheduler_main);
            // When the base returns no view, the list setup is skipped and null is passed on.
            if (bindableView != null)
            {
                var schedulerRecyclerView = bindableView.FindViewById<CustomUI.Controls.MvxRecyclerViewX>(Resource.Id.scheduler_main_list);
                // A new recycler adapter per page, so each page has its own scroll listener and
                // bubble holder.
                var schedulerRecyclerAdapter = new SchedulerRecyclerAdapter(this.BindingContext);
                schedulerRecyclerView.ItemTemplateSelector = new SchedulerItemTemplateSelector();
                schedulerRecyclerView.Adapter = schedulerRecyclerAdapter;
                schedulerRecyclerView.SetLayoutManager(new LinearLayoutManager(this.Context));
                // Tells RecyclerView that adapter content changes do not change the list's own
                // size, which lets it skip relayout of the list itself.
                schedulerRecyclerView.HasFixedSize = true;
                // This listener is the same instance the recycler adapter later gives the bubble
                // container to, so scrolling this list moves that page's bubble.
                schedulerRecyclerView.AddOnScrollListener(schedulerRecyclerAdapter?.ScrollListener);
            }

            return bindableView;
        }
    }
}
