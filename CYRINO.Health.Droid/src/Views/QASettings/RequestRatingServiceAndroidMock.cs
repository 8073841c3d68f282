/*
 * Lets QA testers control the rating-request logic of RequestRatingServiceAndroid. The current
 * build is read from Core QASettings.MockAppCurrentBuild instead of the real one, and methods here
 * reset the stored build, dates, launch counter and launch threshold. Each public method can show
 * a white-text snackbar on the current activity's root view. Reset calls the other two setters
 * with their snackbars turned off, so only one message appears.
 */
using System;
using Android.Support.Design.Widget;
using Android.Text;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Services;

namespace CYRINO.Health.Droid.Views.QASettings
{
    public class RequestRatingServiceAndroidMock : RequestRatingServiceAndroid
    {
        #region Methods

        public void Reset(QARequestRatingFeatureViewModel viewModel)
        {
            // Reset brings the mocked build into line with the installed version code, so the base
            // logic sees no new release.
            int currentAppVersion = AndroidHelper.GetVersionCode();

            AppStoredBuild = currentAppVersion;
            FeatureRequestDate = DateTimeOffset.MaxValue;
            // showToast is false here and below so Reset shows only its own summary snackbar.
            SetMockedCurrentAppBuild(currentAppVersion, false);
            // Reset restores the minimum launch count to 9, and this call also sets
            // LaunchesSinceNewRelease back to 0.
            SetMinLaunches(9, false);

            // The new values are written back into the view model so the QA screen shows them.
            viewModel.StoredAppVersion = AppStoredBuild;
            viewModel.MockAppVersion = currentAppVersion;

            // The snackbar is anchored to the current activity's window decor view, which does not
            // depend on focus.
            Snackbar.Make(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Window.DecorView.RootView,
                          Html.FromHtml("<font color=\"#ffffff\">Request Rating was reset to initial params.</font>", FromHtmlOptions.ModeCompact),
                          Snackbar.LengthLong)
                    .Show();
        }

        /// <summary>
        /// Saves the mocked build in shared QASettings, where AppCurrentBuild reads it. It also
        /// resets the last request date to MinValue and the launch counter to 0.
        /// </summary>
        public void SetMockedCurrentAppBuild(int version, bool showToast = true)
        {
            CYRINO.Health.Core.QASettings.MockAppCurrentBuild = version;
            LastRequestDate = DateTimeOffset.MinValue;
            LaunchesSinceNewRelease = 0;

            if (showToast)
            {
                Snackbar.Make(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Window.DecorView.RootView,
                              Html.FromHtml("<font color=\"#ffffff\">'Last Request Date and' and 'Launches since new release' was reset.</font>", FromHtmlOptions.ModeCompact),
                              Snackbar.LengthLong)
                        .Show();
            }
        }

        /// <summary>
        /// Stores the threshold in both QASettings and the base service's MinLaunchesInNewBuild and
        /// restarts the launch count. For example, SetMinLaunches(3) leaves 3 launches still to go.
        /// </summary>
        public void SetMinLaunches(int launches, bool showToast = true)
        {
            CYRINO.Health.Core.QASettings.MinLaunches = launches;
            MinLaunchesInNewBuild = launches;
            LaunchesSinceNewRelease = 0;

            if (showToast)
            {
                Snackbar.Make(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Window.DecorView.RootView,
                              Html.FromHtml("<font color=\"#ffffff\">'Launches since new release' was reset.</font>", FromHtmlOptions.ModeCompact),
                              Snackbar.LengthLong)
                        .Show();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Overriding the current build makes every base-class check use the QA value, for example
        /// MockAppCurrentBuild 58 against AppStoredBuild 57.
        /// </summary>
        public override int AppCurrentBuild => CYRINO.Health.Core.QASettings.MockAppCurrentBuild;

        #endregion
    }
}
