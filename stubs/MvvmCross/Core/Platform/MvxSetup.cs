// Stands in for MvvmCross.Core.Platform.MvxSetup: the base a platform setup derives from. Initialize
// runs, in order: a new IoC container, first chance, the trace, platform services, the plugin manager
// and the app's bootstrap actions (plugins), CreateApp and app.Initialize, the view model loader and
// navigation service, the views container (views found in GetViewAssemblies), CreateViewDispatcher
// (the platform builds its presenter there), the binding target registry (FillTargetFactories), and
// InitializeLastChance. The platform starts the registered IMvxAppStart afterwards.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Core.Platform
{
    public abstract class MvxSetup
    {
        public virtual void Initialize()
        {
            InitializePrimary();
            InitializeSecondary();
        }

        public virtual void InitializePrimary()
        {
            InitializeIoC();
            InitializeFirstChance();
            InitializeDebugServices();
            InitializePlatformServices();
        }

        public virtual void InitializeSecondary()
        {
            InitializePluginFramework();
            InitializeApp();
            InitializeNavigationService();
            InitializeViewsContainer();
            InitializeViewDispatcher();
            InitializeBindingBuilder();
            InitializeLastChance();
        }

        protected virtual void InitializeIoC()
        {
            MvxSimpleIoCContainer.Initialize();
        }

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializeDebugServices()
        {
            var trace = CreateDebugTrace();
            MvxTrace.Sink = trace;
            Mvx.RegisterSingleton<IMvxTrace>(MvxTrace.Sink);
        }

        protected virtual IMvxTrace CreateDebugTrace()
        {
            return new MvxDebugTrace();
        }

        protected virtual void InitializePlatformServices()
        {
        }

        protected virtual void InitializePluginFramework()
        {
            Mvx.RegisterSingleton(CreatePluginManager());
            PerformBootstrapActions();
        }

        /// <summary>
        /// The platform names its part of the plugin namespaces here (e.g. "Droid").
        /// </summary>
        protected virtual IMvxPluginManager CreatePluginManager()
        {
            return new MvxPluginManager(null);
        }

        protected virtual IEnumerable<Assembly> GetBootstrapOwningAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected virtual void PerformBootstrapActions()
        {
            var actionTypes = GetBootstrapOwningAssemblies()
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters
                               && typeof(IMvxBootstrapAction).IsAssignableFrom(type)
                               && type.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(type => type.FullName, StringComparer.Ordinal);
            foreach (var actionType in actionTypes)
            {
                ((IMvxBootstrapAction)Activator.CreateInstance(actionType)).Run();
            }
        }

        protected virtual void InitializeApp()
        {
            var app = CreateApp();
            Mvx.RegisterSingleton(app);
            app.Initialize();
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual void InitializeNavigationService()
        {
            var loader = CreateViewModelLoader();
            Mvx.RegisterSingleton(loader);
            Mvx.RegisterSingleton(CreateNavigationService(loader));
        }

        protected virtual IMvxViewModelLoader CreateViewModelLoader()
        {
            return new MvxViewModelLoader();
        }

        protected virtual IMvxNavigationService CreateNavigationService(IMvxViewModelLoader viewModelLoader)
        {
            return new MvxNavigationService(viewModelLoader);
        }

        protected virtual void InitializeViewsContainer()
        {
            var container = CreateViewsContainer();
            Mvx.RegisterSingleton(container);
            container.AddAll(MvxViewModelViewLookupBuilder.Build(GetViewAssemblies()));
        }

        protected virtual IMvxViewsContainer CreateViewsContainer()
        {
            return new MvxViewsContainer();
        }

        protected virtual IEnumerable<Assembly> GetViewAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        /// <summary>
        /// Registered as IMvxViewDispatcher and IMvxMainThreadDispatcher, and made the current
        /// main-thread dispatcher.
        /// </summary>
        protected virtual void InitializeViewDispatcher()
        {
            var dispatcher = CreateViewDispatcher();
            Mvx.RegisterSingleton(dispatcher);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
            MvxMainThreadDispatcher.Instance = dispatcher;
        }

        protected abstract IMvxViewDispatcher CreateViewDispatcher();

        protected virtual void InitializeBindingBuilder()
        {
            var registry = new MvxTargetBindingFactoryRegistry();
            Mvx.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);
            FillTargetFactories(registry);
        }

        /// <summary>
        /// Custom target bindings by name, for the fluent bindings' For(...).
        /// </summary>
        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        protected virtual void InitializeLastChance()
        {
        }
    }
}
