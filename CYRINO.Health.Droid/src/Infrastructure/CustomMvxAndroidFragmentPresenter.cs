/*
 * Presents MvvmCross views on Android and also serves as the app's logout, navigation-stack and
 * alert-dialog service. Before the base presenter shows an activity or fragment, it asks the
 * visible fragment or host activity for a transition animator and sets it up. A home request pops
 * back to an existing home entry when it can, and a replace hint either swaps fragments without
 * animation or falls back to a normal show. The root navigation activity's back stack is read by
 * entry name and then by fragment tag, so lookups only work for fragments whose tag equals their
 * back-stack name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Services;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Health.Droid.Views.Main.Dialogs;
using CYRINO.Health.Droid.Views.Main.ViewTransitionAbstractions;
using CYRINO.Health.Droid.Views.RootNavigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views;
using MvvmCross.Droid.Views.Attributes;

namespace CYRINO.Health.Droid.Infrastructure
{
    public class CustomMvxAndroidFragmentPresenter : MvxAppCompatViewPresenter, ILogoutService, INavigationStackProvider, IAlertDialogPresenter
    {
        public CustomMvxAndroidFragmentPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
            // Runs in the constructor, so it comes before any presentation override in this class.
            ViewModelTypeHelper.EnsureLtAssembliesCached();
        }

        /// <summary>
        /// Null when the current activity is not a BaseAlbevanActivity.
        /// </summary>
        private BaseAlbevanActivity HostActivity => CurrentActivity as BaseAlbevanActivity;

        protected override void ShowActivity(Type view, MvxActivityPresentationAttribute attribute,
            MvxViewModelRequest request)
        {
            // Picks the first visible MvvmCross fragment in the host activity, which is the screen
            // the new activity is opened from.
            var currentFragment = (HostActivity as FragmentActivity)?.SupportFragmentManager.Fragments
                ?.FirstOrDefault(fr => fr is IMvxFragmentView && fr.IsVisible);

            // The fragment's animator takes precedence, and the activity's animator is used only
            // when the fragment gives none; the transition must be set up before base.ShowActivity
            // starts the activity.
            var transitionAnimator =
                (currentFragment as IAnimatedActivityTransitionView)?.GetTransitionAnimator(request) ??
                (HostActivity as IAnimatedActivityTransitionView)?.GetTransitionAnimator(request);
            transitionAnimator?.SetupTransition(attribute, request);

            base.ShowActivity(view, attribute, request);
        }

        protected override void ShowFragment(Type view, MvxFragmentPresentationAttribute attribute,
            MvxViewModelRequest request)
        {
            // For the home view model, an existing home entry is reused by popping back to it;
            // only when nothing was popped is a new home fragment shown.
            if (attribute.ViewModelType == typeof(HomeViewModel) && PopToHome(attribute))
                return;

            base.ShowFragment(view, attribute, request);
        }

        private bool PopToHome(MvxFragmentPresentationAttribute attribute)
        {
            // With an empty back stack there is nothing to pop, so false makes ShowFragment add
            // the fragment normally.
            if (CurrentFragmentManager.BackStackEntryCount > 0)
            {
                var name = FragmentJavaName(attribute.ViewType);
                // Flag 0 pops every entry above the named one but keeps the named entry itself,
                // which leaves home on top. It returns false when no entry has that name.
                return CurrentFragmentManager.PopBackStackImmediate(name, 0);
            }

            return false;
        }

        public override void ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is ReplacePresentationHint replaceHint)
            {
                // Checks whether the requested view model, not the one being replaced, already has
                // a fragment in the back stack. If it does, the old screen is closed and the new
                // one shown without animation; otherwise this is an ordinary navigation.
                if (IsFragmentInBackstack(replaceHint))
                {
                    Replace(replaceHint);
                }
                else
                {
                    Show(replaceHint.ViewModelRequest);
                }
            }
            else if (hint is MvxClosePresentationHint)
            {
                base.ChangePresentation(hint);
                // Once closing leaves the root navigation activity with an empty back stack,
                // FinishAffinity finishes it and the activities below it in the task, rather than
                // leaving an empty host.
                if (CurrentActivity is RootNavigationView rootNavigationView &&
                    rootNavigationView.SupportFragmentManager.BackStackEntryCount == 0)
                {
                    CurrentActivity.FinishAffinity();
                }
            }
            else
            {
                base.ChangePresentation(hint);
            }
        }

        /// <summary>
        /// Returns false for any activity other than RootNavigationView. Matching uses the exact
        /// runtime type of each fragment's view model, so a subclass of the requested type does not
        /// count.
        /// </summary>
        private bool IsFragmentInBackstack(ReplacePresentationHint replaceHint)
        {
            if (CurrentActivity is RootNavigationView navigationView)
            {
                var fragmentManager = navigationView.SupportFragmentManager;

                for (var pos = 0; pos < fragmentManager.BackStackEntryCount; pos++)
                {
                    var fragmentName = fragmentManager.GetBackStackEntryAt(pos).Name;
                    if (fragmentManager.FindFragmentByTag(fragmentName) is MvxFragment fragment &&
                        fragment.ViewModel.GetType() == replaceHint.ViewModelRequest.ViewModelType)
                        return true;
                }
            }

            return false;
        }

        private void Replace(ReplacePresentationHint replaceHint)
        {
            // The close and show actions come from the attribute registered for each view model
            // type, so a replace goes through the same code paths as an ordinary close and show.
            var removePresentationAction = GetPresentationAttributeAction(replaceHint.ViewModelToReplace.GetType(),
                out MvxBasePresentationAttribute removeAttribute);

            if (removeAttribute is MvxFragmentPresentationAttribute removeFragmentAttribute)
                ClearAnimationInAttribute(ref removeFragmentAttribute);

            removePresentationAction.CloseAction.Invoke(replaceHint.ViewModelToReplace, removeAttribute);

            var showPresentationAction =
                GetPresentationAttributeAction(replaceHint.ViewModelRequest.ViewModelType, out var showAttribute);

            if (showAttribute is MvxFragmentPresentationAttribute showFragmentAttribute)
                ClearAnimationInAttribute(ref showFragmentAttribute);
            showPresentationAction.ShowAction.Invoke(replaceHint.ViewModelRequest.ViewModelType, showAttribute,
                replaceHint.ViewModelRequest);
        }

        /// <summary>
        /// Sets all four animation ids to int.MinValue so the close and show in Replace run without
        /// the attribute's custom fragment animations.
        /// </summary>
        private static void ClearAnimationInAttribute(ref MvxFragmentPresentationAttribute fragmentAttribute)
        {
            fragmentAttribute.ExitAnimation = int.MinValue;
            fragmentAttribute.EnterAnimation = int.MinValue;
            fragmentAttribute.PopEnterAnimation = int.MinValue;
            fragmentAttribute.PopExitAnimation = int.MinValue;
        }

        private bool TryGetTransitionAnimator(Type destinationFragmentViewModel,
            out IFragmentTransitionAnimator animator)
        {
            animator = null;

            // Only the top fragment is asked, and a false result means no custom transition is set
            // up.
            var currentFragment =
                HostActivity.GetCurrentTopFragment() as IAnimatedFragmentTransitionView;
            animator = currentFragment?.GetTransitionAnimator(destinationFragmentViewModel);

            return animator != null;
        }

        protected override void OnBeforeFragmentChanging(FragmentTransaction ft, Fragment fragment, MvxFragmentPresentationAttribute attribute)
        {
            // The fragment's view model type is passed, so the current top fragment can choose an
            // animation for the screen it is leaving toward.
            var viewType = GetAssociatedViewModelType(fragment.GetType());
            
            if (TryGetTransitionAnimator(viewType, out var transitionAnimator))
            {
                transitionAnimator.SetupTransition(fragment, ft, attribute);
            } 

            base.OnBeforeFragmentChanging(ft, fragment, attribute);
        }

        protected override Android.Content.Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = base.CreateIntentForRequest(request);

            // If a login activity is already in the task, SingleTop with ClearTop finishes the
            // activities above it and reuses it rather than stacking a second login screen.
            if (request.ViewModelType == typeof(LoginViewModel))
            {
                intent.SetFlags(Android.Content.ActivityFlags.SingleTop | Android.Content.ActivityFlags.ClearTop);
            }

            return intent;
        }

        public override void RegisterAttributeTypes()
        {
            // Must run after the base registration, because the lookups below index entries the
            // base adds; Add throws if the X attributes are already registered.
            base.RegisterAttributeTypes();

            var fragmentAttributeAction =
                AttributeTypesToActionsDictionary[typeof(MvxFragmentPresentationAttribute)];
            // MvxFragmentXAttribute and MvxDialogFragmentXAttribute are handled exactly like the
            // stock fragment and dialog-fragment attributes.
            AttributeTypesToActionsDictionary.Add(typeof(MvxFragmentXAttribute), fragmentAttributeAction);

            var dialogFragmentAttributeAction =
                AttributeTypesToActionsDictionary[typeof(MvxDialogFragmentPresentationAttribute)];
            AttributeTypesToActionsDictionary.Add(typeof(MvxDialogFragmentXAttribute), dialogFragmentAttributeAction);
        }

        public void LogOut()
        {
            // Only sets the logout flag and clears HTTP cookies; no navigation happens here.
            AppSettings.LogOut = true;
            var cookieService = new HttpCookieService();
            cookieService.ClearHttpCookies();
        }

        public Task<Stack<IMvxViewModel>> GetCurrentPhysicalNavigationStackAsync()
        {
            if (CurrentActivity is RootNavigationView rootNavigationView)
            {
                var navigationStack = new Stack<IMvxViewModel>();

                var fragmentManager = rootNavigationView.SupportFragmentManager;

                var backStackCount = fragmentManager.BackStackEntryCount;
                // Walks entries from the bottom (0) to the top and pushes each one, so the top of
                // the returned stack is the most recent screen. For a back stack A, B, C, Pop
                // gives C first.
                for (var pos = 0; pos < backStackCount; pos++)
                {
                    var fragmentName = fragmentManager.GetBackStackEntryAt(pos).Name;
                    var fragment = fragmentManager.FindFragmentByTag(fragmentName);

                    // Entries whose tag matches no fragment, or a fragment of another type, are
                    // skipped.
                    switch (fragment)
                    {
                        case MvxFragment mvxFragment:
                            navigationStack.Push(mvxFragment.ViewModel);
                            break;
                        case BaseInterrupterDialogView dialogFragment:
                            navigationStack.Push(dialogFragment.ViewModel);
                            break;
                    }
                }

                return Task.FromResult(navigationStack);
            }
            else if (CurrentActivity is BaseAlbevanActivity albevanActivity)
            {
                // Any other app activity counts as a single-screen stack holding its own view
                // model. Every branch completes synchronously.
                var navigationStack = new Stack<IMvxViewModel>();
                navigationStack.Push(albevanActivity.ViewModel);
                return Task.FromResult(navigationStack);
            }

            return Task.FromResult(new Stack<IMvxViewModel>());
        }

        public void ShowDialog<TResult>(AlertDialog<TResult> alertDialog)
        {
            // The dialog is wrapped in a fragment and shown through the current fragment manager
            // with the tag "alert".
            new AlertDialogFragment<TResult>(alertDialog).Show(CurrentFragmentManager, "alert");
        }
    }
}
