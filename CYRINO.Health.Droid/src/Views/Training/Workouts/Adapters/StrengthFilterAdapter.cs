/*
 * Gives WorkoutNoEquipmentFilterItem rows their own view type, 2, so a subclass can inflate a
 * distinct layout for them; all other items keep the view type chosen by CustomFilterAdapter.
 */
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Filter;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Adapters
{
    public class StrengthFilterAdapter : CustomFilterAdapter
    {
        public StrengthFilterAdapter(IMvxAndroidBindingContext context) : base(context)
        {
        }

        public override int GetItemViewType(int position)
        {
            var item = GetItem(position);
            if (item is WorkoutNoEquipmentFilterItem)
            {
                return 2;
            }

            return base.GetItemViewType(position);
        }
    }
}
