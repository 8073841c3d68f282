// Stands in for MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatSetup and MvxAppCompatViewPresenter.
// The presenter turns a request into the view the views container names for its view model, as the
// view's presentation attribute says (views without one: activities are started, dialog fragments
// shown as dialogs, fragments put into the activity's content):
// - an activity is started with an Intent that carries the request (the activity loads its view
//   model from it, or takes the instance an instance request carries);
// - a fragment is made, given the view model or the request, and put into its container by a
//   transaction on its host's fragment manager (tag and back stack name: FragmentJavaName). When
//   another activity than the host is on top, the host activity is started first and the fragment
//   follows once that activity is created;
// - a dialog fragment is shown on the top activity's fragment manager.
// Closing a view model finishes its activity, or pops its fragment from the back stack (removes or
// dismisses it when not there).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Views;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public abstract class MvxAppCompatSetup : MvxAndroidSetup
    {
        protected MvxAppCompatSetup(Context applicationContext)
            : base(applicationContext)
        {
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new MvxAppCompatViewPresenter(AndroidViewAssemblies);
        }
    }

    public class MvxAppCompatViewPresenter : MvxAttributeViewPresenter, IMvxAndroidViewPresenter
    {
        private readonly List<(Type View, MvxFragmentPresentationAttribute Attribute, MvxViewModelRequest Request)> _waitingForHost =
            new List<(Type, MvxFragmentPresentationAttribute, MvxViewModelRequest)>();

        /// <param name="androidViewAssemblies">Where the setup found the views; the views container answers for them.</param>
        public MvxAppCompatViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            Mvx.Resolve<MvxAndroidLifetimeMonitor>().ActivityCreated += OnActivityCreated;
        }

        protected Activity CurrentActivity => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        protected FragmentManager CurrentFragmentManager => (CurrentActivity as FragmentActivity)?.SupportFragmentManager;

        public override void RegisterAttributeTypes()
        {
            AttributeTypesToActionsDictionary.Add(typeof(MvxActivityPresentationAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => ShowActivity(view, (MvxActivityPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseActivity(viewModel)
            });
            AttributeTypesToActionsDictionary.Add(typeof(MvxFragmentPresentationAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => ShowFragment(view, (MvxFragmentPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseFragment(viewModel)
            });
            AttributeTypesToActionsDictionary.Add(typeof(MvxDialogFragmentPresentationAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => ShowDialogFragment(view, (MvxDialogFragmentPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseFragment(viewModel)
            });
        }

        public override MvxBasePresentationAttribute CreatePresentationAttribute(Type viewModelType, Type viewType)
        {
            if (typeof(DialogFragment).IsAssignableFrom(viewType))
            {
                return new MvxDialogFragmentPresentationAttribute();
            }

            if (typeof(Fragment).IsAssignableFrom(viewType))
            {
                return new MvxFragmentPresentationAttribute();
            }

            return new MvxActivityPresentationAttribute();
        }

        protected virtual void ShowActivity(Type view, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var intent = CreateIntentForRequest(request);
            var activity = CurrentActivity;
            if (activity == null)
            {
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            else
            {
                activity.StartActivity(intent);
            }
        }

        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = new Intent(Application.Context, ViewsContainer.GetViewType(request.ViewModelType));
            var extras = new Android.OS.Bundle();
            MvxViewModelRequests.Put(extras, request);
            return intent.PutExtras(extras);
        }

        protected virtual void ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var hostType = attribute.ActivityHostViewModelType;
            if (hostType != null && !Shows(CurrentActivity, hostType))
            {
                _waitingForHost.Add((view, attribute, request));
                var hostRequest = new MvxViewModelRequest(hostType);
                ShowActivity(ViewsContainer.GetViewType(hostType), new MvxActivityPresentationAttribute(), hostRequest);
                return;
            }

            var fragmentManager = attribute.FragmentHostViewType == null
                ? CurrentFragmentManager
                : AllFragments(CurrentFragmentManager).FirstOrDefault(f => attribute.FragmentHostViewType.IsInstanceOfType(f.Fragment)).Fragment?.ChildFragmentManager;
            if (fragmentManager == null)
            {
                throw new MvxException($"No host for fragment {view.Name}");
            }

            var fragment = CreateFragment(view, request);
            var tag = FragmentJavaName(view);
            var transaction = fragmentManager.BeginTransaction();
            OnBeforeFragmentChanging(transaction, fragment, attribute);
            transaction.Replace(attribute.FragmentContentId, fragment, tag);
            if (attribute.AddToBackStack)
            {
                transaction.AddToBackStack(tag);
            }

            transaction.CommitAllowingStateLoss();
        }

        protected virtual void ShowDialogFragment(Type view, MvxDialogFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var dialog = (DialogFragment)CreateFragment(view, request);
            dialog.Cancelable = attribute.Cancelable;
            var tag = FragmentJavaName(view);
            var transaction = CurrentFragmentManager.BeginTransaction();
            OnBeforeFragmentChanging(transaction, dialog, attribute);
            if (attribute.AddToBackStack)
            {
                transaction.AddToBackStack(tag);
            }

            dialog.Show(transaction, tag);
        }

        /// <summary>
        /// Shared elements, and the custom animations unless they are int.MinValue.
        /// </summary>
        protected virtual void OnBeforeFragmentChanging(FragmentTransaction ft, Fragment fragment, MvxFragmentPresentationAttribute attribute)
        {
            foreach (var sharedElement in attribute.SharedElements ?? new Dictionary<string, Android.Views.View>())
            {
                ft.AddSharedElement(sharedElement.Value, sharedElement.Key);
            }

            if (attribute.EnterAnimation != int.MinValue)
            {
                ft.SetCustomAnimations(attribute.EnterAnimation, attribute.ExitAnimation, attribute.PopEnterAnimation, attribute.PopExitAnimation);
            }
        }

        /// <summary>
        /// The name Java knows the fragment class by: its [Register] name, else its full name.
        /// </summary>
        protected string FragmentJavaName(Type fragmentType)
        {
            return fragmentType.GetCustomAttribute<RegisterAttribute>(false)?.Name.Replace('/', '.') ?? fragmentType.FullName;
        }

        protected virtual bool CloseActivity(IMvxViewModel viewModel)
        {
            var activity = Mvx.Resolve<MvxAndroidLifetimeMonitor>().Activities
                .LastOrDefault(a => !a.IsFinishing && a is IMvxView view && ReferenceEquals(view.ViewModel, viewModel));
            activity?.Finish();
            return activity != null;
        }

        protected virtual bool CloseFragment(IMvxViewModel viewModel)
        {
            // A fragment replaced on the back stack is no longer added, but it is still there to close.
            var back = CurrentFragmentManager;
            var (manager, fragment) = AllFragments(back)
                .Concat(Enumerable.Range(0, back?.BackStackEntryCount ?? 0).Select(i => (back, back.FindFragmentByTag(back.GetBackStackEntryAt(i).Name))))
                .LastOrDefault(f => f.Item2 is IMvxView view && ReferenceEquals(view.ViewModel, viewModel));
            if (fragment == null)
            {
                return false;
            }

            var onBackStack = Enumerable.Range(0, manager.BackStackEntryCount).Any(i => manager.GetBackStackEntryAt(i).Name == fragment.Tag);
            if (onBackStack)
            {
                manager.PopBackStackImmediate(fragment.Tag, FragmentManager.PopBackStackInclusive);
            }
            else if (fragment is DialogFragment dialog)
            {
                dialog.DismissAllowingStateLoss();
            }
            else
            {
                manager.BeginTransaction().Remove(fragment).CommitNowAllowingStateLoss();
            }

            return true;
        }

        private Fragment CreateFragment(Type view, MvxViewModelRequest request)
        {
            var fragment = (Fragment)Activator.CreateInstance(view);
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
            {
                ((IMvxView)fragment).ViewModel = instanceRequest.ViewModelInstance;
            }
            else
            {
                fragment.Arguments = new Android.OS.Bundle();
                MvxViewModelRequests.Put(fragment.Arguments, request);
            }

            return fragment;
        }

        /// <summary>
        /// The fragments of a manager and, after each, those of its children; with their manager.
        /// </summary>
        private static IEnumerable<(FragmentManager Manager, Fragment Fragment)> AllFragments(FragmentManager manager)
        {
            if (manager == null)
            {
                yield break;
            }

            foreach (var fragment in manager.Fragments)
            {
                yield return (manager, fragment);
                foreach (var child in AllFragments(fragment.ChildFragmentManager))
                {
                    yield return child;
                }
            }
        }

        private static bool Shows(Activity activity, Type viewModelType)
        {
            return activity != null && !activity.IsFinishing && activity is IMvxView view && viewModelType.IsInstanceOfType(view.ViewModel);
        }

        private void OnActivityCreated(object sender, Activity activity)
        {
            foreach (var waiting in _waitingForHost.Where(w => Shows(activity, w.Attribute.ActivityHostViewModelType)).ToList())
            {
                _waitingForHost.Remove(waiting);
                ShowFragment(waiting.View, waiting.Attribute, waiting.Request);
            }
        }
    }
}
