/*
 * Renders one historical workout row from a bound layout and shows or hides its check-mark column
 * to match the row view model's edit mode. The constructor binds the view's IsInEditMode one-way
 * to the view model. The property setter then either animates a horizontal expand or collapse of
 * the check column, or switches its visibility at once.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.History
{
    public class HistoricalWorkoutItemView : RelativeLayout, IMvxBindingContextOwner
    {
        const int AnimationDuration = 300;

        private readonly LinearLayout _checkImageWrapper;

        bool _isInEditMode;

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxAndroidBindingContext AndroidBindingContext => BindingContext as IMvxAndroidBindingContext;

        /// <summary>
        /// The `as` cast yields null when the data context is missing or is of another type.
        /// </summary>
        private HistoricalWorkoutItemViewModel ViewModel => BindingContext.DataContext as HistoricalWorkoutItemViewModel;

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set
            {
                // Animation runs only for a real change while the view is attached. A value set
                // before attachment (such as the first binding value) or a repeated value goes
                // straight to ConfigMode, so the column starts in the right state without sliding.
                if (_isInEditMode != value && IsAttachedToWindow)
                {
                    _isInEditMode = value;
                    ConfigModeAnimated();
                    return;
                }

                _isInEditMode = value;
                ConfigMode();
            }
        }

        public HistoricalWorkoutItemView(Context context, IMvxAndroidBindingContext bindingContext) : base(context)
        {
            BindingContext = bindingContext;

            AndroidBindingContext.BindingInflate(Resource.Layout.worout_historical_list_item, this);

            _checkImageWrapper = FindViewById<LinearLayout>(Resource.Id.workoutItemListCheck);

            // Created after the wrapper lookup, because applying the binding can set IsInEditMode
            // at once, and that touches _checkImageWrapper.
            this.CreateBinding(this).For(v => v.IsInEditMode).To((HistoricalWorkoutItemViewModel vm) => vm.IsInEditMode).OneWay().Apply();
        }

        void ConfigMode()
        {
            if (IsInEditMode)
            {
                _checkImageWrapper.Visibility = Android.Views.ViewStates.Visible;
                // Resets the width to wrap content, so the column takes its natural size when
                // shown without animation.
                _checkImageWrapper.LayoutParameters.Width = LayoutParams.WrapContent;
            }
            else
            {
                _checkImageWrapper.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        void ConfigModeAnimated()
        {
            if (IsInEditMode)
            {
                AnimationHelper.Expand(_checkImageWrapper, AnimationHelper.SlideOrientation.Horizontal, AnimationDuration);
            }
            else
            {
                AnimationHelper.Collapse(_checkImageWrapper, AnimationHelper.SlideOrientation.Horizontal, AnimationDuration);
            }
        }
    }
}
