/*
 * Finds the fragment currently shown in an activity's container, and casts fragments to the
 * MvvmCross fragment view interface.
 */
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;

namespace CYRINO.Health.Droid.Infrastructure.Extensions
{
    public static class ActivityExt
    {
        public static Fragment GetCurrentTopFragment(this MvxAppCompatActivity activity, int containerId = int.MinValue)
        {
            if (activity == null)
                return null;

            // int.MinValue marks "no container given" and falls back to mainContent.
            var container = containerId == int.MinValue ? Resource.Id.mainContent : containerId;
            return activity.SupportFragmentManager.FindFragmentById(container);
        }

        public static IMvxFragmentView ToMvxFragment(this Fragment fragment)
        {
            // Null when the fragment is not an IMvxFragmentView.
            return fragment as IMvxFragmentView;
        }
    }
}
