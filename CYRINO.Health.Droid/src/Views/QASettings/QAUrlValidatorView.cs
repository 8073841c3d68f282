/*
 * Displays the URL validator QA screen in the root content frame. The base class inflates
 * qaurlvalidator_fragment and binds it to QAUrlValidatorViewModel.
 */
using Android.OS;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.QASettings
{
    /// <summary>
    /// QA URL check screen; its behaviour lives in the bound view model.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
    Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]
    public class QAUrlValidatorView : BaseBackNavigationFragment<QAUrlValidatorViewModel>
    {
        /// <summary>
        /// This is the layout that the base OnCreateView inflates.
        /// </summary>
        protected override int FragmentLayoutId => Resource.Layout.qaurlvalidator_fragment;

        /// <summary>
        /// Returns the base-inflated view unchanged, so any wiring added here has to come after the
        /// base call.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
