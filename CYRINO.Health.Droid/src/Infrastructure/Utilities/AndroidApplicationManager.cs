/*
 * Implements IApplicationManager on Android. It checks whether a package has a launcher activity
 * and, if so, starts it with a memberId extra. Otherwise it opens the package's store page, first
 * through a market: URI and then through the Play Store web address if nothing handles that.
 * Launches and store page openings are tracked with Analytics. A failure while opening an app is
 * tracked and shown as a toast through the injected IToastHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Mobile.Util;
using Application = Android.App.Application;

namespace CYRINO.Health.Droid.Infrastructure.Utilities
{
    public class AndroidApplicationManager : IApplicationManager
    {
        private readonly IToastHelper _toastHelper;

        public AndroidApplicationManager(IToastHelper toastHelper)
        {
            _toastHelper = toastHelper;
        }

        public bool CheckIfApplicationExist(string packageName)
        {
            // A null or empty name returns false without querying the package manager.
            if (string.IsNullOrEmpty(packageName))
            {
                return false;
            }

            // Only packages with a MAIN/LAUNCHER activity count, so an installed package without
            // one reports false.
            var launcherIntent = new Intent(Intent.ActionMain, null).AddCategory(Intent.CategoryLauncher);

            var queryResolveInfo = Application.Context.PackageManager.QueryIntentActivities(launcherIntent, 0);
            var packages = queryResolveInfo.Select(x => x.ActivityInfo.PackageName).ToList();

            return packages.Contains(packageName);
        }

        public void OpenApplication(string packageName, string appID = null)
        {
            try
            {
                if (CheckIfApplicationExist(packageName))
                {
                    var intent = Application.Context.PackageManager.GetLaunchIntentForPackage(packageName);
                    var extras = new Bundle();
                    // appID goes under the memberId key; when appID is null, a null string is
                    // stored.
                    extras.PutString("memberId", appID);
                    intent.PutExtras(extras);

                    Application.Context.StartActivity(intent);
                    const string key = "Open external application";
                    Analytics.TrackEvent(key, new Dictionary<string, string> {{"Package", packageName}});
                }
                else
                {
                    // OpenPlayMarket runs inside this try, so any failure it does not handle
                    // itself also ends in the toast.
                    OpenPlayMarket(packageName);
                }
            }
            catch (Exception ex)
            {
                ex.TrackException();
                _toastHelper.ShowMessage("Error occured during attempt opening external application. Try another time.");
            }
        }

        public void OpenHealthAppOnStore()
        {
            var packageName = "com.syrevia.interests.cybetix";
            OpenPlayMarket(packageName);
        }

        public void OpenFitnessAppOnStore()
        {
            var packageName = "com.syrevia.interests.fitness";
            OpenPlayMarket(packageName);
        }

        private void OpenPlayMarket(string packageName)
        {
            const string key = "Open on GooglePlay";
            Analytics.TrackEvent(key, new Dictionary<string, string> {{"Package", packageName}});
            try
            {
                var intent = new Intent(Intent.ActionView,
                    Android.Net.Uri.Parse($"market://details?id={packageName}"));
                // NewTask is needed because the application context, not an activity, starts the
                // intent.
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                var intent = new Intent(Intent.ActionView,
                    Android.Net.Uri.Parse($"http://play.google.com/store/apps/details?id={packageName}"));
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
        }
              
        /// <summary>
        /// Uses the same market-then-web fallback as OpenPlayMarket, but for a store search on
        /// filter; it records no analytics event.
        /// </summary>
        public void OpenMarketWithFilter(string filter)
        {
            try
            {
                var intent = new Intent(Intent.ActionView,
                    Android.Net.Uri.Parse($"market://search?q={filter}"));
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                var intent = new Intent(Intent.ActionView,
                    Android.Net.Uri.Parse($"http://play.google.com/store/search?q={filter}"));
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
        }
    }
}
