/*
 * Pager adapter for the strength-workout details screen, with one page per tab view model.
 * GetBindableView picks a layout from the page's view model type (overview, equipment or
 * exercises) and passes it to the MvvmCross base. The base then calls CreateBindableView with that
 * layout id to build the matching tab view. The two methods must stay in step: each view model
 * type maps to one layout and each layout to one tab view class, and an unknown type or layout
 * throws NotSupportedException.
 */
using Android.Content;
using Android.Gms.Cast;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Droid.Views.Adapters;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength.Equipment;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength.Exercises;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;
using System;


namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength
{
    public class StrengthWorkoutDetailsTabsAdapter : MvxBindablePagerAdapter
    {
        public StrengthWorkoutDetailsTabsAdapter(Context context) : base(context)
        { }

        public StrengthWorkoutDetailsTabsAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        { }

        /// <summary>
        /// Maps the layout id chosen in GetBindableView to its tab view class, giving it the
        /// adapter's context and inflater holder plus the page's data context and parent.
        /// </summary>
        protected override MvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            if (templateId == Resource.Layout.listitem_workout_strength_overview)
            {
                return new StrengthWorkoutTabOverview(
                                Context,
                                BindingContext.LayoutInflaterHolder,
                                dataContext,
                                parent,
                                templateId);
            }
            else if (templateId == Resource.Layout.listitem_workout_strength_equipment)
            {
                return new StrengthWorkoutTabEquipment(
                                Context,
                                BindingContext.LayoutInflaterHolder,
                                dataContext,
                                parent,
                                templateId);
            }
            else if (templateId == Resource.Layout.listitem_workout_strength_exercises)
            {
                return new StrengthWorkoutTabExercises(
                                Context,
                                BindingContext.LayoutInflaterHolder,
                                dataContext,
                                parent,
                                templateId);
            }

            // Reached for any layout id without a branch here, for example when a new view model
            // type is mapped in GetBindableView but not added here.
            throw new NotSupportedException(
                $"Template with ID {templateId} is not supported.");
        }

        protected override View GetBindableView(
            View convertView, object source, ViewGroup parent, int templateId)
        {
            // The templateId passed in is overwritten: only the source's runtime type decides the
            // layout.
            if (source is StrengthWorkoutTabOverviewViewModel)
            {
                templateId = Resource.Layout.listitem_workout_strength_overview;
            }
            else if (source is StrengthWorkoutTabEquipmentViewModel)
            {
                templateId = Resource.Layout.listitem_workout_strength_equipment;
            }
            else if (source is StrengthWorkoutTabExercisesViewModel)
            {
                templateId = Resource.Layout.listitem_workout_strength_exercises;
            }
            else
            {
                throw new NotSupportedException(
                    $"Model of type {source.GetType().Name} is not supported.");
            }

            var view = base.GetBindableView(convertView, source, parent, templateId);

            // A null view from the base is turned into an exception here instead of being handed
            // back to the pager.
            if (view == null)
            {
                throw new NullReferenceException("view");
            }

            return view;
        }
    }
}
