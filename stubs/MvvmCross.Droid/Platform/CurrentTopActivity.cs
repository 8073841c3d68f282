// Stands in for MvvmCross.Platform.Droid.Platform.IMvxAndroidCurrentTopActivity and the activity
// lifetime monitor behind it: follows the application's activities through their lifecycle callbacks;
// the top activity is the one created, started or resumed last that is not destroyed.
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    public class MvxAndroidLifetimeMonitor : Java.Lang.Object, Application.IActivityLifecycleCallbacks, IMvxAndroidCurrentTopActivity
    {
        private readonly List<Activity> _activities = new List<Activity>();

        public Activity Activity { get; private set; }

        /// <summary>
        /// The activities created and not yet destroyed, oldest first.
        /// </summary>
        public IReadOnlyList<Activity> Activities => _activities;

        /// <summary>
        /// Raised once an activity's OnCreate has run (its content view is set).
        /// </summary>
        public event EventHandler<Activity> ActivityCreated;

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            _activities.Add(activity);
            Activity = activity;
            ActivityCreated?.Invoke(this, activity);
        }

        public void OnActivityStarted(Activity activity)
        {
            Activity = activity;
        }

        public void OnActivityResumed(Activity activity)
        {
            Activity = activity;
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
            _activities.Remove(activity);
            if (Activity == activity)
            {
                Activity = null;
            }
        }
    }
}
