/*
 * Runs the screen where the user logs sets for one exercise of a workout, binding a list of set
 * rows to the view model's Sets collection and routing row taps and keyboard actions back to each
 * SetViewModel. A global layout listener, registered between OnStart and OnStop, rewires handlers
 * on every layout pass, focuses the weight field of a newly added row, and hides the bottom
 * buttons while the visible window height is shrunk by the soft keyboard. Row views are matched to
 * SetViewModels by their index in the sets container, so the container's child order must mirror
 * ViewModel.Sets. Pause and resume detach and rebind the list and switch the view model between
 * background and foreground mode.
 */
using System;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.EditText;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Platform.Converters;
using static Android.Views.View;
using static Android.Views.ViewTreeObserver;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Android.Runtime.Register("lt.workout.droid.views.ExerciseTrackingView")]
    public class ExerciseTrackingView : BaseBackNavigationFragment<ExerciseTrackingViewModel>, IOnGlobalLayoutListener
    {
        /// <summary>
        /// Holder of the End and Next buttons; hidden while the keyboard is up.
        /// </summary>
        LinearLayout _llBottomButtonsHolder;
        ButtonX _btnAddSet;
        View _rootView;
        /// <summary>
        /// Last edit field that gained focus, so the keyboard-minimize callback can clear its
        /// focus.
        /// </summary>
        EditTextX _currentFocused;
        BindableLinearLayout _setsView;
        /// <summary>
        /// Row count seen on the previous layout pass; null right after OnStart or OnStop, so the
        /// first pass after a start never auto-focuses a row.
        /// </summary>
        int? _childCount;
        /// <summary>
        /// Visible window height from the previous layout pass; 0 until the first pass has run.
        /// </summary>
        int _height;

        protected override int? MenuId => Resource.Menu.top_title_red;
        protected override int FragmentLayoutId => Resource.Layout.view_training_workout_exercise_tracking;

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Handles the exercise menu item here and leaves every other item to the base
            // fragment.
            if (item.ItemId == Resource.Id.workouts_exercise_menu)
            {
                ExerciseButton_Click();

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            _rootView = base.OnCreateView(inflater, container, savedInstanceState);

            _llBottomButtonsHolder = (LinearLayout)_rootView.FindViewById(Resource.Id.workouts_exercise_tracking_buttons_holder);
            _setsView = (BindableLinearLayout)_rootView.FindViewById(Resource.Id.workouts_exercise_tracking_sets_holder);

            _btnAddSet = (ButtonX)_rootView.FindViewById(Resource.Id.workouts_exercise_tracking_add_set);

            SetUpBottomButtons();

            _btnAddSet.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.ic_add_red, 0, 0, 0);

            ImageView exerciseImg = _rootView.FindViewById<ImageView>(Resource.Id.workouts_exercise_tracking_add);

            exerciseImg.SetImageResource(Resource.Drawable.ic_exercise);
            exerciseImg.Drawable?.SetTint(Core.ColorSettings.PrimaryColor.ToAndroidColor());

            return _rootView;
        }

        /// <summary>
        /// Click handlers attached here are never detached, so this must run once per created view.
        /// </summary>
        void SetUpBottomButtons()
        {
            RelativeLayout btnEndWorkout = (RelativeLayout)_rootView.FindViewById(Resource.Id.workouts_exercise_tracking_end);
            RelativeLayout btnNextExercise = _rootView.FindViewById<RelativeLayout>(Resource.Id.workouts_exercise_tracking_next);

            btnEndWorkout.Click += BtnEndWorkout_Click;
            btnNextExercise.Click += BtnNextExercise_Click;

            // Next is hidden when ExerciseIndex equals TotalExercisesCount, e.g. index 5 of 5.
            if(ViewModel.TotalExercisesCount == ViewModel.ExerciseIndex)
            {
                btnNextExercise.Visibility = ViewStates.Gone;
            }
        }

        protected void ExerciseButton_Click()
        {
            // Taps are ignored while the blocking loader is shown.
            if (!ViewModel.ShowBlockingLoader)
            {
                ViewModel.ExerciseListCommand.Execute(null);
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            // When not partially visible, the row views are dropped and the fragment manager
            // detached; OnResume rebuilds them from ViewModel.Sets under the same condition.
            if (!ViewModel.IsPartiallyVisible)
            {
                _setsView.RemoveAllViews();
                _setsView.SetFragmentManager(null);
            }

            ViewModel.RunInBackgroundModeCommand.Execute(null);
        }

        public override void OnResume()
        {
            base.OnResume();

            if (!ViewModel.IsPartiallyVisible)
            {
                _setsView.SetFragmentManager(ChildFragmentManager);
                _setsView.ItemsSource = ViewModel.Sets;
            }
            ViewModel.RunInForegroundModeCommand.Execute(null);
        }

        public override void OnStart()
        {
            base.OnStart();
            _childCount = null;
            _setsView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            _btnAddSet.Click += BtnAddSet_Click;
        }

        public override void OnStop()
        {
            base.OnStop();
            _childCount = null;
            _setsView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            _btnAddSet.Click -= BtnAddSet_Click;
        }

        private void ClearCurrentEdittextFocus()
        {
            _currentFocused?.ClearFocus();
        }

        #region GlobalLayoutEventHandler

        /// <summary>
        /// Android calls this on every layout pass, so handlers are removed before being added
        /// again to keep exactly one subscription per field.
        /// </summary>
        public void OnGlobalLayout()
        {
            for (int i = 0; i < _setsView.ChildCount; i++)
            {
                var child = _setsView.GetChildAt(i);

                var weight = child.FindViewById(Resource.Id.adaptive_grid_weight) as EditTextX;

                if (weight != null)
                {
                    weight.OnKeyboardMinimize = ClearCurrentEdittextFocus;

                    weight.FocusChange -= EditText_FocusChange;
                    weight.FocusChange += EditText_FocusChange;
                    weight.SetSelectAllOnFocus(true);
                }

                var reps = child.FindViewById(Resource.Id.adaptive_grid_reps) as EditTextX;
                if (reps != null)
                {
                    reps.OnKeyboardMinimize = ClearCurrentEdittextFocus;

                    reps.FocusChange -= EditText_FocusChange;
                    reps.FocusChange += EditText_FocusChange;
                    reps.EditorAction -= WeightView_EditorAction;
                    reps.EditorAction += WeightView_EditorAction;
                    reps.SetSelectAllOnFocus(true);
                }

                var checkMark = child.FindViewById(Resource.Id.adaptive_grid_icon) as ImageView;

                if (checkMark != null)
                {
                    checkMark.Click -= CheckMark_Click;
                    checkMark.Click += CheckMark_Click;
                }
            }

            // Example: the previous pass saw 3 rows and this one sees 4, so a set was just added
            // and its weight field takes focus.
            if (_childCount != null && _setsView.ChildCount > _childCount)
            {
                var child = _setsView.GetChildAt(_setsView.ChildCount - 1);
                var weightView = child.FindViewById(Resource.Id.adaptive_grid_weight) as EditTextX;
                weightView?.RequestFocus();
            }

            _childCount = _setsView.ChildCount;


            // The visible display frame shrinks when the soft keyboard opens, so its height is
            // compared with the previous pass's height.
            Android.Graphics.Rect r = new Android.Graphics.Rect();
            _rootView.GetWindowVisibleDisplayFrame(r);

            int heightDiff = r.Bottom - r.Top;

            ShowHideBottomButtonsOnKeyboardHideShow(heightDiff);

            _height = heightDiff;
        }

        void ShowHideBottomButtonsOnKeyboardHideShow(int currentViewHeight)
        {
            // With no earlier height there is nothing to compare against, so the first pass only
            // records the height.
            if (_height == 0)
                return;

            // Example: previous 1800 and now 1100 hides the buttons; back to 1800 shows them
            // again; an equal height leaves them as they are.
            if (_height > currentViewHeight)
            {
                _llBottomButtonsHolder.Visibility = ViewStates.Gone;
            }
            else if (_height < currentViewHeight)
            {
                _llBottomButtonsHolder.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Forwards the focus change to the control's own handler, then on gaining focus replaces
        /// and restores the text, leaving it unchanged, and selects all of it.
        /// </summary>
        void EditText_FocusChange(object sender, FocusChangeEventArgs e)
        {
            var edText = sender as EditTextX;

            if (edText != null)
            {
                edText.OnFocusChange(edText, e.HasFocus);

                if(e.HasFocus)
                {
                    var text = edText.Text;

                    edText.Text = "-1";

                    edText.Text = text;

                    edText.SetSelection(0, edText.Text.Length);
                    _currentFocused = edText;
                }
            }
        }

        /// <summary>
        /// Done on a reps field completes that row's set, drops focus and closes the keyboard; any
        /// other action is marked unhandled so the default handling runs.
        /// </summary>
        void WeightView_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                var view = sender as View;

                var setViewModel = GetSetViewModelForView(view);

                if (setViewModel != null)
                {
                    setViewModel.Complete.Execute(null);

                    view?.ClearFocus();
                    DismissKeyboard(view?.WindowToken);
                }

            }
            else
                e.Handled = false;
        }
        #endregion

        /// <summary>
        /// The third ancestor of a field or icon is taken to be the row itself; its index in the
        /// sets container picks the matching entry in ViewModel.Sets. Returns null when the
        /// ancestor chain is shorter or the view is not in the container.
        /// </summary>
        SetViewModel GetSetViewModelForView(View view)
        {
            if (view?.Parent?.Parent?.Parent != null)
            {
                var parentView = view.Parent.Parent.Parent as View;
                var position = _setsView.IndexOfChild(parentView);
                if (position >= 0)
                {
                    return ViewModel.Sets[position];
                }
                return null;
            }
            return null;
        }

        void CheckMark_Click(object sender, EventArgs e)
        {
            var checkMark = sender as ImageView;

            var setViewModel = GetSetViewModelForView(checkMark);
            setViewModel?.Complete.Execute(null);

            // After completing the set, any edit field that holds window focus loses it and the
            // keyboard closes.
            if (checkMark != null)
            {
                var view = Activity.Window.CurrentFocus;
                if (view is EditTextX)
                {
                    view.ClearFocus();
                    DismissKeyboard(view.WindowToken);
                }
            }
        }

        void DismissKeyboard(Android.OS.IBinder token)
        {
            // Hides the soft keyboard attached to the given window token; flags 0 means no extra
            // conditions.
            var imm = (Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);

            imm.HideSoftInputFromWindow(token, 0);
        }

        /// <summary>
        /// Focus is cleared and the keyboard closed before adding, and the button's pressed state
        /// is reset by hand; the new row then gets focus on the next layout pass.
        /// </summary>
        void BtnAddSet_Click(object sender, EventArgs e)
        {
            var view = Activity.Window.CurrentFocus;
            if (view is EditTextX)
            {
                view.ClearFocus();
                DismissKeyboard(view.WindowToken);
            }
            (sender as View).Pressed = false;
            ViewModel.Add.Execute(null);
        }

        /// <summary>
        /// Waits for the press animation, hides the keyboard, then opens the rating step.
        /// </summary>
        async void BtnEndWorkout_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            UIHelper.HideKeyboard(this);

            ViewModel.RateCommand.Execute(null);
        }

        async void BtnNextExercise_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.NextExerciseCommand?.Execute(null);
        }
    }

    /// <summary>
    /// Chooses the check icon for a row: false gives the red icon, true the blue one.
    /// </summary>
    public class ExerciseTrackingCheckedIconConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter,
                                       System.Globalization.CultureInfo culture)
        {
            if(!value)
            {
                return Resource.Drawable.ic_check_red;
            }
            else
            {
                return Resource.Drawable.ic_check_blue;
            }
        }
    }
}
