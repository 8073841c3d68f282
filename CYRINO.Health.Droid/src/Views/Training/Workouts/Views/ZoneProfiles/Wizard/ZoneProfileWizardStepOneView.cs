/*
 * Shows the first step of the zone-profile wizard: a toolbar title and two tappable rows, one for
 * entering heart zones directly and one for being guided. OnCreateView inflates the layout through
 * the base fragment and passes it to Init, which fills every label from AppRes.Strings and
 * attaches the row click handlers. Each handler waits for the press animation and then runs one
 * view model command.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using System;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Android.Runtime.Register("lt.workout.droid.ZoneProfileWizardStepOneView")]
    public class ZoneProfileWizardStepOneView : BaseBackNavigationFragment<ZoneProfileWizardStepOneViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.view_training_workout_zone_progile_step_one;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            Init(view);
            return view;
        }

        /// <summary>
        /// Init runs once for each created view. The click handlers go on the RelativeLayout rows,
        /// not on their text views, so a tap anywhere in a row triggers them.
        /// </summary>
        private void Init(View view)
        {
            view.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tv_toolbar_title).Text = AppRes.Strings.DoYouKnowYourHeartZones;

            // Head
            var rlReadyToEnter = view.FindViewById<RelativeLayout>(Resource.Id.rl_ready_to_enter);
            view.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tv_ready_to_enter).Text = AppRes.Strings.YesReadyToEnter;
            rlReadyToEnter.Click += RlReadyToEnter_Click;

            // Body
            var rlGuideMe = view.FindViewById<RelativeLayout>(Resource.Id.rl_guide_me);
            view.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tv_guide_me).Text = AppRes.Strings.GuideMe;
            rlGuideMe.Click += RlGuideMe_Click;
        }

        private async void RlReadyToEnter_Click(object sender, EventArgs e)
        {
            // The command waits for the press animation, so the ripple is visible before
            // navigation starts.
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.ReadyToEnterCommand?.Execute(null);
        }

        /// <summary>
        /// This mirrors the ready-to-enter handler. The null-conditional calls mean that a tap
        /// landing after the view model or its command is gone does nothing instead of throwing.
        /// </summary>
        private async void RlGuideMe_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.GuideMeCommand?.Execute(null);
        }
    }
}
