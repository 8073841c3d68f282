/*
 * Wizard step in which the user types an AT value into one edit field and then moves on or goes
 * back. Init wires the title, the field and both buttons onto the view the base fragment returns.
 * OnResume and OnPause attach and detach the field's keyboard-minimize callback; that callback,
 * like the Done action, moves focus to a hidden view. Both buttons hide the keyboard and wait for
 * the press animation before running their view model command.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAT;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls.EditText;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterAT
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.ContentFrame, true,
                              Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out,
                              Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Register("lt.workout.droid.views.zoneprofiles.wizard.enterat.ZoneProfileEnterATView")]
    public class ZoneProfileEnterATView : BaseBackNavigationFragment<ZoneProfileEnterATViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.ZoneProfileEnterATView;

        /// <summary>
        /// Hidden view that takes focus so the edit field loses it once the keyboard goes away.
        /// </summary>
        private View _fakeFocus;
        private EditTextX _etEnterAT;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Runs on every view creation, so the fields always point at the current view;
            // OnResume depends on _etEnterAT having been set here.
            Init(view);
            return view;
        }

        private void Init(View view)
        {
            _fakeFocus = view.FindViewById(Resource.Id.vFakeFocus);
            var tvTitle = view.FindViewById<TextView>(Resource.Id.tvEnterATTitle);
            tvTitle.Text = AppRes.Strings.EnterAT;

            _etEnterAT = view.FindViewById<EditTextX>(Resource.Id.etEnterAT);
            _etEnterAT.EditorAction += At_EditorAction;

            var btnNext = view.FindViewById<ButtonX>(Resource.Id.btnNext);
            btnNext.Click += NextBtn_Click;

            var btnBack = view.FindViewById<ButtonX>(Resource.Id.btnBack);
            btnBack.Click += BackBtn_Click;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Assigned only while resumed and cleared in OnPause, so a paused fragment never
            // reacts to the keyboard closing.
            _etEnterAT.OnKeyboardMinimize = OnKeyboardMinimize;
        }

        private void OnKeyboardMinimize()
        {
            _fakeFocus.RequestFocus();
        }

        public override void OnPause()
        {
            base.OnPause();
            _etEnterAT.OnKeyboardMinimize = null;
        }

        private void At_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                _fakeFocus.RequestFocus();
                UIHelper.HideKeyboard(this);
            }
            // Left unhandled so the platform still applies its own handling of the action after
            // focus has moved.
            e.Handled = false;
        }

        private async void NextBtn_Click(object sender, System.EventArgs e)
        {
            UIHelper.HideKeyboard(this);
            // Waits so the button's press animation is seen before the command runs; a missing
            // view model or command then makes the tap do nothing.
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.NextCommand?.Execute(null);
        }

        private async void BackBtn_Click(object sender, System.EventArgs e)
        {
            UIHelper.HideKeyboard(this);
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.BackToOverviewCommand?.Execute(null);
        }
    }
}
