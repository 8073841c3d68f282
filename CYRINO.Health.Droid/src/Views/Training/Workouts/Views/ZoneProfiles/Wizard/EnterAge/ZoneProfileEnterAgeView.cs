/*
 * Wizard step where the user enters an age and picks an experience level for a zone profile. Init
 * looks up the views, fills their texts from the localized strings and wires the click and editor
 * handlers. The keyboard-minimize callback is attached in OnResume and detached in OnStop. Each
 * button and choice first hides the keyboard and moves focus to vFakeFocus so the age field loses
 * focus. The buttons then wait for the material animation before running the view model's Next or
 * Back command.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Runtime;
using Android.Widget;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAge;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.EditText;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterAge
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true)]
    [Register("lt.workout.droid.views.zoneprofiles.wizard.enterage.ZoneProfileEnterAgeView")]
    public class ZoneProfileEnterAgeView : BaseBackNavigationFragment<ZoneProfileEnterAgeViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.fragment_zoneprofile_wizard_enterage;

        private EditTextX tvAge;
        private TextViewX tvImBeginner;
        private TextViewX tvWorkout2Or3Times;
        private TextViewX tvWorkout3PlusTimes;
        private View vRoot;
        /// <summary>
        /// Focus target that takes focus away from the age field whenever the keyboard is
        /// dismissed.
        /// </summary>
        private View vFakeFocus;

        /// <summary>
        /// Guards AnimateBackgroundAndExecuteCommand against being re-entered while it runs.
        /// </summary>
        private bool cellInAnimation = false;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // AdjustResize makes the window resize when the soft keyboard opens, so the layout
            // shrinks instead of being covered.
            Activity.Window.SetSoftInputMode(SoftInput.AdjustResize);
            // Kept in vRoot so the fragment holds the view the base inflated.
            vRoot = base.OnCreateView(inflater, container, savedInstanceState);
            Init(vRoot);

            return vRoot;
        }

        private void Init(View view)
        {
            vFakeFocus = view.FindViewById(Resource.Id.vFakeFocus);

            view.FindViewById<TextViewX>(Resource.Id.titleTV).Text = AppRes.Strings.EnterAgeAndExperience;
            tvAge = view.FindViewById<EditTextX>(Resource.Id.tvAge);
            tvAge.EditorAction += TvAge_EditorAction;
            view.FindViewById<ButtonX>(Resource.Id.btnNext).Click += NextBtn_Click;
            view.FindViewById<ButtonX>(Resource.Id.btnBack).Click += BackBtn_Click;

            view.FindViewById<TextViewX>(Resource.Id.selectExperienceTV).Text = AppRes.Strings.ExperienceLevel;

            tvImBeginner = view.FindViewById<TextViewX>(Resource.Id.tvImBeginner);
            tvImBeginner.Text = AppRes.Strings.ImBeginner;

            tvWorkout2Or3Times = view.FindViewById<TextViewX>(Resource.Id.tvWorkout2Or3Times);
            tvWorkout2Or3Times.Text = AppRes.Strings.IWorkout2or3times;

            tvWorkout3PlusTimes = view.FindViewById<TextViewX>(Resource.Id.tvWorkout3PlusTimes);
            tvWorkout3PlusTimes.Text = AppRes.Strings.IWorkout3plusTimes;

            // The experience choices are looked up again as plain TextViews just to attach their
            // click handlers.
            view.FindViewById<TextView>(Resource.Id.tvImBeginner).Click += RlImBeginner_Click;
            view.FindViewById<TextView>(Resource.Id.tvWorkout2Or3Times).Click += RlWorkout2Or3Times_Click;
            view.FindViewById<TextView>(Resource.Id.tvWorkout3PlusTimes).Click += RlWorkout3PlusTimes_Click;
        }

        /// <summary>
        /// Called back by the age field when the keyboard is minimized, moving focus off the field.
        /// </summary>
        private void OnKeyboardMinimize()
        {
            vFakeFocus.RequestFocus();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Assigned here and cleared in OnStop, so the field only calls back between OnResume
            // and OnStop.
            tvAge.OnKeyboardMinimize = OnKeyboardMinimize;
        }

        public override void OnStop()
        {
            base.OnStop();

            tvAge.OnKeyboardMinimize = null;
        }

        /// <summary>
        /// On the Done action, hides the keyboard and moves focus off the field; other actions pass
        /// through untouched.
        /// </summary>
        private void TvAge_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                UIHelper.HideKeyboard(this);
                vFakeFocus?.RequestFocus();
            }

            // Handled stays false so the EditText still runs its default handling of the action.
            e.Handled = false;
        }

        private async void NextBtn_Click(object sender, EventArgs e)
        {
            // Hiding the keyboard first means it is gone before the animation and the navigation
            // that follow.
            UIHelper.HideKeyboard(this);
            vFakeFocus?.RequestFocus();

            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.NextCommand?.Execute(null);
        }

        private async void BackBtn_Click(object sender, EventArgs e)
        {
            UIHelper.HideKeyboard(this);
            vFakeFocus?.RequestFocus();

            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.BackCommand?.Execute(null);
        }

        /// <summary>
        /// Each experience choice passes its own view model command to the shared helper below.
        /// </summary>
        private void RlImBeginner_Click(object sender, EventArgs e) => AnimateBackgroundAndExecuteCommand(sender as RelativeLayout, ViewModel.IsBeginnerCommand);

        private void RlWorkout2Or3Times_Click(object sender, EventArgs e) => AnimateBackgroundAndExecuteCommand(sender as RelativeLayout, ViewModel.IsWorkoutingTwoThreeTimesCommand);

        private void RlWorkout3PlusTimes_Click(object sender, EventArgs e) => AnimateBackgroundAndExecuteCommand(sender as RelativeLayout, ViewModel.IsWorkoutingThreePlusTimesCommand);

        /// <summary>
        /// Hides the keyboard, moves focus off the age field and then runs the given command if
        /// there is one.
        /// </summary>
        private void AnimateBackgroundAndExecuteCommand(RelativeLayout layout, System.Windows.Input.ICommand executeCommand)
        {
            if (cellInAnimation)
            {
                return;
            }

            UIHelper.HideKeyboard(this);
            vFakeFocus?.RequestFocus();

            // The flag is set and cleared around a synchronous Execute call, so it only blocks
            // calls made while the command itself is running.
            cellInAnimation = true;

            if (executeCommand != null)
            {
                executeCommand.Execute(null);
            }


            cellInAnimation = false;
        }
    }
}
