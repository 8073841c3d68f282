// Stands in for MvvmCross.Platform.IoC.MvxSimpleIoCContainer: a type -> resolver map with
// constructor injection (the longest public constructor whose parameters all resolve).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Platform.IoC
{
    public class MvxSimpleIoCContainer : IMvxIoCProvider
    {
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        private readonly object _lock = new object();

        public static IMvxIoCProvider Instance { get; private set; }

        /// <summary>
        /// Starts a new, empty container behind Mvx.
        /// </summary>
        public static IMvxIoCProvider Initialize()
        {
            // Each call replaces any earlier container, and its registrations are lost.
            // MvvmCross's Initialize returns the existing container when one is already set.
            Instance = new MvxSimpleIoCContainer();
            return Instance;
        }

        public bool CanResolve(Type type)
        {
            lock (_lock)
            {
                return _resolvers.ContainsKey(type);
            }
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (_lock)
            {
                _resolvers.TryGetValue(type, out resolver);
            }

            resolved = resolver?.Invoke();
            return resolver != null;
        }

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out var resolved))
            {
                // This stub throws a plain MvxException. MvvmCross throws MvxIoCResolveException
                // here, so a catch written for that type will not see this failure.
                throw new MvxException($"Failed to resolve type {type.FullName}: nothing is registered for it");
            }

            return resolved;
        }

        public object IoCConstruct(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (parameters.All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                {
                    var arguments = parameters
                        .Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
                        .ToArray();
                    try
                    {
                        return constructor.Invoke(arguments);
                    }
                    catch (TargetInvocationException exception)
                    {
                        throw new MvxException($"Failed to construct {type.FullName}: {exception.InnerException?.Message}", exception.InnerException);
                    }
                }
            }

            throw new MvxException($"Failed to construct {type.FullName}: no public constructor whose parameters can all be resolved");
        }

        public void RegisterType(Type type, Func<object> constructor)
        {
            lock (_lock)
            {
                _resolvers[type] = constructor;
            }
        }

        public void RegisterSingleton(Type type, object theObject)
        {
            RegisterType(type, () => theObject);
        }

        public void RegisterSingleton(Type type, Func<object> theConstructor)
        {
            var gate = new object();
            var created = false;
            object instance = null;
            RegisterType(type, () =>
            {
                lock (gate)
                {
                    if (!created)
                    {
                        instance = theConstructor();
                        created = true;
                    }

                    return instance;
                }
            });
        }
    }
}
