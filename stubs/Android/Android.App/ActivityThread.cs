// Stands in for the system side of Android that starts and finishes activities: a task of activities
// whose lifecycles run on the main loop. The host starts the launcher activity and presses back and home here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Android.App
{
    /// <summary>
    /// Keeps a single task as a list, oldest first, and runs each start and finish on a later turn
    /// of the main looper. Unlike Android, saved state is always passed as null, and the only
    /// launch flags acted on are ClearTask with NewTask, ClearTop, SingleTop and NoHistory.
    /// </summary>
    public static class ActivityThread
    {
        static readonly List<Activity> task = new List<Activity>();
        static readonly List<Application.IActivityLifecycleCallbacks> callbacks = new List<Application.IActivityLifecycleCallbacks>();

        public static IReadOnlyList<Activity> Activities => task;
        public static Activity Top => task.LastOrDefault(a => !a.IsFinishing);
        public static readonly List<Dialog> Dialogs = new List<Dialog>();

        internal static void Register(Application.IActivityLifecycleCallbacks callback) => callbacks.Add(callback);

        // The task is in the background: its top activity stopped by the home key.
        public static bool InBackground => Top?.State == ActivityState.Stopped;

        // Starts an activity of the given type as the launcher does; a task in the background comes to the front.
        public static void Launch(Type activityType)
        {
            if (InBackground)
                Handler.Main.Post(() => Resume(Top, null));
            else
                Start(new Intent(Application.Context, activityType).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher), null, -1);
        }

        // The home key: the task goes to the background, its top activity paused and stopped.
        public static void PressHome()
        {
            if (Top != null)
                Stop(Top);
        }

        // The back key goes to the dialog on top, else to the top activity.
        public static void PressBack()
        {
            var dialog = Dialogs.LastOrDefault();
            if (dialog != null)
                dialog.OnBackPressed();
            else
                Top?.OnBackPressed();
        }

        internal static void Start(Intent intent, Activity caller, int requestCode)
        {
            if (intent.Component == null || !typeof(Activity).IsAssignableFrom(intent.Component))
            {
                // An intent that names no activity type is only logged, whereas Android would
                // resolve it to another app or throw ActivityNotFoundException.
                Log.Info("Intent", intent.ToString());
                return;
            }
            intent = new Intent(intent);
            Handler.Main.Post(() => Launch(intent, caller, requestCode));
        }

        static void Launch(Intent intent, Activity caller, int requestCode)
        {
            var top = Top;
            if ((intent.Flags & ActivityFlags.ClearTask) != 0 && (intent.Flags & ActivityFlags.NewTask) != 0)
            {
                foreach (var a in task.Where(a => !a.IsFinishing).ToList())
                    a.IsFinishing = true;
            }
            else if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                var existing = task.LastOrDefault(a => a.GetType() == intent.Component && !a.IsFinishing);
                if (existing != null)
                {
                    foreach (var a in task.Skip(task.IndexOf(existing) + 1).Where(a => !a.IsFinishing).ToList())
                        a.IsFinishing = true;
                    if ((intent.Flags & ActivityFlags.SingleTop) != 0)
                    {
                        if (top != existing)
                            Pause(top);
                        existing.Intent = intent;
                        existing.OnNewIntent(intent);
                        Resume(existing, top);
                        return;
                    }
                    existing.IsFinishing = true;
                }
            }
            else if ((intent.Flags & ActivityFlags.SingleTop) != 0 && top?.GetType() == intent.Component)
            {
                top.OnNewIntent(intent);
                return;
            }

            if (top != null)
            {
                Pause(top);
                if ((top.Intent?.Flags & ActivityFlags.NoHistory) != 0 || top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    top.IsFinishing = true;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            task.Add(activity);
            Move(activity, ActivityState.Created, a => a.OnCreate(null), (c, a) => c.OnActivityCreated(a, null));
            Move(activity, ActivityState.Started, a => a.OnStart(), (c, a) => c.OnActivityStarted(a));
            activity.OnPostCreate(null);
            Resume(activity, top);
        }

        static void Move(Activity activity, ActivityState state, Action<Activity> callback, Action<Application.IActivityLifecycleCallbacks, Activity> notify)
        {
            callback(activity);
            activity.State = state;
            activity.DispatchState(state);
            foreach (var c in callbacks.ToArray())
                notify(c, activity);
        }

        static void Pause(Activity activity)
        {
            if (activity.State == ActivityState.Resumed)
                Move(activity, ActivityState.Paused, a => a.OnPause(), (c, a) => c.OnActivityPaused(a));
        }

        static void Stop(Activity activity)
        {
            Pause(activity);
            if (activity.State == ActivityState.Paused || activity.State == ActivityState.Started)
                Move(activity, ActivityState.Stopped, a => a.OnStop(), (c, a) => c.OnActivityStopped(a));
        }

        // Resumes the activity now on top, then stops or destroys the ones under or finished.
        static void Resume(Activity activity, Activity previous)
        {
            if (activity.State == ActivityState.Stopped)
            {
                activity.OnRestart();
                Move(activity, ActivityState.Started, a => a.OnStart(), (c, a) => c.OnActivityStarted(a));
            }
            if (activity.State != ActivityState.Resumed)
            {
                Move(activity, ActivityState.Resumed, a => a.OnResume(), (c, a) => c.OnActivityResumed(a));
                activity.OnPostResume();
                activity.Window.Attach();
                if (activity.OptionsMenu == null)
                    activity.CreateOptionsMenu();
            }
            foreach (var a in task.ToList())
            {
                if (a.IsFinishing)
                    Destroy(a);
                else if (a != activity)
                    Stop(a);
            }
        }

        static void Destroy(Activity activity)
        {
            Stop(activity);
            Move(activity, ActivityState.Destroyed, a => a.OnDestroy(), (c, a) => c.OnActivityDestroyed(a));
            activity.Window.Detach();
            task.Remove(activity);
        }

        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
                return;
            activity.IsFinishing = true;
            Handler.Main.Post(() => Finished(activity));
        }

        internal static void FinishAffinity(Activity activity)
        {
            // Every activity up to and including this one is finished, whatever its affinity,
            // since the stub keeps no affinities.
            foreach (var a in task.Take(task.IndexOf(activity) + 1).ToList())
                a.IsFinishing = true;
            Handler.Main.Post(() => Finished(activity));
        }

        static void Finished(Activity activity)
        {
            if (!task.Contains(activity))
                return;
            Pause(activity);
            var next = Top;
            if (activity.RequestCode >= 0 && activity.Caller != null && !activity.Caller.IsFinishing)
                activity.Caller.OnActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (next != null)
                Resume(next, activity);
            else
                foreach (var a in task.Where(a => a.IsFinishing).ToList())
                    Destroy(a);
        }
    }
}
