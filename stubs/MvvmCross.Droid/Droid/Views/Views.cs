// Stands in for MvvmCross.Droid.Views: IMvxAndroidViewPresenter (the presenter the setup makes),
// IMvxFragmentView (what the Mvx fragments and dialog fragments are), IMvxMultipleViewModelCache (the
// cache of fragment view models by tag that the app may register), and the main-thread dispatcher on
// the main looper. MvxViewModelRequests keeps the requests that travel with an Intent or a fragment's
// arguments, and loads a view's view model from them when the view is created.
using System;
using System.Collections.Generic;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public interface IMvxFragmentView : IMvxBindingContextOwner, IMvxView
    {
        string UniqueImmutableCacheTag { get; }
    }

    public interface IMvxMultipleViewModelCache
    {
        void Cache(IMvxViewModel toCache, string viewModelTag = "singleInstanceCache");

        IMvxViewModel GetAndClear(Type viewModelType, string viewModelTag = "singleInstanceCache");

        T GetAndClear<T>(string viewModelTag = "singleInstanceCache")
            where T : IMvxViewModel;
    }

    /// <summary>
    /// Runs actions at once on the main looper's thread, else posts them to it.
    /// </summary>
    public class MvxAndroidMainThreadDispatcher : MvxMainThreadDispatcher
    {
        private readonly Handler _handler = new Handler(Looper.MainLooper);

        public override bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                ExceptionMaskedAction(action, maskExceptions);
                return true;
            }

            return _handler.Post(() => ExceptionMaskedAction(action, maskExceptions));
        }
    }

    internal static class MvxViewModelRequests
    {
        /// <summary>
        /// The Intent extra or fragment argument that names the request.
        /// </summary>
        public const string RequestKey = "MvxLaunchData";

        private static readonly Dictionary<string, MvxViewModelRequest> Pending = new Dictionary<string, MvxViewModelRequest>();
        private static int _next;

        public static void Put(Bundle bundle, MvxViewModelRequest request)
        {
            lock (Pending)
            {
                var key = (++_next).ToString();
                Pending[key] = request;
                bundle.PutString(RequestKey, key);
            }
        }

        /// <summary>
        /// The view model for a view being created: the instance its request carries, else one the
        /// loader makes for the request. Without a request, an activity gets a new view model of the type
        /// it shows (when it names one) and a fragment gets none.
        /// </summary>
        public static IMvxViewModel LoadViewModel(Bundle bundle, Type viewType, bool defaultForViewType)
        {
            MvxViewModelRequest request = null;
            var key = bundle?.GetString(RequestKey);
            if (key != null)
            {
                lock (Pending)
                {
                    if (Pending.TryGetValue(key, out request))
                    {
                        Pending.Remove(key);
                    }
                }
            }

            if (request == null)
            {
                var viewModelType = defaultForViewType ? MvxViewModelViewLookupBuilder.GetViewModelType(viewType) : null;
                if (viewModelType == null)
                {
                    return null;
                }

                request = MvxViewModelRequest.GetDefaultRequest(viewModelType);
            }

            return Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
        }
    }
}
