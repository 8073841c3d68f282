/*
 * Wraps another view-model cache and keeps ProgramDetailsViewModel out of it, passing every other
 * type through unchanged with the same tag. Caching an excluded view model does nothing. Lookups
 * for it return null without asking the wrapped cache, so such view models are never restored from
 * the cache.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramDetails;

namespace CYRINO.Health.Droid.Services
{
    public class LtMvxMultipleViewModelCache : IMvxMultipleViewModelCache
    {
        private readonly IMvxMultipleViewModelCache _originalCache;
        /// <summary>
        /// Matched by exact type, so a subclass of an excluded type is still cached.
        /// </summary>
        private readonly List<Type> _typesToNotCache;

        public LtMvxMultipleViewModelCache(IMvxMultipleViewModelCache originalCache)
        {
            _typesToNotCache = new List<Type>()
            {
                typeof(ProgramDetailsViewModel)
            };

            _originalCache = originalCache;
        }

        public void Cache(IMvxViewModel toCache, string viewModelTag = "singleInstanceCache")
        {
            foreach (var typeToNotCache in _typesToNotCache)
            {
                if (toCache.GetType() == typeToNotCache)
                    return;
            }

            _originalCache.Cache(toCache, viewModelTag);
        }

        /// <summary>
        /// Both lookup overloads apply the same list as Cache, so a type is either cached fully or
        /// bypassed fully.
        /// </summary>
        public IMvxViewModel GetAndClear(Type viewModelType, string viewModelTag = "singleInstanceCache")
        {
            foreach (var typeToNotCache in _typesToNotCache)
            {
                if (viewModelType == typeToNotCache)
                    return null;
            }

            return _originalCache.GetAndClear(viewModelType, viewModelTag);
        }

        public T GetAndClear<T>(string viewModelTag = "singleInstanceCache") where T : IMvxViewModel
        {
            foreach (var typeToNotCache in _typesToNotCache)
            {
                if (typeof(T) == typeToNotCache)
                    return default(T);
            }

            return _originalCache.GetAndClear<T>(viewModelTag);
        }
    }
}
