/*
 * Shows the exercise settings screen and turns taps on its two rows into the view model's
 * frequency and type commands. Each tap first awaits the row's material press animation. A shared
 * flag drops further taps on either row until the running tap has executed its command.
 */
using System;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Infrastructure;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Register("lt.workout.droid.views.ExerciseSettingsView")]
    public class ExerciseSettingsView : BaseBackNavigationFragment<ExerciseSettingsViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_exercise_settings;

        /// <summary>
        /// Shared by both rows, so while one row's animation runs, taps on the other row are
        /// dropped as well.
        /// </summary>
        private bool _cellInAnimation;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            // The click handlers are attached to the rows of each newly inflated view.
            view.FindViewById<LinearLayoutX>(Resource.Id.LLShowFrequenciesHolder).Click += LLShowFrequenciesHolder_Click;
            view.FindViewById<LinearLayoutX>(Resource.Id.LLShowTypesHolder).Click += LLShowTypesHolder_Click;

            return view;
        }

        /// <summary>
        /// The flag is set before awaiting, so a second tap during the animation delay returns at
        /// once. The command runs only if the view model still exists and exposes it.
        /// </summary>
        private async void LLShowFrequenciesHolder_Click(object sender, EventArgs e)
        {
            if (this.ViewModel == null || _cellInAnimation)
            {
                return;
            }

            _cellInAnimation = true;
            await Helpers.Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            this.ViewModel?.ShowFrequencies?.Execute();
            _cellInAnimation = false;
        }

        /// <summary>
        /// Same gating as the frequencies row, but runs the ShowTypes command.
        /// </summary>
        private async void LLShowTypesHolder_Click(object sender, EventArgs e)
        {
            if (this.ViewModel == null || _cellInAnimation)
            {
                return;
            }

            _cellInAnimation = true;
            await Helpers.Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            this.ViewModel?.ShowTypes?.Execute();
            _cellInAnimation = false;
        }
    }
}
