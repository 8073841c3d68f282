/*
 * Exercises tab of a strength workout: the constructor finds the exercises MvxRecyclerViewX and
 * binds IsDataLoading from StrengthWorkoutTabExercisesViewModel. The recycler view is hidden while
 * data loads and passed to the animation helper once loading ends. No adapter is set here.
 */
using Android.Content;
using Android.Views;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Droid.CustomUI.Controls;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength.Exercises
{
    public class StrengthWorkoutTabExercises : MvxListItemView
    {
        private MvxRecyclerViewX lvWorkoutExercises;

        public bool IsDataLoading
        {
            get
            {
                return false;
            }
            set
            {
                // True makes the list transparent at once and returns. False passes it to
                // Animations.AnimateAlphaToOne.
                if (value)
                {
                    lvWorkoutExercises.Alpha = 0;
                    return;
                }

                Animations.AnimateAlphaToOne(lvWorkoutExercises);
            }
        }

        public StrengthWorkoutTabExercises(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflater, dataContext, parent, templateId)
        {
            // Looked up before the binding is applied, so the setter does not run against an
            // unassigned field.
            lvWorkoutExercises = Content.FindViewById<MvxRecyclerViewX>(Resource.Id.lv_workout_exercises);

            var bindings = this.CreateBindingSet<StrengthWorkoutTabExercises, StrengthWorkoutTabExercisesViewModel>();

            bindings.Bind(this).For(v => v.IsDataLoading).To(vm => vm.IsDataLoading);

            bindings.Apply();
        }
    }
}
