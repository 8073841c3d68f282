// Stands in for Android.Support.V7.App.ActionBarDrawerToggle: listens to its drawer; the up button opens
// and closes the drawer while the indicator is on. Nothing is drawn.
using System;
using Android.App;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;

namespace Android.Support.V7.App
{
    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        readonly DrawerLayout drawerLayout;

        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            this.drawerLayout = drawerLayout;
        }
        protected ActionBarDrawerToggle(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool DrawerIndicatorEnabled { get; set; } = true;

        public void SyncState() { }
        public void OnConfigurationChanged(Configuration newConfig) { }

        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item == null || item.ItemId != Android.Resource.Id.Home || !DrawerIndicatorEnabled)
                return false;
            // The lock mode is not checked here, whereas ActionBarDrawerToggle in the support
            // library leaves a locked drawer as it is.
            if (drawerLayout.IsDrawerOpen((int)GravityFlags.Start))
                drawerLayout.CloseDrawer((int)GravityFlags.Start);
            else
                drawerLayout.OpenDrawer((int)GravityFlags.Start);
            return true;
        }

        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerClosed(View drawerView) { }
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
    }
}
