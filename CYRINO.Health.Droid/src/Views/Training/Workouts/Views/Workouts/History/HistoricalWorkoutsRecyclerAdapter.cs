/*
 * A recycler adapter that builds a HistoricalWorkoutItemView for every row, handing each one the
 * binding context MvxRecyclerAdapter supplies so the row's bindings attach to its item view model.
 */
using Android.Content;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.History
{
    public class HistoricalWorkoutsRecyclerAdapter : MvxRecyclerAdapter
    {
        Context Context { get; }

        public HistoricalWorkoutsRecyclerAdapter(Context context, IMvxAndroidBindingContext bindingContext) :
            base(bindingContext)
        {
            Context = context;
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // parent and viewType are ignored, so every row uses the same view type.
            return new HistoricalWorkoutItemView(Context, bindingContext);
        }
    }
}
