// Stands in for MvvmCross.Platform.Mvx: the static IoC facade (register, resolve, construct) and trace.
using System;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        /// <summary>
        /// When no container has been started, this stub starts an empty one on first use. In
        /// MvvmCross the setup must initialize the IoC provider before Mvx is used, and Mvx does
        /// not create one itself.
        /// </summary>
        private static IMvxIoCProvider Provider => MvxSimpleIoCContainer.Instance ?? MvxSimpleIoCContainer.Initialize();

        public static bool CanResolve<TService>()
            where TService : class
        {
            return Provider.CanResolve(typeof(TService));
        }

        public static TService Resolve<TService>()
            where TService : class
        {
            return (TService)Provider.Resolve(typeof(TService));
        }

        public static object Resolve(Type type)
        {
            return Provider.Resolve(type);
        }

        public static bool TryResolve<TService>(out TService service)
            where TService : class
        {
            var found = Provider.TryResolve(typeof(TService), out var resolved);
            service = resolved as TService;
            return found;
        }

        public static object IocConstruct(Type type)
        {
            return Provider.IoCConstruct(type);
        }

        public static T IocConstruct<T>()
        {
            return (T)Provider.IoCConstruct(typeof(T));
        }

        /// <summary>
        /// Each resolve builds a new TType.
        /// </summary>
        public static void RegisterType<TInterface, TType>()
            where TInterface : class
            where TType : class, TInterface
        {
            Provider.RegisterType(typeof(TInterface), () => Provider.IoCConstruct(typeof(TType)));
        }

        /// <summary>
        /// Each resolve calls the factory.
        /// </summary>
        public static void RegisterType<TInterface>(Func<TInterface> constructor)
            where TInterface : class
        {
            Provider.RegisterType(typeof(TInterface), () => constructor());
        }

        public static void RegisterSingleton<TInterface>(TInterface theObject)
            where TInterface : class
        {
            Provider.RegisterSingleton(typeof(TInterface), theObject);
        }

        /// <summary>
        /// The factory runs on the first resolve only.
        /// </summary>
        public static void RegisterSingleton<TInterface>(Func<TInterface> theConstructor)
            where TInterface : class
        {
            Provider.RegisterSingleton(typeof(TInterface), () => theConstructor());
        }

        public static void RegisterSingleton(Type tInterface, object theObject)
        {
            Provider.RegisterSingleton(tInterface, theObject);
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>()
            where TInterface : class
            where TType : class, TInterface
        {
            Provider.RegisterSingleton(typeof(TInterface), () => Provider.IoCConstruct(typeof(TType)));
        }

        public static void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor)
            where TInterface : class
        {
            Provider.RegisterSingleton(typeof(TInterface), () => constructor());
        }

        /// <summary>
        /// Builds the TType now and registers that object.
        /// </summary>
        public static void ConstructAndRegisterSingleton<TInterface, TType>()
            where TInterface : class
            where TType : class, TInterface
        {
            Provider.RegisterSingleton(typeof(TInterface), Provider.IoCConstruct(typeof(TType)));
        }

        public static void Trace(MvxTraceLevel level, string message, params object[] args)
        {
            MvxTrace.TaggedTrace(level, "mvx", message, args);
        }
    }
}
