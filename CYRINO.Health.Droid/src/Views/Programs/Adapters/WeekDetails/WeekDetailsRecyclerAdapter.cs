/*
 * Binds week details rows and applies per-row view setup before the base binding runs.
 * Training-run rows get their cardio icon's transition name from the session content id. Headers
 * and other rows are positioned by the layout builder, and when animation is allowed, task rows
 * have their completion check shown or hidden. When the confirmation popup of the last votable row
 * expands, the list scrolls to the end; the adapter keeps the recycler it is attached to for that
 * delayed scroll. It also offers helpers that scale a check mark in or out.
 */
using System;
using Android.Animation;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Adapters;
using CYRINO.Health.Droid.Views.Programs.CustomUI;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Programs.Adapters.WeekDetails
{
    public class WeekDetailsRecyclerAdapter : MvxRecyclerAdapterX
    {
        private readonly OvershootInterpolator _overshootInterpolator = new OvershootInterpolator();
        private readonly AccelerateInterpolator _accelerateInterpolator = new AccelerateInterpolator();
        private readonly WeekDetailsLayoutBuilder _layoutBuilder = new WeekDetailsLayoutBuilder();
        /// <summary>
        /// Off until the week details fragment enables it after setup; changing it through
        /// SetAnimationAllowed rebinds every row.
        /// </summary>
        private bool _animationAllowed = false;
        /// <summary>
        /// Set while the adapter is attached to a recycler and cleared on detach; it is used only
        /// for the delayed scroll.
        /// </summary>
        private RecyclerView _recycler = null;

        public WeekDetailsRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = GetItem(position);

            if (item is TaskListItemTrainingRunViewModel)
            {
                // The id string becomes the icon's transition name, which the cardio-selection
                // transition searches for to find the matching task's icon.
                holder.ItemView.FindViewById(Resource.Id.cardioIcon).TransitionName = ((TaskListItemTrainingRunViewModel)item).Model.SessionContentId.ToString();
            }

            if (item is TaskListItemHeaderViewModel)
            {
                // Header rows skip the check mark and vote handling; only their placement depends
                // on position.
                _layoutBuilder.SetHeaderPlacement(holder, position);
            }
            else 
            {
                if (_animationAllowed)
                {
                    if (item is BaseTaskListItemViewModel daily)
                    {
                        var checkMarkView = holder.ItemView.FindViewById<AnimatedVisibilityImageView>(Resource.Id.completedCheck);

                        if (checkMarkView != null)
                        {
                            // The check starts Gone and becomes Visible only for completed tasks,
                            // so a recycled holder never keeps the previous row's check.
                            checkMarkView.Animated = true;
                            checkMarkView.Visibility = ViewStates.Gone;

                            if (daily.IsDailyTaskCompleted)
                                checkMarkView.Visibility = ViewStates.Visible;
                        }
                    }
                }
                
                if(GetItem(position) is TaskListItemVotableViewModel)
                {
                    var confirmationView = holder.ItemView.FindViewById<ConfirmationSlidingPopup>(Resource.Id.cardVoteViewPopup);
                    confirmationView.ItemPosition = position;

                    // Only the last row subscribes to expansion. Unsubscribing first stops a
                    // rebind from adding a second handler, and the else branch clears a handler
                    // left over from when the holder showed the last row.
                    if (position == ItemCount - 1)
                    {
                        confirmationView.ViewExpanded -= ViewOnViewExpanded;
                        confirmationView.ViewExpanded += ViewOnViewExpanded;
                    }
                    else
                    {
                        confirmationView.ViewExpanded -= ViewOnViewExpanded;
                    }
                }
                
                _layoutBuilder.SetListItemPlacement(holder, position);
            }

            base.OnBindViewHolder(holder, position);
        }

        public void SetAnimationAllowed(bool allowed)
        {
            _animationAllowed = allowed;
            // Rebinds all rows so the new flag also applies to rows already on screen.
            NotifyDataSetChanged();
        }

        private void ViewOnViewExpanded(object sender, EventArgs eventArgs)
        {
            // Scrolls to the last item 250 ms later. The handler then detaches itself, so one
            // expansion causes one scroll until the row is bound again and subscribes anew.
            _recycler.PostDelayed(() =>
            {
                _recycler.SmoothScrollToPosition(ItemCount - 1);
            }, 250);

            ((ConfirmationSlidingPopup) sender).ViewExpanded -= ViewOnViewExpanded;
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            _recycler = recyclerView;
            base.OnAttachedToRecyclerView(recyclerView);
        }

        public override void OnDetachedFromRecyclerView(RecyclerView recyclerView)
        {
            _recycler = null;
            base.OnDetachedFromRecyclerView(recyclerView);
        }

        /// <summary>
        /// Scales the check from 0 to 1 on both axes with an overshoot interpolator, so it briefly
        /// grows past full size; the view is made visible right after the animation starts.
        /// </summary>
        public void ShowCompletedMark(ImageView completedCheck, int duration)
        {
            var animScaleCheckX = ObjectAnimator.OfFloat(completedCheck, "scaleX", 0f, 1f);
            var animScaleCheckY = ObjectAnimator.OfFloat(completedCheck, "scaleY", 0f, 1f);

            var animCompletedCheck = new AnimatorSet();
            animCompletedCheck.PlayTogether(animScaleCheckX, animScaleCheckY);
            animCompletedCheck.SetInterpolator(_overshootInterpolator);
            animCompletedCheck.SetDuration(duration);
            animCompletedCheck.Start();

            completedCheck.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Hides the view first, then runs a 1-to-0 scale on both axes with an accelerating
        /// interpolator over the given duration.
        /// </summary>
        public void HideCompletedMark(ImageView completedCheck, int duration)
        {           
            completedCheck.Visibility = ViewStates.Gone;

            var animScaleCheckX = ObjectAnimator.OfFloat(completedCheck, "scaleX", 1f, 0f);
            var animScaleCheckY = ObjectAnimator.OfFloat(completedCheck, "scaleY", 1f, 0f);

            var animCompletedCheck = new AnimatorSet();
            animCompletedCheck.PlayTogether(animScaleCheckX, animScaleCheckY);
            animCompletedCheck.SetInterpolator(_accelerateInterpolator);
            animCompletedCheck.SetDuration(duration);
            animCompletedCheck.Start();           
        }
    }
}
