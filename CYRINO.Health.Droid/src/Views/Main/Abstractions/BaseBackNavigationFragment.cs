/*
 * Base for fragments that show a back arrow instead of the navigation drawer. The drawer is
 * switched off when the fragment is attached, and the toolbar's home item is routed to the
 * activity's back handling.
 */
using Android.Views;

using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Main.Abstractions
{
    public abstract class BaseBackNavigationFragment<T> : BaseHealthFragment<T> where T : class, IBaseAlbevanViewModel
    {
        protected override void OnDrawerSet(INavigationActivity activity)
        {
            activity.SetDrawerEnabled(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Activity.OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
