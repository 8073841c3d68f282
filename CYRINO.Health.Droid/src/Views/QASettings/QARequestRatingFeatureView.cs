/*
 * QA screen for the app-rating request feature: it switches between the real and the mock rating
 * service and changes the mocked app build and minimum launch count. Bindings push the view
 * model's IsEnabled, MockAppVersion and MinLaunches into this fragment's properties. Their setters
 * register service singletons in Mvx or forward the values to the mock. The plus and minus buttons
 * change MockAppVersion on the view model, and that change reaches MockAppBuild through the
 * binding. Each step that needs the mock checks the resolved service's type, so it does nothing
 * while the real service is registered.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Services;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform;

namespace CYRINO.Health.Droid.Views.QASettings
{
    [MvxFragmentX(typeof(RootNavigationViewModel),
                  Resource.Id.content_layout,
                  true,
                  Resource.Animation.fragment_animation_fade_in,
                  Resource.Animation.fragment_animation_fade_out,
                  Resource.Animation.fragment_animation_fade_in,
                  Resource.Animation.fragment_animation_fade_out)]
    [Register("lt.app.health.droid.views.QARequestRatingFeatureView")]
    public class QARequestRatingFeatureView : BaseBackNavigationFragment<QARequestRatingFeatureViewModel>
    {
        #region Fields

        private bool _isMockEnabled;
        private int _mockAppBuild;
        private string _minLaunches;

        #endregion

        #region Servises

        /// <summary>
        /// Resolved again on each access, so it always returns whichever implementation
        /// IsMockEnabled registered most recently.
        /// </summary>
        private IAndroidRequestRatingService RatingService => Mvx.Resolve<IAndroidRequestRatingService>();

        #endregion

        #region Event Handlers

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            ButtonX resetRatingFeatureBtn = view.FindViewById<ButtonX>(Resource.Id.f_qa_request_rating_reset_feature_btn);
            ButtonX mockedPlusMinorVersionBtn = view.FindViewById<ButtonX>(Resource.Id.f_qa_request_rating_btn_plus_minor_version);
            ButtonX mockedMinusMinorVersionBtn = view.FindViewById<ButtonX>(Resource.Id.f_qa_request_rating_btn_minus_minor_version);

            resetRatingFeatureBtn.Click += BtnOnClick;
            mockedPlusMinorVersionBtn.Click += PlusOnClick;
            mockedMinusMinorVersionBtn.Click += MinusOnClick;

            return view;
        }

        private void MinusOnClick(object sender, System.EventArgs eventArgs)
        {
            // Nothing stops this from going below zero; pressing minus at 0 gives -1.
            ViewModel.MockAppVersion--;
        }

        private void PlusOnClick(object sender, System.EventArgs eventArgs)
        {
            // 0 is treated as "not set yet": the first press seeds the value from the real version
            // code, not 1. For example, with version code 57, presses give 57, then 58.
            ViewModel.MockAppVersion = ViewModel.MockAppVersion == 0 ? AndroidHelper.GetVersionCode() : ViewModel.MockAppVersion + 1;
        }

        private void BtnOnClick(object sender, System.EventArgs eventArgs)
        {
            // Reset only applies when the mock is registered. Otherwise the button does nothing.
            if (RatingService is RequestRatingServiceAndroidMock service)
            {
                service.Reset(ViewModel);
            }
        }

        #endregion

        /// <summary>
        /// All three bindings run from the view model into this fragment's properties, whose
        /// setters carry the side effects.
        /// </summary>
        protected override void OnBindViewModel(MvxFluentBindingDescriptionSet<BaseHealthFragment<QARequestRatingFeatureViewModel>, QARequestRatingFeatureViewModel> bindingSet)
        {
            bindingSet.Bind(this)
                        .For(x => x.IsMockEnabled)
                        .To(m => m.IsEnabled);

            bindingSet.Bind(this)
                        .For(x => x.MockAppBuild)
                        .To(m => m.MockAppVersion);

            bindingSet.Bind(this)
                        .For(x => x.MinLaunches)
                        .To(m => m.MinLaunches);
        }

        #region Properties

        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_qa_settings_request_rating_feature_layout;

        public bool IsMockEnabled
        {
            get => _isMockEnabled;
            set
            {
                _isMockEnabled = value;

                if (_isMockEnabled)
                {
                    // Registering the mock replaces the previous singleton. It is then reset at
                    // once so its stored build, mocked build and launch threshold start from known
                    // values.
                    Mvx.ConstructAndRegisterSingleton<IAndroidRequestRatingService, RequestRatingServiceAndroidMock>();

                    if (RatingService is RequestRatingServiceAndroidMock service)
                    {
                        service.Reset(ViewModel);
                    }
                }
                else
                {
                    // Turning the mock off registers a new real service instance, not the one in
                    // use before the mock was turned on.
                    Mvx.ConstructAndRegisterSingleton<IAndroidRequestRatingService, RequestRatingServiceAndroid>();
                }

                // The core IRequestRatingService is registered again through a factory that
                // resolves the Android interface, so core code gets the implementation chosen just
                // above.
                Mvx.RegisterSingleton<IRequestRatingService>(Mvx.Resolve<IAndroidRequestRatingService>);
            }
        }

        public int MockAppBuild
        {
            get => _mockAppBuild;
            set
            {
                _mockAppBuild = value;

                if (RatingService is RequestRatingServiceAndroidMock service)
                {
                    // Passing true shows the snackbar confirming that the last request date and
                    // launch count were cleared.
                    service.SetMockedCurrentAppBuild(_mockAppBuild, true);
                }
            }
        }

        public string MinLaunches
        {
            get => _minLaunches;
            set
            {
                _minLaunches = value;

                // Empty or null text, such as a cleared input field, is stored but not sent to the
                // service.
                if (string.IsNullOrEmpty(_minLaunches)) { return; }

                if (RatingService is RequestRatingServiceAndroidMock service)
                {
                    // int.Parse throws for text that is not a whole number; only non-empty values
                    // reach this call.
                    service.SetMinLaunches(int.Parse(_minLaunches), true);
                }
            }
        }

        #endregion
    }
}
