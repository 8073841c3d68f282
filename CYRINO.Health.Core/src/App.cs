/*
 * MvvmCross application whose Register overloads pass app-start setup to the framework: either
 * navigation-service start at view model T, or a supplied IMvxAppStart instance.
 */
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core
{
    public class App : MvxApplication
    {
        public App()
        {
        }

        public App(string versionName)
            : this()
        {
        }

        public void Register<T>()
          where T : IMvxViewModel => RegisterNavigationServiceAppStart<T>();

        public void Register(IMvxAppStart appStart) => RegisterAppStart(appStart);
    }
}
