/*
 * Shows the strength workout overview tab as a pager page that hides its scroll content while the
 * view model reports loading and fades it back in afterwards. The constructor looks up the scroll
 * view before binding, because the IsDataLoading setter writes straight to that field.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using System.Linq.Expressions;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength
{
    public class StrengthWorkoutTabOverview : MvxListItemView
    {
        /// <summary>
        /// A one-way target for the binding. The getter always returns false. The setter hides the
        /// content while loading and fades it in when loading finishes.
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
                    svContent.Alpha = 0;
                }
                else
                {
                    Animations.AnimateAlphaToOne(svContent);
                }
            }
        }

        private ScrollView svContent;

        public StrengthWorkoutTabOverview(
            Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
        {
            // If the inflated layout has no svContent view, this field stays null and the first
            // value the binding sets makes the setter throw.
            svContent = Content.FindViewById<ScrollView>(Resource.Id.svContent);

            var bindingSet = this.CreateBindingSet<StrengthWorkoutTabOverview, StrengthWorkoutTabOverviewViewModel>();
            bindingSet.Bind(this).For(v => v.IsDataLoading).To(vm => vm.IsDataLoading);
            // Applying the set pushes the current view model value at once, so a tab whose view
            // model is already loading starts hidden.
            bindingSet.Apply();
        }
    }
}
