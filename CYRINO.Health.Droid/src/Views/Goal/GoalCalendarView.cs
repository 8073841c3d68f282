/*
 * Shows a goal's calendar as swipeable month pages and opens a full-screen tracking panel over the
 * calendar when a day is tapped. The month adapter's DayClick event passes the tapped cell's
 * position, size and model to the nested controller. The controller builds a GoalTrackingViewModel
 * for that day and reveals the panel in a circle that grows from the cell. The yes and no buttons
 * record the answer through that view model, animate the chosen button back onto the cell, and
 * then update the cell's icon. IsGoalTrackingOpened and IsAnimating block re-entry, and while the
 * panel is open the back button closes the panel instead of leaving the screen.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using CYRINO.Health.Core.Modules.Goals.ViewModels;
using CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Goal.Adapters;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform;

namespace CYRINO.Health.Droid.Views.Goal
{
    [MvxFragmentX(typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel),
        Resource.Id.container, true, 
        Resource.Animation.fragment_slide_left_enter,
        Resource.Animation.fragment_slide_left_exit,
        Resource.Animation.fragment_slide_left_enter,
        Resource.Animation.fragment_slide_left_exit)]
    [Register("lt.app.health.droid.views.goal.GoalCalendarView")]
    public class GoalCalendarView : BaseBackNavigationFragment<GoalCalendarViewModel>
    {
        /// <summary>
        /// Created anew in each OnCreateView, because it holds references to views found in that
        /// view tree.
        /// </summary>
        private GoalTrackingViewController _goalTrackingController;
        private BindableViewPager _monthPager;
        private GoalCalendarMonthPageAdapter _monthAdapter;

        protected override int FragmentLayoutId => Resource.Layout.GoalCalendarFragment;
        protected override int? MenuId => Resource.Menu.root_with_action_menu;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);
            _monthPager = rootView.FindViewById<BindableViewPager>(Resource.Id.monthPager);
            _monthAdapter = new GoalCalendarMonthPageAdapter(Context, (IMvxAndroidBindingContext)BindingContext);
            _monthAdapter.DayClick += _monthAdapter_DayClick;
            _monthPager.Adapter = _monthAdapter;
            // Keeps up to five month pages on each side of the current one alive, so swiping
            // between nearby months does not rebuild them.
            _monthPager.OffscreenPageLimit = 5;
            _monthPager.SetPageTransformer(false, new GoalMonthPageTransformer());
            // Jumps to the view model's month with no scroll animation; this needs the adapter to
            // be set first.
            _monthPager.SetCurrentItem(ViewModel.MonthOffset, false);
            _goalTrackingController = new GoalTrackingViewController(ViewModel.UserGoalId);
            // Must run before any day click arrives, because ShowTrackingView uses the panel views
            // found here.
            _goalTrackingController.OnCreateView(Activity, rootView);
            return rootView;
        }

        private void _monthAdapter_DayClick(object sender, GoalCalendarMonthPageAdapter.DayItemClickEventArgs e)
        {
            // The click args carry the cell's screen position, size, its view and its day model.
            _goalTrackingController.ShowTrackingView(e);
        }

        public override void OnDestroyView()
        {
            // Detaches the controller's button handlers and this fragment's adapter handler before
            // the base class tears the view down.
            _goalTrackingController.OnDestroyView();
            _monthAdapter.DayClick -= _monthAdapter_DayClick;
            base.OnDestroyView();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            if (MenuId != null)
                menu.FindItem(Resource.Id.actionMenuItem).SetTitle(ViewModel.ActionMenuText.ToUpper());
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.actionMenuItem)
            {
                // When the command is null nothing runs, but the press is still reported as
                // handled.
                ViewModel.ActionMenueCommand?.Execute(null);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override async Task<bool> OnBackPressed()
        {
            // While the panel is open the back press is always consumed; it starts closing the
            // panel only when no animation is running, so a press during an animation is simply
            // ignored.
            if (_goalTrackingController.IsGoalTrackingOpened)
            {
                if (!_goalTrackingController.IsAnimating)
                    _goalTrackingController.CancelTrackingViewAnimated();
                return true;
            }
            return await base.OnBackPressed();
        }

        /// <summary>
        /// Runs the tracking panel as a small state machine: closed, opening (reveal), open, and
        /// then closed again by cancel or by a yes/no answer. Each transition sets IsAnimating
        /// until its animator set ends.
        /// </summary>
        private class GoalTrackingViewController
        {
            private readonly Guid _userGoalId;
            private Android.Views.View _goalTrackingView;
            private TextViewX _cancelTrackingTextView;
            private ImageView _yesButton;
            private ImageView _noButton;
            private TextViewX _messageView;
            private ImageView _dayImage;
            /// <summary>
            /// White with zero alpha; it is the end colour of the panel background fade in Track.
            /// </summary>
            private Color _whiteTransparentColor = new Color(255, 255, 255, 0);
            private GoalTrackingViewModel _viewModel;
            private GoalDayModel _dayModel;
            /// <summary>
            /// Screen coordinates of the tapped cell's centre, saved on open so the cancel and
            /// track animations can return to the same point.
            /// </summary>
            private int _revealX;
            private int _revealY;
            /// <summary>
            /// Screen size in pixels, used to size the opening reveal so it covers the whole
            /// screen.
            /// </summary>
            private int _screenHeight;
            private int _screenWidth;
            /// <summary>
            /// The last answer, read when the track animation ends to pick the cell's icon.
            /// </summary>
            private bool _trackSelected;

            public bool IsGoalTrackingOpened { get; private set; }

            public bool IsAnimating { get; private set; }


            public GoalTrackingViewController(Guid userGoalId)
            {
                _userGoalId = userGoalId;
            }

            /// <summary>
            /// Must be called before ShowTrackingView. It hides the panel and sets the controls'
            /// alpha to zero so their fade-ins start from invisible.
            /// </summary>
            public void OnCreateView(Activity activity, View rootView)
            {
                _goalTrackingView = rootView.FindViewById(Resource.Id.goalTrackingView);
                _goalTrackingView.Visibility = ViewStates.Gone;
                _cancelTrackingTextView = _goalTrackingView.FindViewById<TextViewX>(Resource.Id.cancelTrackingTextView);
                _cancelTrackingTextView.Click += _cancelTrackingTextView_Click;
                _cancelTrackingTextView.Alpha = 0;
                _cancelTrackingTextView.Style = GoalTrackingViewModel.CancelStyle;
                _yesButton = _goalTrackingView.FindViewById<ImageView>(Resource.Id.yesButton);
                _yesButton.Click += _yesButton_Click;
                _yesButton.Alpha = 0;
                _noButton = _goalTrackingView.FindViewById<ImageView>(Resource.Id.noButton);
                _noButton.Click += _noButton_Click;
                _noButton.Alpha = 0;
                _messageView = _goalTrackingView.FindViewById<TextViewX>(Resource.Id.textMessageView);
                _messageView.Style = GoalTrackingViewModel.MessageTextStyle;
                var displayMetrics = new DisplayMetrics();
                activity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                _screenHeight = displayMetrics.HeightPixels;
                _screenWidth = displayMetrics.WidthPixels;
            }

            private void _noButton_Click(object sender, EventArgs e)
            {
                Track(false);
            }

            private void _yesButton_Click(object sender, EventArgs e)
            {
                Track(true);
            }

            private void _cancelTrackingTextView_Click(object sender, EventArgs e)
            {
                // Posting runs the cancel on a later pass of the UI loop rather than inside the
                // click callback.
                _goalTrackingView.Post(CancelTrackingViewAnimated);
            }

            public void OnDestroyView()
            {
                _cancelTrackingTextView.Click -= _cancelTrackingTextView_Click;
                _yesButton.Click -= _yesButton_Click;
                _noButton.Click -= _noButton_Click;
            }

            public void ShowTrackingView(GoalCalendarMonthPageAdapter.DayItemClickEventArgs dayClickArgs)
            {
                // A second day tap while the panel is open, or while it is opening, is ignored.
                if (IsGoalTrackingOpened)
                    return;
                IsGoalTrackingOpened = true;
                // Set before the posted animation starts, so cancel and back presses do nothing
                // until the reveal ends.
                IsAnimating = true;

                // Centre of the tapped cell: for a cell at X=100 with Width=60, revealX is 130.
                // With a 60x48 cell the starting radius is 60/2 = 30 (integer division).
                var revealX = dayClickArgs.X + dayClickArgs.Width / 2;
                var revealY = dayClickArgs.Y + dayClickArgs.Height / 2;
                var initialRadius = Math.Max(dayClickArgs.Height, dayClickArgs.Width) / 2;

                _dayImage = dayClickArgs.ItemView.FindViewById<ImageView>(Resource.Id.dayStateImageView);

                _dayModel = dayClickArgs.DayModel;

                _revealX = revealX;
                _revealY = revealY;

                // A fresh view model is built for each opening and given the day and the goal id;
                // the goal service comes from the Mvx container.
                _viewModel = new GoalTrackingViewModel(Mvx.Resolve<Core.Modules.Goals.Services.IGoalService>());
                _viewModel.Prepare(new GoalTrackingViewModel.Parameters
                {
                    TrackingDayModel = _dayModel,
                    UserGoalId = _userGoalId,
                });

                // Invisible rather than Gone keeps the panel laid out, so its size and screen
                // position are valid when the posted reveal runs. It becomes Visible only when the
                // reveal starts.
                _goalTrackingView.Visibility = ViewStates.Invisible;

                _cancelTrackingTextView.Alpha = 0;
                _yesButton.Alpha = 0;
                _noButton.Alpha = 0;
                _messageView.Alpha = 0;
                // The question text comes from the new view model; the yes and no handlers later
                // swap in the answer texts.
                _messageView.Text = _viewModel.Title;

                // Posted so that a layout pass happens before the reveal reads the panel's
                // location.
                _goalTrackingView.Post(() => { ShowTrackingViewAnimated(revealX, revealY, initialRadius); });
            }

            /// <summary>
            /// Each child is tied to its own 250 ms lead-in via After(messageStartDelay), then its
            /// own StartDelay. The reveal runs at 250–750 ms, the message at 500–800, the yes
            /// button at 650–850, the no button at 710–910 and cancel at 720–920. The set's end,
            /// and so the clearing of IsAnimating, comes at about 920 ms.
            /// </summary>
            private void ShowTrackingViewAnimated(int x, int y, int initialRadius)
            {
                var animatorSet = new Android.Animation.AnimatorSet();

                const int revealAnimDuration = 500;
                const int messageStartDelay = 250;

                animatorSet.AnimationEnd += ShowOnAnimationEnd;

                // The final radius reaches the screen corner farthest from the tap, so the circle
                // covers the whole screen.
                var finalRadius = GetRadius(_screenWidth, _screenHeight, x, y);

                int[] pos = new int[2];
                _goalTrackingView.GetLocationOnScreen(pos);

                // The reveal centre must be relative to the panel, so the panel's on-screen offset
                // is subtracted from the tap's screen coordinates.
                var revealAnim =
                    ViewAnimationUtils.CreateCircularReveal(_goalTrackingView, x - pos[0], y - pos[1], initialRadius, finalRadius);
                revealAnim.SetDuration(revealAnimDuration);

                // Keeps the panel hidden through the 250 ms lead-in and shows it only as the
                // circle begins to grow.
                revealAnim.AnimationStart += ShowAnim_AnimationStart;

                revealAnim.SetInterpolator(new DecelerateInterpolator());

                animatorSet.Play(revealAnim).After(messageStartDelay);

                const int delay = 250;


                var messageFadeInAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_messageView, "alpha", 0f, 1f).SetDuration(300);
                messageFadeInAnim.StartDelay = delay;
                animatorSet.Play(messageFadeInAnim).After(messageStartDelay);

                var yesButtonFadeInAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_yesButton, "alpha", 0f, 1f).SetDuration(200);
                // Each button drops from 19 dp above its place into position while it fades in;
                // the no button starts 60 ms after the yes button.
                var yesButtonTransitionAnim = Android.Animation.ObjectAnimator
                    .OfFloat(_yesButton, "translationY", DimensionHelper.DpToPixels(-19), 0)
                    .SetDuration(200);

                yesButtonFadeInAnim.StartDelay = delay + 150;
                yesButtonTransitionAnim.StartDelay = delay + 150;

                animatorSet.Play(yesButtonFadeInAnim).After(messageStartDelay);
                animatorSet.Play(yesButtonTransitionAnim).After(messageStartDelay);


                var noButtonFadeInAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_noButton, "alpha", 0f, 1f).SetDuration(200);
                var noButtonTransitionAnim = Android.Animation.ObjectAnimator
                    .OfFloat(_noButton, "translationY", DimensionHelper.DpToPixels(-19), 0)
                    .SetDuration(200);

                noButtonFadeInAnim.StartDelay = delay + 150 + 60;
                noButtonTransitionAnim.StartDelay = delay + 150 + 60;

                animatorSet.Play(noButtonTransitionAnim).After(messageStartDelay);
                animatorSet.Play(noButtonFadeInAnim).After(messageStartDelay);


                var cancelTextViewFadeInAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_cancelTrackingTextView, "alpha", 0f, 1f).SetDuration(200);
                cancelTextViewFadeInAnim.StartDelay = delay + 200 + 210 + 60;
                animatorSet.Play(cancelTextViewFadeInAnim).After(messageStartDelay);

                animatorSet.Start();
            }

            /// <summary>
            /// Each handler removes itself from its sender; clearing IsAnimating here is what
            /// allows cancel, back and the answer buttons' flow to proceed.
            /// </summary>
            private void ShowOnAnimationEnd(object sender, EventArgs eventArgs)
            {
                ((Android.Animation.Animator) sender).AnimationEnd -= ShowOnAnimationEnd;
                IsAnimating = false;
            }

            private void ShowAnim_AnimationStart(object sender, EventArgs e)
            {
                ((Android.Animation.Animator) sender).AnimationStart -= ShowAnim_AnimationStart;
                _goalTrackingView.Visibility = ViewStates.Visible;
            }

            /// <summary>
            /// Distance from (x, y) to the farthest corner of a width x heigh box. For example,
            /// 1080x1920 with the point at (130, 300) gives kx=950 and ky=1620, and
            /// sqrt(950²+1620²) truncates to 1878.
            /// </summary>
            private static int GetRadius(int width, int heigh, int x, int y)
            {
                var ky = Math.Max(heigh - y, y);
                var kx = Math.Max(width - x, x);
                return (int) Math.Sqrt(ky * ky + kx * kx);
            }

            /// <summary>
            /// Does nothing if the panel is closed or animating. Otherwise, over one 500 ms step,
            /// it shrinks the circle back to the saved cell centre and fades out every control at
            /// the same time.
            /// </summary>
            public void CancelTrackingViewAnimated()
            {
                if (!IsGoalTrackingOpened || IsAnimating)
                    return;
                IsAnimating = true;

                var animatorSet = new Android.Animation.AnimatorSet();
                int[] pos = new int[2];
                _goalTrackingView.GetLocationOnScreen(pos);

                // Here the radius is measured against the panel's own width and height rather than
                // the screen's.
                var radius = GetRadius(_goalTrackingView.Width, _goalTrackingView.Height, _revealX, _revealY);

                var revealAnim =
                    ViewAnimationUtils.CreateCircularReveal(_goalTrackingView, _revealX - pos[0], _revealY - pos[1],
                        radius, 0);
                revealAnim.SetDuration(500);
                revealAnim.SetInterpolator(new AccelerateInterpolator());

                var messageFadeAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_messageView, "alpha", 1f, 0f).SetDuration(300);
                var yesButtonFadeAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_yesButton, "alpha", 1f, 0f).SetDuration(300);
                var noButtonFadeAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_noButton, "alpha", 1f, 0f).SetDuration(300);
                var cancelTextFadeAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_cancelTrackingTextView, "alpha", 1f, 0f).SetDuration(300);

                animatorSet.AnimationEnd += CancelAnim_AnimationEnd;

                animatorSet.Play(revealAnim).With(messageFadeAnim).With(yesButtonFadeAnim).With(noButtonFadeAnim).With
                    (cancelTextFadeAnim);

                animatorSet.Start();
            }

            /// <summary>
            /// Fires after every part of the cancel set has finished; only then are the panel
            /// hidden and both flags cleared, allowing a new day tap.
            /// </summary>
            private void CancelAnim_AnimationEnd(object sender, EventArgs e)
            {
                ((Android.Animation.Animator) sender).AnimationEnd -= CancelAnim_AnimationEnd;
                _goalTrackingView.Visibility = ViewStates.Gone;
                IsGoalTrackingOpened = false;
                IsAnimating = false;
            }

            /// <summary>
            /// Disables all three controls as the answer animation starts, so another tap cannot
            /// start a second Track or cancel mid-sequence.
            /// </summary>
            private void TrackAction_AnimationStart(object sender, EventArgs e)
            {
                ((Android.Animation.Animator) sender).AnimationStart -= TrackAction_AnimationStart;
                _cancelTrackingTextView.Enabled = false;
                _yesButton.Enabled = false;
                _noButton.Enabled = false;
                IsAnimating = true;
            }

            /// <summary>
            /// Restores every property the answer animation changed (background, translations,
            /// scales, button images and enabled states), so the next opening starts from the
            /// layout's resting state. Alphas are not restored here because ShowTrackingView zeroes
            /// them on each open.
            /// </summary>
            private void TrackAction_AnimationEnd(object sender, EventArgs e)
            {
                ((Android.Animation.Animator) sender).AnimationEnd -= TrackAction_AnimationEnd;
                _goalTrackingView.Visibility = ViewStates.Gone;
                _goalTrackingView.SetBackgroundColor(Color.White);
                _messageView.TranslationY = 0;
                _yesButton.TranslationY = 0;
                _yesButton.TranslationX = 0;
                _yesButton.SetImageResource(Resource.Drawable.yes_button_normal);
                _yesButton.ScaleX = 1f;
                _yesButton.ScaleY = 1f;
                _noButton.SetImageResource(AppResources.Drawable.NoButtonNormalId);
                _noButton.ScaleX = 1f;
                _noButton.ScaleY = 1f;
                _noButton.TranslationY = 0;
                _noButton.TranslationX = 0;
                _cancelTrackingTextView.Enabled = true;
                _yesButton.Enabled = true;
                _noButton.Enabled = true;


                // The tapped cell's state image view is updated directly from the chosen answer.
                _dayImage.SetImageResource(_trackSelected ? AppResources.Drawable.DayActiveId : AppResources.Drawable.DayFailedId);
                _dayImage.Visibility = ViewStates.Visible;

                IsGoalTrackingOpened = false;
                IsAnimating = false;
            }

            /// <summary>
            /// Records the answer through the view model first, then plays a chained sequence. The
            /// clicked button blinks out and back with a new image (0–300 ms). The message, the
            /// other button and cancel fade (420–720). The clicked button moves up and sideways
            /// (720–1020). The answer text fades in (1020–1320). Then the button shrinks onto the
            /// cell while the text and background fade (ending near 2430 ms).
            /// </summary>
            private void Track(bool trackResult)
            {
                _trackSelected = trackResult;
                if (trackResult)
                    _viewModel.OnYesSelected();
                else
                    _viewModel.OnNoSelected();

                var animatorSet = new Android.Animation.AnimatorSet();

                animatorSet.AnimationStart += TrackAction_AnimationStart;
                animatorSet.AnimationEnd += TrackAction_AnimationEnd;

                var clickedTrackingButton = trackResult ? _yesButton : _noButton;
                var unclickedButton = trackResult ? _noButton : _yesButton;


                var buttonClickAnimation =
                    Android.Animation.ObjectAnimator.OfFloat(clickedTrackingButton, "alpha", 1, 0).SetDuration(150);
                if (trackResult)
                    buttonClickAnimation.AnimationEnd += YesFadeOut_AnimationEnd;
                else
                    buttonClickAnimation.AnimationEnd += NoFadeOut_AnimationEnd;

                var buttonBackClickAnimation =
                    Android.Animation.ObjectAnimator.OfFloat(clickedTrackingButton, "alpha", 0, 1).SetDuration(150);
                // Before ties the fade back in to the end of the fade out, so the image swap done
                // in the fade-out handler happens while the button is invisible.
                animatorSet.Play(buttonClickAnimation).Before(buttonBackClickAnimation);


                var cancelAnimation =
                    Android.Animation.ObjectAnimator.OfFloat(_cancelTrackingTextView, "alpha", 1, 0).SetDuration(300);
                var hideButtonAnim =
                    Android.Animation.ObjectAnimator.OfFloat(unclickedButton, "alpha", 1, 0).SetDuration(300);
                var hideMessageAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_messageView, "alpha", 1, 0).SetDuration(300);
                hideMessageAnim.StartDelay = 120;
                hideButtonAnim.StartDelay = 120;
                cancelAnimation.StartDelay = 120;

                // The three fades share the 120 ms StartDelay, counted after the button's blink
                // has ended.
                animatorSet.Play(hideMessageAnim).After(buttonBackClickAnimation).With(hideButtonAnim).With(cancelAnimation);


                // Yes moves 68 dp right and no moves 68 dp left; both rise 70 dp.
                var moveButtonDirection = trackResult ? 1 : -1;
                var moveClickedButtonHorizontalAnim = Android.Animation.ObjectAnimator
                    .OfFloat(clickedTrackingButton, "translationX", 0,
                        DimensionHelper.DpToPixels(68 * moveButtonDirection)).SetDuration(300);

                var moveClikedButtonVerticalAnim =
                    Android.Animation.ObjectAnimator.OfFloat(clickedTrackingButton, "translationY", 0,
                            DimensionHelper.DpToPixels(-70))
                        .SetDuration(300);

                animatorSet.Play(moveClickedButtonHorizontalAnim).After(hideMessageAnim).With(moveClikedButtonVerticalAnim);


                var textMessageFadeInAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_messageView, "alpha", 0, 1).SetDuration(300);
                if (trackResult)
                    textMessageFadeInAnim.AnimationStart += YesMessageFadeIn_AnimationStart;
                else
                    textMessageFadeInAnim.AnimationStart += NoMessageFadeIn_AnimationStart;


                // Three keyframes: the text slides up from 166 dp to 135 dp and settles back at
                // 140 dp.
                var textTranstionAnim = Android.Animation.ObjectAnimator
                    .OfFloat(_messageView, "translationY", DimensionHelper.DpToPixels(166),
                        DimensionHelper.DpToPixels(135), DimensionHelper.DpToPixels(140))
                    .SetDuration(300);
                animatorSet.Play(textMessageFadeInAnim).After(moveClickedButtonHorizontalAnim).With(textTranstionAnim);


                var textMessageTranslateAnim = Android.Animation.ObjectAnimator.OfFloat(_messageView, "translationY",
                        DimensionHelper.DpToPixels(140), DimensionHelper.DpToPixels(151))
                    .SetDuration(300);
                var textHideAnim =
                    Android.Animation.ObjectAnimator.OfFloat(_messageView, "alpha", 1, 0).SetDuration(300);
                // These start 530 ms after the answer text finishes fading in; the button moves
                // start 810 ms after it, and the background fade 790 ms after it.
                textMessageTranslateAnim.StartDelay = 530;
                textHideAnim.StartDelay = 530;

                
                int[] pos = new int[2];
                clickedTrackingButton.GetLocationOnScreen(pos);
                // Translation that puts the button's centre on the saved cell centre, taking the
                // button as 96 dp wide. It is measured now, while the button's translation is
                // still zero after the opening animation, so it is an absolute translation target.
                var translateToX = _revealX - (pos[0] + (int) DimensionHelper.DpToPixels(96) / 2);
                var translateToY = _revealY - (pos[1] + (int) DimensionHelper.DpToPixels(96) / 2);

                // Single-value animators start from the button's current translation, left by the
                // 68 dp and 70 dp moves, and end at the computed target.
                var buttonHorizontalTranslateAnim =
                    Android.Animation.ObjectAnimator.OfFloat(clickedTrackingButton, "translationX", translateToX)
                        .SetDuration(300);
                var buttonVerticalTranslateAnim =
                    Android.Animation.ObjectAnimator.OfFloat(clickedTrackingButton, "translationY", translateToY)
                        .SetDuration(300);
                buttonHorizontalTranslateAnim.StartDelay = 810;
                buttonVerticalTranslateAnim.StartDelay = 810;

                // Scales the button to 33% of its size on both axes as it lands on the cell.
                var buttonScaleFactor = 0.33f;
                var buttonScaleXAnim =
                    Android.Animation.ObjectAnimator.OfFloat(clickedTrackingButton, "scaleX", buttonScaleFactor)
                        .SetDuration(300);
                var buttonScaleYAnim =
                    Android.Animation.ObjectAnimator.OfFloat(clickedTrackingButton, "scaleY", buttonScaleFactor)
                        .SetDuration(300);

                buttonScaleXAnim.StartDelay = 810;
                buttonScaleYAnim.StartDelay = 810;

                // Fades the panel background from opaque white to transparent white, so the
                // calendar shows through while the button shrinks onto the cell.
                var colorTransform = Android.Animation.ObjectAnimator.OfArgb(_goalTrackingView, "backgroundColor", (int)Color.White,
                        (int) _whiteTransparentColor)
                    .SetDuration(300);

                colorTransform.StartDelay = 790;


                animatorSet.Play(textHideAnim).After(textMessageFadeInAnim).With(textMessageTranslateAnim)
                    .With(buttonHorizontalTranslateAnim).With(buttonVerticalTranslateAnim).With(buttonScaleXAnim).With(buttonScaleYAnim).With(colorTransform);

                animatorSet.Start();
            }

            /// <summary>
            /// The answer text is set as the fade-in starts, while the message view is still at
            /// zero alpha.
            /// </summary>
            private void YesMessageFadeIn_AnimationStart(object sender, EventArgs e)
            {
                ((Android.Animation.ObjectAnimator) sender).AnimationStart -= YesMessageFadeIn_AnimationStart;
                _messageView.Text = _viewModel.PositiveActionTitle;
            }

            private void NoMessageFadeIn_AnimationStart(object sender, EventArgs e)
            {
                ((Android.Animation.ObjectAnimator) sender).AnimationStart -= NoMessageFadeIn_AnimationStart;
                _messageView.Text = _viewModel.NegativeActionTitle;
            }

            /// <summary>
            /// Runs when the yes button has faded fully out, so its image swap is not seen.
            /// </summary>
            private void YesFadeOut_AnimationEnd(object sender, EventArgs e)
            {
                ((Android.Animation.ObjectAnimator) sender).AnimationEnd -= YesFadeOut_AnimationEnd;
                _yesButton.SetImageResource(AppResources.Drawable.YesButtonSelectedId);
            }

            /// <summary>
            /// Swaps the no button's image to the DayFailedId drawable while the button is fully
            /// transparent.
            /// </summary>
            private void NoFadeOut_AnimationEnd(object sender, EventArgs e)
            {
                ((Android.Animation.ObjectAnimator) sender).AnimationEnd -= NoFadeOut_AnimationEnd;
                _noButton.SetImageResource(AppResources.Drawable.DayFailedId);
            }
        }
    }
}
