/*
 * Extends the strength filter adapter with its own layout for the no-equipment filter row. View
 * type 2, which StrengthFilterAdapter assigns to WorkoutNoEquipmentFilterItem, is inflated from
 * ItemStrengthWorkoutNoEquipmentFilter, and every other type is left to the base adapter.
 */
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Filter;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Adapters
{
    public class HealthStrengthFilterAdapter : StrengthFilterAdapter
    {
        public HealthStrengthFilterAdapter(IMvxAndroidBindingContext context) : base(context)
        {
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType,
                                                     IMvxAndroidBindingContext bindingContext)
        {
            View inflatedView = null;

            if (viewType == 2)
            {
                inflatedView = bindingContext.BindingInflate(Resource.Layout.ItemStrengthWorkoutNoEquipmentFilter, parent, false);
                return inflatedView;
            }

            inflatedView = base.InflateViewForHolder(parent, viewType, bindingContext);

            return inflatedView;
        }
    }
}
