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
    2131034112, 2131034113, 2131034112, 2131034113, int.MinValue)]
    public class QAUrlValidatorView : BaseBackNavigationFragment<QAUrlValidatorViewModel>
    {
        /// <summary>
        /// Layout given as a raw resource id instead of a Resource.Layout constant.
        /// </summary>
        protected override int FragmentLayoutId => 2130968821;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            return view;
        }
    }
}
