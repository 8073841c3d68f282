/*
 * Declares the exercise settings types screen: a fragment shown in the main content frame with
 * fade transitions, whose behaviour all comes from the base back-navigation fragment.
 */
using Android.Runtime;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Infrastructure;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Register("lt.workout.droid.views.ExerciseSettingsTypesView")]
    [MvxViewFor((typeof(ExerciseSettingsTypesViewModel)))]
    public class ExerciseSettingsTypesView : BaseBackNavigationFragment<ExerciseSettingsTypesViewModel>
    {
        /// <summary>
        /// The layout resource the base fragment inflates.
        /// </summary>
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_exercise_settings_types;
    }
}
