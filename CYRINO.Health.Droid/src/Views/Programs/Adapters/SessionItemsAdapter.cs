/*
 * Binds a list of program sessions, all drawn with one row layout. On each bind, the row's session
 * name label gets a transition name taken from the session's group id, so each session row carries
 * a distinct name for shared element transitions.
 */
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class SessionItemsAdapter : MvxRecyclerAdapterX
    {
        public SessionItemsAdapter()
        {
        }

        public SessionItemsAdapter(IMvxAndroidBindingContext context) : base(context)
        {
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType,
            IMvxAndroidBindingContext bindingContext)
        {
           
                // Every view type is inflated from the same session row layout.
                return bindingContext.BindingInflate(Resource.Layout.item_program_sessions, parent, false);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var sessionItemModel = GetItem(position) as SessionItemViewModel;

            if (sessionItemModel != null)
            {
                // Only SessionItemViewModel rows get a name. Example: a group id of 42 gives the
                // transition name "42".
                holder.ItemView.FindViewById(Resource.Id.session_name_label).TransitionName =
                    sessionItemModel.SessionGroupId.ToString();
            }
            

            base.OnBindViewHolder(holder, position);
        }
    }
}
