/*
 * Equipment tab of a strength workout, built as a bindable list item. Its constructor finds the
 * equipment MvxListView, gives it the equipment adapter and binds IsDataLoading from the view
 * model. A loading state then hides the list, and finished loading passes it to the animation
 * helper.
 */
using Android.Content;
using Android.Views;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Android.Util;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength.Equipment
{
    public class StrengthWorkoutTabEquipment : MvxListItemView
    {
        private MvxListView lvWorkoutEquipment;

        /// <summary>
        /// Driven only by writes from the binding: true sets the list alpha to 0 at once, and false
        /// passes the list to Animations.AnimateAlphaToOne. The getter always reports false.
        /// </summary>
        public bool IsDataLoading
        {
            get
            {
                return false;
            }
            set
            {
                if (value)
                {
                    lvWorkoutEquipment.Alpha = 0;
                    return;
                }

                Animations.AnimateAlphaToOne(lvWorkoutEquipment);
            }
        }

        public StrengthWorkoutTabEquipment(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflater, dataContext, parent, templateId)
        {
            // Must run before bindings.Apply, because the first IsDataLoading value from the view
            // model goes straight to this field.
            lvWorkoutEquipment = Content.FindViewById<MvxListView>(Resource.Id.lv_workout_equipment);
            // The adapter shares this item's binding context, cast to the Android binding context
            // type so it can reach the layout inflater.
            lvWorkoutEquipment.Adapter = new StrengthWorkoutEquipmentListViewAdapter(Content.Context, (IMvxAndroidBindingContext)BindingContext);

            var bindings = this.CreateBindingSet<StrengthWorkoutTabEquipment, StrengthWorkoutTabEquipmentViewModel>();

            bindings.Bind(this).For(v => v.IsDataLoading).To(vm => vm.IsDataLoading);

            bindings.Apply();
        }
    }
}
