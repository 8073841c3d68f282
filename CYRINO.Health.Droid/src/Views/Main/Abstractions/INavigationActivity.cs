/*
 * Describes an MvvmCross view that is also a data consumer and hosts navigation. It exposes a
 * drawer layout with its action-bar toggle, a bottom navigation bar, and a method to turn the
 * drawer on or off.
 */
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Droid.CustomUI.Controls.BottomBar;
using CYRINO.Health.Droid.Infrastructure.Helpers.BottomBarHelper;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace CYRINO.Health.Droid.Views.Main.Abstractions
{
    public interface INavigationActivity : MvvmCross.Core.Views.IMvxView, MvvmCross.Platform.Core.IMvxDataConsumer
    {
        DrawerLayout Drawer { get; }

        MvxActionBarDrawerToggle DrawerToggle { get; }

        BottomNavigationViewX BottomBar { get; }
        
        void SetDrawerEnabled(bool isEnabled);
    }
}
