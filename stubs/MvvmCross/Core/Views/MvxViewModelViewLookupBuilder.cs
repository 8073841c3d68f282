// Stands in for MvvmCross.Core.Views.MvxViewModelViewLookupBuilder: finds the views in assemblies
// (concrete IMvxView types) and the view model type each shows: its MvxViewFor attribute, else the
// type of its most derived ViewModel property.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    public static class MvxViewModelViewLookupBuilder
    {
        public static IDictionary<Type, Type> Build(IEnumerable<Assembly> viewAssemblies)
        {
            var lookup = new Dictionary<Type, Type>();
            var views = viewAssemblies.SelectMany(LoadableTypes)
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(IMvxView).IsAssignableFrom(t));
            foreach (var viewType in views)
            {
                var viewModelType = GetViewModelType(viewType);
                if (viewModelType != null && !lookup.ContainsKey(viewModelType))
                {
                    lookup[viewModelType] = viewType;
                }
            }

            return lookup;
        }

        /// <summary>
        /// Null when the view names no view model type more specific than IMvxViewModel.
        /// </summary>
        public static Type GetViewModelType(Type viewType)
        {
            var viewFor = viewType.GetCustomAttribute<MvxViewForAttribute>(true);
            if (viewFor != null)
            {
                return viewFor.ViewModel;
            }

            for (var type = viewType; type != null; type = type.BaseType)
            {
                var property = type.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && typeof(IMvxViewModel).IsAssignableFrom(property.PropertyType)
                    && property.PropertyType != typeof(IMvxViewModel) && !property.PropertyType.ContainsGenericParameters)
                {
                    return property.PropertyType;
                }
            }

            return null;
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null);
            }
        }
    }
}
