// Stands in for MvvmCross.Platform.IoC.IMvxIoCProvider: the IoC container behind the Mvx facade.
using System;

namespace MvvmCross.Platform.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve(Type type);

        bool TryResolve(Type type, out object resolved);

        object Resolve(Type type);

        /// <summary>
        /// Builds a new object of a concrete type, resolving its constructor parameters.
        /// </summary>
        object IoCConstruct(Type type);

        /// <summary>
        /// Each resolve calls the factory again.
        /// </summary>
        void RegisterType(Type type, Func<object> constructor);

        void RegisterSingleton(Type type, object theObject);

        /// <summary>
        /// The factory runs on the first resolve; later resolves return that object.
        /// </summary>
        void RegisterSingleton(Type type, Func<object> theConstructor);
    }
}
