/*
 * Decides when to show the in-app rating screen and keeps the outcome across launches in the
 * default shared preferences. TryShowRequestReview shows AppRatingThumbsView when a stored
 * follow-up date has passed, or when enough launches of the current build have been counted and
 * the minimum gap since the last prompt has gone by. SetRequestResult sets that follow-up date
 * from the user's answer. Each stored value is cached in a field and written through its property
 * setter under one static lock that all instances share.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Preferences;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.RatingFeature;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Newtonsoft.Json;

namespace CYRINO.Health.Droid.Services
{
    public class RequestRatingServiceAndroid : IAndroidRequestRatingService
    {
        private static readonly object LockObject = new object();

        public enum RatingFeatureResult
        {
            None,
            Reject,
            SuccessRate,
            Postpone,
        }

        private ISharedPreferences _preferences;
        private int _appStoredVersion;
        private int _appVersion;
        /// <summary>
        /// MaxValue and MinValue mean "not loaded yet"; the date getters read preferences again
        /// while a field still holds its marker.
        /// </summary>
        private DateTimeOffset _featureRequestDate = DateTimeOffset.MaxValue;
        private DateTimeOffset _lastRequestDate = DateTimeOffset.MinValue;

        protected ISharedPreferences Preferences =>
            _preferences ?? (_preferences = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context));

        /// <summary>
        /// Both thresholds have protected setters, so subclasses can change the two-month gap and
        /// the nine-launch minimum.
        /// </summary>
        protected int MinTimePeriodToRequestRatingInMonths { get; set; } = 2;

        protected int MinLaunchesInNewBuild { get; set; } = 9;

        public const int DefaultMinLaunchesInNewBuild = 9;

        public async void TryShowRequestReview()
        {
            if (IsNeedToShowRequestRatingFeature() && Mvx.TryResolve(out IMvxAndroidCurrentTopActivity topActivityProvider))
            {
                // Waits half a second, then reads the top activity, which may be null, in which
                // case nothing starts.
                await Task.Delay(500);
                var currentActivity = topActivityProvider.Activity;
                currentActivity?.StartActivity(typeof(AppRatingThumbsView));
                // Recorded even when nothing was started, which restarts the gap before the next
                // build-based prompt.
                LastRequestDate = DateTimeOffset.UtcNow;
            }
        }

        private bool IsNeedToShowRequestRatingFeature()
        {
            var needToShowByDate = DateTimeOffset.UtcNow >= FeatureRequestDate;
            // Computed before the OR, so the launch counter goes up on every call, even when the
            // date alone already decides.
            var needToShowByBuild = IsNeedToShowRequestAfterNewBuild();
            return needToShowByDate || needToShowByBuild;
        }

        private bool IsNeedToShowRequestAfterNewBuild()
        {
            var currentDate = DateTimeOffset.UtcNow;
            // MinValue means no prompt was ever recorded, so the gap counts as met. Otherwise,
            // with the default of 2, a prompt on the 10th of one month allows the next from the
            // 10th two months later.
            var needToShowByTimePeriod = LastRequestDate == DateTimeOffset.MinValue ||
                                         currentDate >= LastRequestDate.AddMonths(MinTimePeriodToRequestRatingInMonths);
            var showedByBuild = IsMinLaunchesCountReachedSinceLastRelease();
            return needToShowByTimePeriod && showedByBuild;
        }

        private bool IsMinLaunchesCountReachedSinceLastRelease()
        {
            lock (LockObject)
            {
                // On the same build, one more launch is counted. On a newer build, the count
                // restarts at one and the new build is stored. A stored build higher than the
                // current one leaves the count as it is.
                if (AppStoredBuild == AppCurrentBuild)
                {
                    LaunchesSinceNewRelease++;
                }
                else if (AppStoredBuild < AppCurrentBuild)
                {
                    LaunchesSinceNewRelease = 0;
                    LaunchesSinceNewRelease++;
                    AppStoredBuild = AppCurrentBuild;
                }

                // The comparison is strictly greater, so with the default of 9 the tenth counted
                // launch of a build is the first to pass. After an update the count goes 1, 2, and
                // so on, and passes at 10.
                return LaunchesSinceNewRelease > MinLaunchesInNewBuild;
            }
        }

        public int LaunchesSinceNewRelease
        {
            get
            {
                lock (LockObject)
                {
                    return Preferences.GetInt(nameof(LaunchesSinceNewRelease), 0);
                }
            }
            protected set
            {
                // Monitor locks are re-entrant, so taking this lock again inside the launch-count
                // method does not block the same thread.
                lock (LockObject)
                {
                    var editor = Preferences.Edit();
                    editor.PutInt(nameof(LaunchesSinceNewRelease), value);
                    editor.Apply();
                }
            }
        }

        public virtual int AppCurrentBuild
        {
            get
            {
                // Zero means not read yet, so the version code is fetched once and then cached.
                if (_appVersion == 0)
                {
                    _appVersion = AndroidHelper.GetVersionCode();
                }
                return _appVersion;
            }
        }

        public void SetRequestResult(RatingFeatureResult ratingFeatureResult)
        {
            // Each answer sets the next date-based prompt: no answer turns it off, a rejection
            // waits three months, a successful rating six months and a postponement seven days.
            switch (ratingFeatureResult)
            {
                case RatingFeatureResult.None:
                    FeatureRequestDate = DateTimeOffset.MaxValue;
                    break;
                case RatingFeatureResult.Reject:
                    FeatureRequestDate = DateTimeOffset.UtcNow.AddMonths(3);
                    break;
                case RatingFeatureResult.SuccessRate:
                    FeatureRequestDate = DateTimeOffset.UtcNow.AddMonths(6);
                    break;
                case RatingFeatureResult.Postpone:
                    FeatureRequestDate = DateTimeOffset.UtcNow.AddDays(7);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ratingFeatureResult), ratingFeatureResult, null);
            }
        }

        protected DateTimeOffset FeatureRequestDate
        {
            get
            {
                // After None stores MaxValue, every read goes back to preferences, because the
                // field stays at the marker.
                if (_featureRequestDate == DateTimeOffset.MaxValue)
                {
                    var strDate = Preferences.GetString(nameof(FeatureRequestDate), string.Empty);
                    if (!strDate.IsEmpty())
                    {
                        _featureRequestDate = JsonConvert.DeserializeObject<DateTimeOffset>(strDate);
                    }
                }

                return _featureRequestDate;
            }
            set
            {
                lock (LockObject)
                {
                    // Stored as a JSON string because shared preferences have no date type.
                    var strDate = JsonConvert.SerializeObject(value);
                    var editor = Preferences.Edit();
                    editor.PutString(nameof(FeatureRequestDate), strDate);
                    editor.Apply();
                    _featureRequestDate = value;
                }
            }
        }

        protected DateTimeOffset LastRequestDate
        {
            get
            {
                if (_lastRequestDate == DateTimeOffset.MinValue)
                {
                    var strDate = Preferences.GetString(nameof(LastRequestDate), string.Empty);
                    if (!strDate.IsEmpty())
                    {
                        _lastRequestDate = JsonConvert.DeserializeObject<DateTimeOffset>(strDate);
                    }
                }

                return _lastRequestDate;
            }
            set
            {
                lock (LockObject)
                {
                    var strDate = JsonConvert.SerializeObject(value);
                    var editor = Preferences.Edit();
                    editor.PutString(nameof(LastRequestDate), strDate);
                    editor.Apply();
                    _lastRequestDate = value;
                }
            }
        }

        public int AppStoredBuild
        {
            get
            {
                // A stored build of zero also counts as unread, so preferences are read again
                // until a build has been stored.
                if (_appStoredVersion == 0)
                {
                    var appStoredVersion = Preferences.GetInt(nameof(AppStoredBuild), 0);
                    _appStoredVersion = appStoredVersion;
                }
                return _appStoredVersion;
            }
            protected set
            {
                lock (LockObject)
                {
                    var editor = Preferences.Edit();
                    editor.PutInt(nameof(AppStoredBuild), value);
                    editor.Apply();
                    _appStoredVersion = value;
                }
            }
        }
    }
}
