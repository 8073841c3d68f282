// Stands in for MvvmCross.Core.ViewModels.IMvxApplication, MvxApplication and the navigation-service
// app start: the app object the setup creates; it registers the IMvxAppStart that the platform starts.
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxApplication
    {
        /// <summary>
        /// Called by the setup right after the app is created.
        /// </summary>
        void Initialize();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterAppStart(IMvxAppStart appStart)
        {
            Mvx.RegisterSingleton(appStart);
        }

        protected void RegisterNavigationServiceAppStart<TViewModel>()
            where TViewModel : IMvxViewModel
        {
            RegisterAppStart(new MvxNavigationServiceAppStart<TViewModel>());
        }
    }

    /// <summary>
    /// Navigates to TViewModel through the navigation service.
    /// </summary>
    public class MvxNavigationServiceAppStart<TViewModel> : IMvxAppStart
        where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
        {
            Mvx.Resolve<IMvxNavigationService>().Navigate<TViewModel>();
        }
    }
}
