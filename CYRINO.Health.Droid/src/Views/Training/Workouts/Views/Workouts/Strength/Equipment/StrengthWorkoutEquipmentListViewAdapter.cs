/*
 * MvvmCross list adapter for the strength workout equipment list: it builds
 * StrengthWorkoutEquipmentListViewItem rows with the binding context's inflater holder and uses
 * one fixed row layout for every item.
 */
using Android.Content;
using Android.Views;

using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform.Core;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength.Equipment
{
    public class StrengthWorkoutEquipmentListViewAdapter : MvxAdapter
    {
        public StrengthWorkoutEquipmentListViewAdapter(Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {
        }

        /// <summary>
        /// Each new row gets this adapter's context and the inflater holder of its binding context,
        /// together with the item it displays.
        /// </summary>
        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            return new StrengthWorkoutEquipmentListViewItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // The templateId passed in is ignored: every row is inflated from
            // item_workout_exercises_image, whatever template was asked for.
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.item_workout_exercises_image);
        }
    }
}
