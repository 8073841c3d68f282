using Android.OS;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Services
{
    public class SelfPermissionChecker
    {
        /// <summary>
        /// True below API 23, where permissions are granted at install, or when all are held.
        /// Otherwise the missing ones are requested when an activity is on top, and false returns at once. The answer arrives
        /// later under permissionType.
        /// </summary>
        public bool CheckAndRequestSelfPermission(List<string> permissions, int permissionType)
        {
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                var permisionsToRequest = new List<string>();
                var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                foreach (var permission in permissions)
                {
                    // With no top activity the application context is used for the check.
                    if (PermissionChecker.CheckSelfPermission(activity ?? Application.Context, permission) != (int) Permission.Granted)
                    {
                        permisionsToRequest.Add(permission);
                    }
                }
                if (permisionsToRequest.Any())
                {
                    activity?.RequestPermissions(permisionsToRequest.ToArray(), permissionType);
                    return false;
                }
            }
            return true;
        }
    }
}
