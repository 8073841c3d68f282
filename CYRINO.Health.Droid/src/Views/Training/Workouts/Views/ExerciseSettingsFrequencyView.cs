/*
 * Declares a back-navigation fragment for the exercise frequency settings, shown in the root
 * navigation view model's content frame with fade-in and fade-out transitions in both directions.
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
    /// <summary>
    /// Settings page for the exercise frequency; its content comes only from the layout and its
    /// bindings.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Register("lt.workout.droid.views.ExerciseSettingsFrequencyView")]
    public class ExerciseSettingsFrequencyView : BaseBackNavigationFragment<ExerciseSettingsFrequencyViewModel>
    {
        /// <summary>
        /// This frequency settings layout resource is the only member the class sets itself;
        /// everything else comes from the base back-navigation fragment.
        /// </summary>
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_exercise_settings_frequency;
    }
}
