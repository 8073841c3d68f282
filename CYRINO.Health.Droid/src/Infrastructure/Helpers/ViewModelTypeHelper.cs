/*
 * Resolves MvvmCross view model and view types to concrete types by reflection. On first use it
 * scans the loaded assemblies whose full name contains the solution's namespace prefix, and it
 * caches every view and view model type into a static list that later lookups filter. An interface
 * or abstract type resolves to its concrete implementations, and a concrete type resolves to
 * itself. A lookup that finds nothing throws.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Droid.Views.Main;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class ViewModelTypeHelper
    {
        /// <summary>
        /// Empty until EnsureLtAssembliesCached fills it. The scan runs only while the list is
        /// empty, so a scan that found no types is repeated on every later call.
        /// </summary>
        private static List<Type> _ltAssemblyTypes = new List<Type>();

        public static List<Type> ResolveInterfaceTypes(Type viewModelType)
        {
            if (viewModelType.IsInterface || viewModelType.IsAbstract)
            {
                EnsureLtAssembliesCached();

                // Matching is by assignability, so for an interface, every concrete class that
                // implements it qualifies, in scan order.
                var availableTypes = _ltAssemblyTypes
                    .Where(p => viewModelType.IsAssignableFrom(p) && !p.IsInterface && !p.IsAbstract)
                    .ToList();

                if (availableTypes.Any())
                {
                    return availableTypes;
                }

                throw new Exception($"ViewModel was not found for type: {viewModelType.FullName}");
            }

            return new List<Type>
            {
                viewModelType
            };
        }

        /// <summary>
        /// Rewrites the request in place with the first concrete match. For example, an interface
        /// with one implementing view model becomes that class. When there is no match,
        /// ResolveInterfaceTypes throws before the request is touched.
        /// </summary>
        public static void ResolveRequestViewModelType(ref MvxViewModelRequest request)
        {
            if (request?.ViewModelType == null)
            {
                throw new NullReferenceException("ResolveRequestViewModelType: Request or ViewModelType is null.");
            }

           var viewModelTypes = ResolveInterfaceTypes(request.ViewModelType);

           request.ViewModelType = viewModelTypes.First();
        }

        public static void EnsureLtAssembliesCached()
        {
            if (!_ltAssemblyTypes.Any())
            {
                // GetTypes runs on every matching assembly, and the result keeps only types
                // assignable to IMvxView or IMvxViewModel.
                _ltAssemblyTypes = AppDomain.CurrentDomain
                    .GetAssemblies()
                    .Where(x => x.FullName.Contains("CYRINO."))
                    .SelectMany(s => s.GetTypes())
                    .Where(x => typeof(IMvxView).IsAssignableFrom(x) || typeof(IMvxViewModel).IsAssignableFrom(x))
                    .ToList();
            }
        }

        public static List<Type> GetImplementedTypes(Type type)
        {
            if (type.IsInterface || type.IsAbstract)
            {
                EnsureLtAssembliesCached();

                // Matching walks base classes and compares generic definitions, so a class
                // deriving from Base<int> matches the open type Base<>.
                var availableTypes = _ltAssemblyTypes
                    .Where(p => p.IsSubclassOfRawGeneric(type) && !p.IsInterface && !p.IsAbstract)
                    .ToList();

                if (availableTypes.Any())
                {
                    return availableTypes;
                }

                throw new Exception($"ViewModel was not found for type: {type.FullName}");
            }

            return new List<Type>
            {
                type
            };
        }
        
        private static bool IsSubclassOfRawGeneric(this Type toCheck, Type generic) 
        {
            // Starts at the type itself, so a type equal to generic also counts. It then climbs
            // through each BaseType and stops at object.
            while(toCheck != null &&  toCheck != typeof(object))
            {
                var cur = toCheck.IsGenericType
                    ? toCheck.GetGenericTypeDefinition()
                    : toCheck;
                if (generic == cur)
                {
                    return true;
                }
                toCheck = toCheck.BaseType;
            }
            return false;
        }
        
        public static List<Type> FindViewTypesByDataContext(Type viewModelType)
        {
            EnsureLtAssembliesCached();

            // Views are found by naming convention. Every "Model" substring is removed from the
            // view model's name, so "LoginViewModel" becomes "LoginView". Only subclasses of
            // BaseAlbevanActivity with exactly that name qualify.
            var expectedName = viewModelType.Name.Replace("Model", "");
            var availableDataContexts = _ltAssemblyTypes
                .Where(x => x.IsSubclassOf(typeof(BaseAlbevanActivity)) && x.Name == expectedName)
                .ToList();

            if (availableDataContexts.Any())
            {
                return availableDataContexts;
            }

            throw new Exception($"ViewModel was not found for type: {viewModelType.FullName}");
        }
    }
}
