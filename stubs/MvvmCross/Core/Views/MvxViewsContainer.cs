// Stands in for MvvmCross.Core.Views.IMvxViewsContainer and MvxViewsContainer: which view type shows
// which view model type. A view registered for a base type or interface also shows the types derived
// from it; a request for an interface or abstract type finds the view of a type implementing it.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);

        void AddAll(IDictionary<Type, Type> viewModelToViewTypes);

        Type GetViewType(Type viewModelType);
    }

    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _viewTypes = new Dictionary<Type, Type>();

        public void Add(Type viewModelType, Type viewType)
        {
            _viewTypes[viewModelType] = viewType;
        }

        public void AddAll(IDictionary<Type, Type> viewModelToViewTypes)
        {
            foreach (var pair in viewModelToViewTypes)
            {
                Add(pair.Key, pair.Value);
            }
        }

        public Type GetViewType(Type viewModelType)
        {
            if (viewModelType != null && _viewTypes.TryGetValue(viewModelType, out var viewType))
            {
                return viewType;
            }

            var forBase = _viewTypes.Keys
                .Where(key => viewModelType != null && key.IsAssignableFrom(viewModelType))
                .OrderByDescending(Depth)
                .FirstOrDefault();
            if (forBase != null)
            {
                return _viewTypes[forBase];
            }

            var implementing = _viewTypes.Keys.FirstOrDefault(key => viewModelType != null
                                                                  && (viewModelType.IsInterface || viewModelType.IsAbstract)
                                                                  && viewModelType.IsAssignableFrom(key));
            if (implementing != null)
            {
                return _viewTypes[implementing];
            }

            throw new MvxException($"No view is known for view model {viewModelType?.Name}");
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type; t != null; t = t.BaseType)
            {
                depth++;
            }

            return type.IsInterface ? 0 : depth;
        }
    }
}
