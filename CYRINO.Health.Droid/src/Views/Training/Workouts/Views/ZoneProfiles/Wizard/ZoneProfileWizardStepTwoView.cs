/*
 * Wizard step asking whether the user knows their AT, with two tappable rows: one for a confident
 * yes and one asking to be guided. Init fills the title and both row labels from the shared
 * strings and hooks the rows' clicks. Each click waits for the press animation and then runs its
 * view model command, doing nothing when the view model or command is null.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard
{
    /// <summary>
    /// Shown in the root content frame with fade animations and put on the back stack, so the
    /// navigation service's close (Back through the base fragment) finds this step.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.ContentFrame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in,
        Resource.Animation.abc_fade_out)]
    [Register("lt.workout.droid.views.zoneprofiles.wizard.ZoneProfileWizardStepTwoView")]
    public class ZoneProfileWizardStepTwoView : BaseBackNavigationFragment<ZoneProfileWizardStepTwoViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.ZoneProfileWizardStepTwoView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            Init(view);
            return view;
        }

        private void Init(View view)
        {
            // The texts are set in code on every view creation, so the labels always come from
            // AppRes.Strings.
            view.FindViewById<TextViewX>(Resource.Id.tvWizardStepTwoTitle).Text = AppRes.Strings.DoYouKnowYourAT;
            view.FindViewById<TextViewX>(Resource.Id.tvYesConfident).Text = AppRes.Strings.YesConfidentKnowAT;
            view.FindViewById<TextViewX>(Resource.Id.tvGuideMe).Text = AppRes.Strings.GuideMeOneMoreTime;
            view.FindViewById<RelativeLayout>(Resource.Id.rlConfident).Click += RLConfidentAT_Click;
            view.FindViewById<RelativeLayout>(Resource.Id.rlGuideMe).Click += RlGuideMe_Click;
        }

        private async void RLConfidentAT_Click(object sender, System.EventArgs e)
        {
            // Awaited so the row's press animation plays before the command runs, which is why the
            // handler is async void.
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.ConfidentAtCommand?.Execute(null);
        }

        private async void RlGuideMe_Click(object sender, System.EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.GuideMeCommand?.Execute(null);
        }
    }
}
