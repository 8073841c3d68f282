/*
 * A view-model cache that stores nothing: Cache discards its argument, and both lookups return
 * null or the default, so every lookup is a miss.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using System;

namespace CYRINO.Health.Droid.Views
{
    public class NoCacheMvxMultipleViewModelCache : IMvxMultipleViewModelCache
    {
        public void Cache(IMvxViewModel toCache, string viewModelTag = "singleInstanceCache")
        {
        }

        public IMvxViewModel GetAndClear(Type viewModelType, string viewModelTag = "singleInstanceCache")
        {
            return null;
        }

        public T GetAndClear<T>(string viewModelTag = "singleInstanceCache") where T : IMvxViewModel
        {
            return default(T);
        }
    }
}
