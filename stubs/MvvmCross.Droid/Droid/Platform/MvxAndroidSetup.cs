// Stands in for MvvmCross.Droid.Platform.MvxAndroidSetup and MvxAndroidSetupSingleton: the Android
// setup base the app's Setup derives from, and the one setup of the process, found in the loaded
// assemblies and made with the application context when the first activity is created. On top of
// the core setup order it adds: the activity lifetime monitor (IMvxAndroidCurrentTopActivity) and
// the saved state converter as platform services, the "Droid" plugin parts, views matched to view
// models by name (XView for XViewModel) where neither MvxViewFor nor a typed ViewModel names one,
// and a view dispatcher over the main looper and the presenter from CreateViewPresenter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using MvvmCross.Core.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected Context ApplicationContext { get; }

        /// <summary>
        /// Where the views (activities, fragments) are looked for: the app's assembly.
        /// </summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly };

        protected override IEnumerable<Assembly> GetViewAssemblies()
        {
            return AndroidViewAssemblies;
        }

        protected override void InitializePlatformServices()
        {
            var lifetimeMonitor = new MvxAndroidLifetimeMonitor();
            ((Application)ApplicationContext.ApplicationContext).RegisterActivityLifecycleCallbacks(lifetimeMonitor);
            Mvx.RegisterSingleton(lifetimeMonitor);
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(lifetimeMonitor);
            Mvx.RegisterSingleton<IMvxSavedStateConverter>(new MvxSavedStateConverter());
        }

        protected override IMvxPluginManager CreatePluginManager()
        {
            return new MvxPluginManager("Droid");
        }

        protected override void InitializeViewsContainer()
        {
            base.InitializeViewsContainer();
            var container = Mvx.Resolve<IMvxViewsContainer>();
            var shown = MvxViewModelViewLookupBuilder.Build(GetViewAssemblies());
            var viewModelTypes = LoadableTypes(Mvx.Resolve<IMvxApplication>().GetType().Assembly)
                .Where(t => !t.IsAbstract && typeof(IMvxViewModel).IsAssignableFrom(t))
                .ToList();
            var unnamedViews = GetViewAssemblies().SelectMany(LoadableTypes)
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(IMvxView).IsAssignableFrom(t)
                            && MvxViewModelViewLookupBuilder.GetViewModelType(t) == null);
            foreach (var viewType in unnamedViews)
            {
                var viewModelType = viewModelTypes.FirstOrDefault(t => t.Name == viewType.Name + "Model");
                if (viewModelType != null && !shown.ContainsKey(viewModelType))
                {
                    container.Add(viewModelType, viewType);
                    shown[viewModelType] = viewType;
                }
            }
        }

        protected override IMvxViewDispatcher CreateViewDispatcher()
        {
            var presenter = CreateViewPresenter();
            Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
            return new MvxViewDispatcher(new MvxAndroidMainThreadDispatcher(), presenter);
        }

        protected abstract IMvxAndroidViewPresenter CreateViewPresenter();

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

    internal static class MvxAndroidSetupSingleton
    {
        private static bool _initialized;

        /// <summary>
        /// Makes and initializes the app's setup (the one non-abstract MvxAndroidSetup type, looked for
        /// in the assembly of the activity asking first) unless that is done already.
        /// </summary>
        public static void EnsureInitialized(Activity activity)
        {
            if (_initialized)
            {
                return;
            }

            var setupType = new[] { activity.GetType().Assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies())
                                .SelectMany(SetupTypes)
                                .FirstOrDefault()
                            ?? throw new MvxException("No Setup class (derived from MvxAndroidSetup) was found");
            var setup = (MvxAndroidSetup)Activator.CreateInstance(setupType, activity.ApplicationContext);
            _initialized = true;
            setup.Initialize();
        }

        private static IEnumerable<Type> SetupTypes(Assembly assembly)
        {
            if (assembly.IsDynamic)
            {
                return Enumerable.Empty<Type>();
            }

            try
            {
                return assembly.GetTypes().Where(t => !t.IsAbstract && typeof(MvxAndroidSetup).IsAssignableFrom(t));
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null && !t.IsAbstract && typeof(MvxAndroidSetup).IsAssignableFrom(t));
            }
        }
    }
}
