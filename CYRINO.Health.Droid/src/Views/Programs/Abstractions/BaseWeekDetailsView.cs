/*
 * Provides the shared fragment for week details screens. It finds the recycler and hands it to the
 * subclass for setup, wires the close icon to back navigation, and asks for photo and storage
 * permissions once the view exists. It listens to its own shared-element enter transition and,
 * when that ends, tells the view model the appearing animation is complete. Back navigation first
 * asks the view model; if it agrees, the close icon animates out and the view model is closed when
 * the animation ends. Navigating to the cardio-selection view model builds a shared-element
 * transition from the matching task row's cardio icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Animation;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Transitions;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Main.ViewTransitionAbstractions;
using CYRINO.Health.Droid.Views.Programs.Adapters.WeekDetails;
using CYRINO.Mobile.Util;
using MvvmCross.Droid.Views;
using MvvmCross.Droid.Views.Attributes;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace CYRINO.Health.Droid.Views.Programs.Abstractions
{
    public abstract class BaseWeekDetailsView<TViewModel> : BaseBackNavigationFragment<TViewModel>,
        IAnimatedFragmentTransitionView, global::Android.Transitions.Transition.ITransitionListener
        where TViewModel : BaseWeekDetailsViewModel
    {
        /// <summary>
        /// Shared interpolator instances that subclasses can use for their own animators.
        /// </summary>
        protected readonly LinearInterpolator LinearInterpolator = new LinearInterpolator();
        protected readonly AccelerateInterpolator AccelerateInterpolator = new AccelerateInterpolator();

        protected MvxRecyclerViewX Recycler { get; private set; }
        protected ImageView CloseIconView { get; private set; }
        /// <summary>
        /// Assigned in OnCreateView from the week progress view, and null until then.
        /// </summary>
        protected TextViewX ProgressText;

        /// <summary>
        /// Called in OnCreateView right after the recycler is found and before the adapter's
        /// animation flag is set, so the adapter must be assigned here for that flag to reach it.
        /// </summary>
        protected abstract void OnSetupRecyclerView(MvxRecyclerViewX recycler);

        /// <summary>
        /// Because the method is async void, the base call runs synchronously, the permission
        /// awaits continue later, and exceptions are not returned to a caller.
        /// </summary>
        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var wantedPermissions = new [] { Permission.Photos, Permission.Storage };
            // Only the storage status is checked; when it is already granted, no request is made.
            var isPermissionsGranted = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) == PermissionStatus.Granted;

            if (!isPermissionsGranted)
            {
                // Asks for photos and storage together whenever storage is not yet granted.
                var permissionStatuses = await CrossPermissions.Current.RequestPermissionsAsync(wantedPermissions);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            Recycler = view.FindViewById<MvxRecyclerViewX>(Resource.Id.recyclerView);
            OnSetupRecyclerView(Recycler);
			ProgressText = view.FindViewById<TextViewX>(Resource.Id.weekProgress);

            CloseIconView = view.FindViewById<ImageView>(Resource.Id.close_icon);
            // A click runs the same back flow as the hardware back button.
            CloseIconView.Click += new WeakEventHandler(CloseIconOnClick).Handler;

            (Recycler.Adapter as WeekDetailsRecyclerAdapter)?.SetAnimationAllowed(true);

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            (SharedElementEnterTransition as TransitionSet)?.AddListener(this);
        }

        private void CloseIconOnClick(object sender, EventArgs eventArgs)
        {
            // OnBackPressed returns a Task, and RunNotAwaited starts it from this synchronous
            // click handler.
            TaskHelper.RunNotAwaited(OnBackPressed());
        }

        /// <summary>
        /// Rotates from -180 to 0 degrees, slides in from 32 dp to the left and fades in, all
        /// linearly over 200 ms; GetCloseIconOutAnimator plays the exact reverse.
        /// </summary>
        protected Animator GetCloseIconInAnimator()
        {
            var animRotateTask = ObjectAnimator.OfFloat(CloseIconView, "rotation", -180f, 0f);
            var animTranslationXTask = ObjectAnimator.OfFloat(CloseIconView, "translationX", DimensionHelper.DpToPixels(-32f), 0f);
            var animFadeTask = ObjectAnimator.OfFloat(CloseIconView, "alpha", 0f, 1f);

            var animTransitionSet = new AnimatorSet();
            animTransitionSet.PlayTogether(animRotateTask, animTranslationXTask, animFadeTask);
            animTransitionSet.SetInterpolator(LinearInterpolator);
            animTransitionSet.SetDuration(200);

            return animTransitionSet;
        }

        protected Animator GetCloseIconOutAnimator()
        {
            var animRotateTask = ObjectAnimator.OfFloat(CloseIconView, "rotation", 0f, -180f);
            var animTranslationXTask = ObjectAnimator.OfFloat(CloseIconView, "translationX", 0f, DimensionHelper.DpToPixels(-32f));
            var animFadeTask = ObjectAnimator.OfFloat(CloseIconView, "alpha", 1f, 0f);

            var animTransitionSet = new AnimatorSet();
            animTransitionSet.PlayTogether(animRotateTask, animTranslationXTask, animFadeTask);
            animTransitionSet.SetInterpolator(LinearInterpolator);
            animTransitionSet.SetDuration(200);

            return animTransitionSet;
        }


        /// <summary>
        /// Returns true once closing has begun, even though the close itself waits for the icon
        /// animation; false means the view model chose to stay.
        /// </summary>
        public override async Task<bool> OnBackPressed()
        {
            if (await ViewModel.OnBackPressed())
            {
                var animator = GetCloseIconOutAnimator();
                // Closing in the end handler lets the icon animation finish before the fragment
                // leaves.
                animator.AnimationEnd += AnimatorOnAnimationEnd;

                animator.Start();
                return true;
            }
            return false;
        }

        private void AnimatorOnAnimationEnd(object sender, EventArgs eventArgs)
        {
            ViewModel.NavigationService.Close(ViewModel);
            ((Animator)sender).AnimationEnd -= AnimatorOnAnimationEnd;
        }

        public IFragmentTransitionAnimator GetTransitionAnimator(Type destinationModelType)
        {
            // Uses an exact type match, so subclasses of the cardio-selection view model get the
            // default animation.
            if (destinationModelType == typeof(DailyTaskRunSelectCardioViewModel))
            {
                // The animator gets a reference to the task list, not a copy, so it reads the list
                // as it stands when the transition is set up.
                return new SelectedCardioRunAnimator(Recycler, ViewModel.Tasks);
            }

            return null; // Use default animation 
        }

        protected class SelectedCardioRunAnimator : IFragmentTransitionAnimator
        {
            private readonly RecyclerView _recycler;
            private readonly List<BaseListItemElementViewModel> _tasks;

            public SelectedCardioRunAnimator(RecyclerView recycler, List<BaseListItemElementViewModel> tasks)
            {
                _recycler = recycler;
                _tasks = tasks;
            }

            public void SetupTransition(Fragment fragment, FragmentTransaction transaction, MvxFragmentPresentationAttribute attribute)
            {
                // Proceeds only when the destination fragment is an MvvmCross view whose view
                // model is the cardio-selection model with a non-empty session content id;
                // otherwise an InvalidOperationException is tracked rather than thrown.
                if (fragment is IMvxFragmentView view
                    && view.ViewModel is DailyTaskRunSelectCardioViewModel viewModel
                    && viewModel.Parameter != null
                    && viewModel.Parameter.SessionContentId != Guid.Empty)
                {
                    // Items that are not BaseTaskListItemViewModel compare as null and never
                    // match; when nothing matches, IndexOf(null) gives -1 unless the list holds a
                    // null entry.
                    var task = _tasks.FirstOrDefault(t => (t as BaseTaskListItemViewModel)?.Model.SessionContentId == viewModel.Parameter.SessionContentId);
                    var position = _tasks.IndexOf(task);
                    // The cardio icon's transition name is the session content id, which the
                    // adapter sets when it binds a training-run row, so this finds the icon of the
                    // selected task.
                    var transitionView = _recycler.FindViewHolderForAdapterPosition(position)?.ItemView.FindViewById(Resource.Id.cardioIcon);

                    // A row that is not laid out yields no view and only a debug log, and
                    // navigation then proceeds without a shared element.
                    if (transitionView?.TransitionName != null)
                    {
                        attribute.SharedElements = new Dictionary<string, View>
                        {
                            {"SelectCardio", transitionView }
                        };

                        var transitionSet = new TransitionSet() ;
                        transitionSet.SetOrdering(TransitionOrdering.Together);
                        transitionSet.SetInterpolator(new global::Android.Views.Animations.AccelerateDecelerateInterpolator());
                        transitionSet.AddTransition(new ChangeBounds());
                        transitionSet.AddTransition(new ChangeTransform());

                        fragment.SharedElementReturnTransition = transitionSet;
                        fragment.SharedElementEnterTransition = transitionSet;
                    }
                    else
                    {
                        Logger.Debug($"Transition animation failed. TransitionName for {attribute.ViewType} not found.");
                    }
                }
                else
                {
                    (new InvalidOperationException($"{nameof(SetupTransition)} for {attribute.ViewModelType} failed. " +
                            "Unable to get sessionContentId.")).TrackException();
                }
            }
        }

        public void OnTransitionCancel(global::Android.Transitions.Transition transition)
        {
        }

        /// <summary>
        /// Removing the listener keeps later runs of the same transition set from calling back
        /// again, and the flag tells the view model that the entrance animation is done.
        /// </summary>
        public virtual void OnTransitionEnd(global::Android.Transitions.Transition transition)
        {
            transition.RemoveListener(this);
            ViewModel.AndroidScreenAppearingAnimationCompleted = true;
        }

        public void OnTransitionPause(global::Android.Transitions.Transition transition)
        {
        }

        public void OnTransitionResume(global::Android.Transitions.Transition transition)
        {
        }

        public virtual void OnTransitionStart(global::Android.Transitions.Transition transition)
        {
        }
    }
}
