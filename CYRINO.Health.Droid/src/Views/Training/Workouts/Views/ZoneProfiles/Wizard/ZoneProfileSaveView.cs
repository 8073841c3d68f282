/*
 * Runs the last step of the zone profile wizard, where the user types a profile name and then
 * finishes or goes back. A hidden focus view takes focus away from the name field whenever the
 * keyboard closes or a button is pressed, so the field stops being edited before any command runs.
 * The keyboard-minimize callback is attached only between OnResume and OnPause.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls.EditText;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using static Android.Views.View;
using CYRINO.Health.Core.Resources;
using static Android.Widget.TextView;
using CYRINO.Health.Droid.CustomUI.Controls;
using MvvmCross.Platform.WeakSubscription;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Android.Runtime.Register("lt.workout.droid.views.zoneprofiles.wizard.ZoneProfileSaveView")]
    public class ZoneProfileSaveView : BaseBackNavigationFragment<ZoneProfileSaveViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.view_training_workout_zone_progile_step_three;
        View _root;
        /// <summary>
        /// Receives focus in place of the name field whenever editing should end.
        /// </summary>
        View _fakeFocus;
        TextViewX _tvEnterName;
        EditTextX _edName;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _root = base.OnCreateView(inflater, container, savedInstanceState);

            Init(_root);
            return _root;
        }

        /// <summary>
        /// Handlers attached here are never detached, so this must run once per created view.
        /// </summary>
        private void Init(View view)
        {
            _tvEnterName = view.FindViewById<TextViewX>(Resource.Id.tv_toolbar_subtext);
            _tvEnterName.Text = AppRes.Strings.EnterZoneProfileName;
            _edName = view.FindViewById<EditTextX>(Resource.Id.ed_name);
            _edName.EditorAction += Name_EditorAction;
            view.FindViewById<ButtonX>(Resource.Id.btn_finish).Click += FinishBtn_Click;
            view.FindViewById<ButtonX>(Resource.Id.btn_back).Click += BackBtn_Click;
            _fakeFocus = view.FindViewById(Resource.Id.fake_focus);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Set on resume and cleared on pause, so closing the keyboard moves focus only while
            // the fragment is in the foreground.
            _edName.OnKeyboardMinimize = OnKeyboardMinimize;
        }

        private void OnKeyboardMinimize()
        {
            _fakeFocus.RequestFocus();
        }

        public override void OnPause()
        {
            base.OnPause();
            _edName.OnKeyboardMinimize = null;
        }

        /// <summary>
        /// Done hides the keyboard and moves focus away; the event is always left unhandled, so the
        /// default editor handling still runs for every action.
        /// </summary>
        private void Name_EditorAction(object sender, EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                UIHelper.HideKeyboard(this);
                _fakeFocus.RequestFocus();
            }

            e.Handled = false;
        }

        /// <summary>
        /// The keyboard is closed and focus moved before the animation delay, so the name field is
        /// no longer being edited when the finish command runs.
        /// </summary>
        private async void FinishBtn_Click(object sender, EventArgs e)
        {
            UIHelper.HideKeyboard(this);
            _fakeFocus.RequestFocus();

            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.FinishCommand?.Execute(null);
        }

        /// <summary>
        /// Same order as finish: close the keyboard and drop focus, wait for the animation, then go
        /// back to the overview.
        /// </summary>
        private async void BackBtn_Click(object sender, EventArgs e)
        {
            UIHelper.HideKeyboard(this);
            _fakeFocus.RequestFocus();

            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.BackToOverviewCommand?.Execute(null);
        }
    }
}
