/*
 * Bindable row view created by StrengthWorkoutEquipmentListViewAdapter; it passes its arguments
 * unchanged to MvxListItemView and adds no behaviour.
 */
using Android.Content;
using Android.Views;

using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength.Equipment
{
    public class StrengthWorkoutEquipmentListViewItem : MvxListItemView
    {
        public StrengthWorkoutEquipmentListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflater, dataContext, parent, templateId)
        {
        }
    }
}
