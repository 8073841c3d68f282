/*
 * Profile screen fragment shown in the navigation frame of the root navigation view model. It
 * supplies its layout, options menu and scrolling list id to the back-navigation fragment base,
 * and handles the edit-profile menu item.
 */
using Android.OS;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using Android.Views;

namespace CYRINO.Health.Droid.Views.Profile
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.navigation_frame)]
    [Android.Runtime.Register("lt.app.health.droid.views.profile.ProfileView")]
    public class ProfileView : BaseBackNavigationFragment<ProfileViewModel>
    {
        protected override int FragmentLayoutId
        {
            get { return Resource.Layout.main_profile; }
        }

        protected override int? MenuId
        {
            get { return Resource.Menu.main_profile; }
        }

        protected override int? ScrollingViewGroupId
        {
            get { return Resource.Id.rcvList; }
        }        

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_edit_profile)
            {
                // The command runs only when it can execute, but the item is reported as handled
                // either way, so the base class never sees it.
                var cmd = ViewModel.OpenAccountPageCommand;
                if(cmd.CanExecute(null))
                    cmd.Execute(null);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
