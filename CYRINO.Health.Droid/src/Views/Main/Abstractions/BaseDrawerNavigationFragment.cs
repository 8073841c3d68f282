/*
 * Adds drawer behaviour to fragments whose host activity is a navigation activity with a drawer.
 * On each resume it sets the toolbar badge from the root navigation view model's message count and
 * has that view model reload the profile photo from disk. The view model's ShowBlockingLoader is
 * bound to the drawer lock, so the drawer is locked closed while the loader shows. Taps on the
 * drawer toggle count as handled only while the drawer is unlocked.
 */
using System;
using System.Linq.Expressions;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.Views;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;


namespace CYRINO.Health.Droid.Views.Main.Abstractions
{
    public abstract class BaseDrawerNavigationFragment<T> : BaseHealthFragment<T>, IDrawerNavigationFragment where T : class, IBaseViewModel
    {
        public override void OnResume()
        {
            base.OnResume();

            TryUpdateMessageCount();
            UpdateProfileImage();
        }

        public void TryUpdateMessageCount()
        {
            try
            {
                // Any failure here, including a host view model that does not implement
                // IRootNavigationViewModel, is logged instead of thrown.
                var vm = ((IRootNavigationViewModel) NavigationActivity.ViewModel);
                SetMenuIconWithBadge(vm.MessageCount);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage());
            }
        }

        private void UpdateProfileImage()
        {
            ((IRootNavigationViewModel)NavigationActivity.ViewModel).UpdateProfilePhotoFromDisk();
       }

        protected override void OnDrawerSet(INavigationActivity activity)
        {
            activity.SetDrawerEnabled(true);
        }

        protected override void OnBindViewModel(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BaseHealthFragment<T>, T> bindingSet)
        {
            bindingSet.Bind(this).For(v => v.IsDrawerEnabled).To(vm => vm.ShowBlockingLoader);
        }


        public bool IsDrawerEnabled
        {
            get { return false; }
            // The getter always returns false, so only the setter matters: true locks the drawer
            // closed, false unlocks it, and the options menu is rebuilt afterwards.
            set
            {
                NavigationActivity.Drawer.SetDrawerLockMode(value
                    ? Android.Support.V4.Widget.DrawerLayout.LockModeLockedClosed
                    : Android.Support.V4.Widget.DrawerLayout.LockModeUnlocked);

                Activity.InvalidateOptionsMenu();
            }
        }

        protected void SetMenuIconWithBadge(int count)
        {
            // A badge is set only when the toolbar is a ToolbarX; a count of 3, for example,
            // becomes the badge text "3".
            if (Toolbar is ToolbarX toolBarX)
            {
                toolBarX.SetBadge(count.ToString());
                Activity.InvalidateOptionsMenu();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // When the drawer toggle consumed the tap, it is reported as handled only if the left
            // drawer is unlocked.
            if (DrawerToggle.OnOptionsItemSelected(item))
            {
                var drawerMode = NavigationActivity.Drawer.GetDrawerLockMode((int) GravityFlags.Left);
                if (drawerMode == Android.Support.V4.Widget.DrawerLayout.LockModeUnlocked)
                    return true;

                return false;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
