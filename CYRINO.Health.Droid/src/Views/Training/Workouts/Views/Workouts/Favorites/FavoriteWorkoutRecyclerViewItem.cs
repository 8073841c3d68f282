/*
 * A RelativeLayout list item for favorite workouts slides its main content right to reveal a
 * checkbox container while the shared edit mode in FavoriteWorkoutsView is on, and slides it back
 * when that mode is off. Mode switches arrive as SwitchModeMessage through the MvvmCross messenger
 * and are animated. Layout passes instead snap the item to the current mode, either on the first
 * layout after attaching or whenever no mode change is running. localIsInEditMode records the mode
 * this item last applied, so both paths skip items already in step. A tap marks the item in edit
 * mode or opens the workout otherwise, and opening publishes UnsubscribeMessage, which drops each
 * receiving item's subscriptions.
 */
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;
using System.Threading.Tasks;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Favorites
{
    public class FavoriteWorkoutRecyclerViewItem : RelativeLayout
    {
        /// <summary>
        /// Both flags are read from FavoriteWorkoutsView on every access, so all items share one
        /// edit mode and one mode-change state.
        /// </summary>
        bool globalIsInEditMode => FavoriteWorkoutsView.IsInEditMode;
        bool isInModeChange => FavoriteWorkoutsView.IsInModeChange;

        readonly ViewGroup _checkBoxContainer;
        /// <summary>
        /// Static, so it is shared by all items: while any item's Show is running, Show on every
        /// item returns at once.
        /// </summary>
        static bool inSelection = false;
        /// <summary>
        /// Mode this item last applied; comparing it with the global mode decides whether to
        /// rearrange or animate.
        /// </summary>
        bool localIsInEditMode = false;
        IMvxMessenger messenger;
        IMvxAndroidBindingContext bindingContext;
        /// <summary>
        /// Null until the binding context holds a FavoriteWorkoutItemModel, and most handlers
        /// return early on null.
        /// </summary>
        FavoriteWorkoutItemModel model => (bindingContext?.DataContext as FavoriteWorkoutItemModel);

        public bool AttachedToRecyclerView
        {
            get
            {
                return _attachedToRecyclerView;
            }
            set
            {
                _attachedToRecyclerView = value;
                // Resetting the count makes the next layout after attach or detach count as the
                // first, so the mode is applied even during a mode change.
                layoutCount = 0;
            }
        }

        public FavoriteWorkoutRecyclerViewItem(Context context, IMvxAndroidBindingContext bindingContext) : base(context)
        {
            this.bindingContext = bindingContext;

            var view = bindingContext.BindingInflate(Resource.Layout.FavoriteWorkoutRecyclerViewItemLayout, this);
            view.Click += View_Click;

            messenger = Mvx.Resolve<IMvxMessenger>();
            // Tokens are kept so OnUnsubscribe can remove both subscriptions later.
            switchModeSubscriptionToken = messenger.Subscribe<SwitchModeMessage>(OnModeSwitch);
            unsubscribeFromSwitchModeSubscriptionToken = messenger.Subscribe<UnsubscribeMessage>(OnUnsubscribe);

            llMainContent = view.FindViewById<LinearLayout>(Resource.Id.llMainContent);
            _checkBoxContainer = view.FindViewById<ViewGroup>(Resource.Id.checkBoxContainer);

            LongClickable = true;
            LongClick += FavoriteWorkoutRecyclerViewItem_LongClick;
        }

        private void FavoriteWorkoutRecyclerViewItem_LongClick(object sender, View.LongClickEventArgs e)
        {
            // A long press does nothing while edit mode is already on.
            if (globalIsInEditMode)
            {
                return;
            }

            model.MarkCommand.Execute(null);
            // Pressed is cleared so the item does not keep its pressed state after the long press.
            Pressed = false;
            messenger.Publish(new ItemLongClickedMessage(this));
        }

        bool _attachedToRecyclerView = false;
        int layoutCount = 0;
        LinearLayout llMainContent;

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            if (!AttachedToRecyclerView)
            {
                return;
            }

            layoutCount++;

            if (model == null)
            {
                return;
            }

            // For an attached item during a mode change, only the first layout (count 1) posts the
            // arrangement, leaving later frames to the running animation. Outside a mode change
            // every layout posts it, and it returns early when the modes already match.
            if (layoutCount == 1 || !isInModeChange)
            {
                // Posted so the arrangement runs after this layout pass instead of changing layout
                // parameters inside it.
                PostDelayed(ArrangeControlsBasedOnCurrentMode, 1);
            }
        }

        private void ArrangeControlsBasedOnCurrentMode()
        {
            if (localIsInEditMode == globalIsInEditMode)
            {
                return;
            }

            localIsInEditMode = globalIsInEditMode;

            var layoutParameters = llMainContent.LayoutParameters as RelativeLayout.LayoutParams;

            if (globalIsInEditMode)
            {
                // The margin equals the checkbox container's width, so the content sits beside the
                // revealed checkbox.
                layoutParameters.LeftMargin = _checkBoxContainer.Width;
                _checkBoxContainer.Visibility = ViewStates.Visible;
            }
            else
            {
                layoutParameters.LeftMargin = 0;
                // Invisible rather than Gone keeps the container's width, which edit mode later
                // uses as the margin.
                _checkBoxContainer.Visibility = ViewStates.Invisible;
            }

            llMainContent.LayoutParameters = layoutParameters;

            // Clears the white backgrounds OnModeSwitch sets for the animation, in case this runs
            // instead of the animation end handler.
            llMainContent.SetBackgroundColor(Color.Transparent);
            _checkBoxContainer.SetBackgroundColor(Color.Transparent);
        }

        private void OnModeSwitch(SwitchModeMessage message)
        {
            if (model == null)
                return;

            // Detached items are skipped here; attaching resets layoutCount, so their next layout
            // applies the mode.
            if (localIsInEditMode == globalIsInEditMode || !AttachedToRecyclerView)
            {
                return;
            }

            if(llMainContent == null || _checkBoxContainer == null)
            {
                return;
            }

            // Set before animating so an ArrangeControlsBasedOnCurrentMode call from a layout pass
            // sees matching modes and does not jump the margin.
            localIsInEditMode = globalIsInEditMode;

            _checkBoxContainer.SetBackgroundColor(Color.White);
            _checkBoxContainer.RequestLayout();
            llMainContent.SetBackgroundColor(Color.White);
            llMainContent.RequestLayout();

            // The container is visible in both directions while the content slides over it, and is
            // hidden at the end when leaving edit mode.
            _checkBoxContainer.Visibility = ViewStates.Visible;

            // The animation starts from the current margin. Entering edit mode with a 120 px
            // container animates 0 to 120, and leaving animates 120 to 0.
            var firstValue = (llMainContent.LayoutParameters as RelativeLayout.LayoutParams).LeftMargin;
            var secondValue = globalIsInEditMode ? _checkBoxContainer.Width : 0;

            var positionAnimation = ValueAnimator.OfInt(firstValue, secondValue);
            positionAnimation.Update += Content_PositionAnimation_Update;

            positionAnimation.SetDuration(FavoriteWorkoutsView.ModeChangeAnimationDurationMilliseconds);
            positionAnimation.AnimationEnd += PositionAnimation_AnimationEnd;

            positionAnimation.Start();
        }

        private void PositionAnimation_AnimationEnd(object sender, EventArgs e)
        {
            // The global mode is read when the animation ends, not when it started.
            if (!globalIsInEditMode)
            {
                _checkBoxContainer.Visibility = ViewStates.Invisible;
            }

            llMainContent.SetBackgroundColor(Color.Transparent);
            _checkBoxContainer.SetBackgroundColor(Color.Transparent);
        }

        private void Content_PositionAnimation_Update(object sender, ValueAnimator.AnimatorUpdateEventArgs e)
        {
            var layoutParameters = llMainContent.LayoutParameters as RelativeLayout.LayoutParams;
            // OfInt yields boxed ints. Reassigning LayoutParameters makes each frame relayout the
            // content.
            layoutParameters.LeftMargin = (int)e.Animation.AnimatedValue;

            llMainContent.LayoutParameters = layoutParameters;
        }

        async void View_Click(object sender, EventArgs e)
        {
            // Taps are ignored with no model or while a mode change is running.
            if (model == null || isInModeChange)
            {
                return;
            }

            // Waits for the click animation before acting.
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            if (globalIsInEditMode)
            {
                Mark();
            }
            else
            {
                await Show();
            }
        }

        void Mark()
        {
            model?.MarkCommand?.Execute(null);
        }

        async Task Show()
        {
            // After ViewCommand runs, inSelection stays set for 800 ms, which ignores repeated
            // taps on any item during that time.
            if (inSelection)
            {
                return;
            }

            inSelection = true;

            // Published before the view command, so items stop reacting to mode switches.
            messenger.Publish(new UnsubscribeMessage(this));
            model?.ViewCommand?.Execute(null);

            await Task.Delay(800);

            inSelection = false;
        }

        MvxSubscriptionToken switchModeSubscriptionToken;
        MvxSubscriptionToken unsubscribeFromSwitchModeSubscriptionToken;

        /// <summary>
        /// Any UnsubscribeMessage, from whichever item, removes both of this item's subscriptions,
        /// so it no longer reacts to mode switches or later unsubscribe messages.
        /// </summary>
        void OnUnsubscribe(UnsubscribeMessage msg)
        {
            messenger.Unsubscribe<SwitchModeMessage>(switchModeSubscriptionToken);
            messenger.Unsubscribe<UnsubscribeMessage>(unsubscribeFromSwitchModeSubscriptionToken);
        }
    }
}
