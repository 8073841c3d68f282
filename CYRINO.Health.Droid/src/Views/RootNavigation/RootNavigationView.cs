/*
 * Main Android activity that hosts the app's fragments, with a navigation drawer and a bottom bar.
 * OnCreate sets the layout and then wires the drawer, whose item taps close it and run
 * DrawerNavigateCommand, and the bottom bar, whose taps run BottomNavigateCommand unless the
 * tapped tab is already showing. It also binds MessageCount and forwards each change to the top
 * fragment. Back presses go in turn to the drawer, the top fragment and, on the home screen, a
 * double-tap exit rule. NavigationDrawerItemTemplateSelector picks a drawer row layout for each
 * item's view model type.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Main.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Main.ViewModels.SlideMenu;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.BottomBar;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Droid.Views;
using MvvmCross.Platform.WeakSubscription;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Views.RootNavigation
{
    [Activity(
        Theme = "@style/Theme.CybeTix.Transparent.DisablePreview",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RootNavigationView : BaseAlbevanActivity<RootNavigationViewModel>, INavigationActivity, BottomNavigationView.IOnNavigationItemSelectedListener
    {
        /// <summary>
        /// Static, so the exit window is shared by every instance of the activity. It holds the
        /// two-second delay started by the first back press on the home screen.
        /// </summary>
        protected static Task BackTapDelayTask;

        private int _messageCount;

        public DrawerLayout Drawer { get; private set; }

        public MvxActionBarDrawerToggle DrawerToggle { get; private set; }

        public BottomNavigationViewX BottomBar { get; private set; }


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Must run before InitDrawer and InitBottomBar, which look up views in this layout.
            SetContentView(Resource.Layout.root_navigation_view);

            InitDrawer();
            InitBottomBar();
            Bind();
        }

        private void InitDrawer()
        {
            Drawer = FindViewById<DrawerLayout>(Resource.Id.root_drawer_view);

            DrawerToggle = new MvxActionBarDrawerToggle(
                this,
                Drawer,
                Resource.String.open_drawer,
                Resource.String.close_drawer);

            // Each open or close rebuilds the options menu for the new drawer state, and SyncState
            // updates the toggle indicator.
            DrawerToggle.DrawerOpened += (sender, args) =>
            {
                InvalidateOptionsMenu();
                DrawerToggle.SyncState();
            };
            DrawerToggle.DrawerClosed += (sender, args) =>
            {
                InvalidateOptionsMenu();
                DrawerToggle.SyncState();
            };

            Drawer.AddDrawerListener(DrawerToggle);

            var drawerRecyclerView = FindViewById<MvxRecyclerViewX>(Resource.Id.root_menu_list);
            drawerRecyclerView.HasFixedSize = true;
            drawerRecyclerView.ItemTemplateSelector = new NavigationDrawerItemTemplateSelector();
            // The drawer is closed before the command runs.
            drawerRecyclerView.ItemClick = new AlbevanCommand<BaseNavigationItemViewModel>(item =>
            {
                Drawer.CloseDrawers();
                ViewModel.DrawerNavigateCommand.Execute(item);
            });
        }

        private void InitBottomBar()
        {
            BottomBar = FindViewById<BottomNavigationViewX>(Resource.Id.rootnavigation_bottom_navigation);
            BottomBar.SetShiftMode(false, false);
            BottomBar.SetOnNavigationItemSelectedListener(this);
            // ButtonsInfo maps menu item ids to screen types and exposes the selected item id and
            // view model type, which OnNavigationItemSelected and IsNavigationPrevented read.
            BottomBar.ButtonsInfo = new HealthButtonsInfo();
        }

        private void Bind()
        {
            var set = this.CreateBindingSet<RootNavigationView, RootNavigationViewModel>();
            // Each MessageCount change in the view model reaches the MessageCount setter below.
            set.Bind(this).For(x => x.MessageCount).To(vm => vm.MessageCount);
            set.Apply();
        }

        public int MessageCount
        {
            get => _messageCount;
            set
            {
                // Stores the count, then asks the top fragment to refresh its count if it
                // implements IDrawerNavigationFragment; other fragments are skipped.
                _messageCount = value;

                (this.GetCurrentTopFragment() as IDrawerNavigationFragment)?.TryUpdateMessageCount();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            ViewModel.Unsubscribe();
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            // Syncs the toggle indicator with the drawer state after the activity's state has been
            // restored.
            DrawerToggle?.SyncState();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // The activity declares that it handles screen size and orientation changes itself, so
            // it is not recreated and must pass those changes to the toggle.
            DrawerToggle?.OnConfigurationChanged(newConfig);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returning false leaves the item unhandled, so Android passes it on to the fragments,
            // such as NotificationCenterView.
            return false;
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            try
            {
                // Tapping the tab of the screen already shown returns true and skips navigation.
                if (IsNavigationPrevented(item.ItemId))
                {
                    return true;
                }

                // Any exception from this lookup or from the command is logged in the catch, and
                // the tap returns false.
                var currentScreenType = BottomBar.ButtonsInfo[item.ItemId];
                ViewModel.BottomNavigateCommand.Execute(currentScreenType);

                // Returning false tells BottomNavigationView not to mark the item as selected
                // itself.
                return false;
            }
            catch(Exception ex)
            {
                Logger.Debug(ex.TraceMessage());
                return false;
            }
        }

        private bool IsNavigationPrevented(int itemId)
        {
            var topFragment = this.GetCurrentTopFragment()?.ToMvxFragment();
            if (topFragment == null)
            {
                // With no top MvxFragment, navigation is never prevented.
                return false;
            }

            var isSamePosition = topFragment.ViewModel.GetType() == BottomBar.ButtonsInfo.SelectedViewModelType;

            // Both must match. If the top fragment's view model type differs from the type
            // recorded for the selection, a tap on the selected item still navigates.
            return itemId == BottomBar.ButtonsInfo.SelectedItemId && isSamePosition;
        }

        public void SetDrawerEnabled(bool enabled)
        {
            // LockModeLockedClosed keeps the drawer closed and stops swipes from opening it.
            var lockMode = enabled ? DrawerLayout.LockModeUnlocked : DrawerLayout.LockModeLockedClosed;
            Drawer.SetDrawerLockMode(lockMode);

            DrawerToggle.DrawerIndicatorEnabled = enabled;

            if (SupportActionBar != null)
            {
                // Runs whether the drawer is enabled or disabled, whenever an action bar exists,
                // and puts the drawer icon tinted white in the home position.
                var drawerArrow = Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable(Resources, Resource.Drawable.ic_drawer_menu, Theme);
                drawerArrow.SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcAtop);
                SupportActionBar.SetHomeAsUpIndicator(drawerArrow);
            }
        }

        /// <summary>
        /// Nothing awaits this async void method, so exceptions, including those from awaited
        /// fragment handlers, are caught and logged here.
        /// </summary>
        public override async void OnBackPressed()
        {
            try
            {
                UIHelper.HideKeyboard(CurrentFocus);

                // Order matters: the keyboard is hidden first, and an open drawer takes the press
                // before any fragment sees it.
                if (Drawer.IsDrawerOpen(GravityCompat.Start))
                {
                    Drawer.CloseDrawers();
                    return;
                }
                var topFragment = this.GetCurrentTopFragment()?.ToMvxFragment();

                // A fragment implementing IBaseHealthFragment can consume the press by returning
                // true.
                if (await IsBackPerformedFromFragment(topFragment))
                {
                    return;
                }

                // On the home screen, back never pops the screen and goes through the double-tap
                // exit rule instead.
                if (topFragment?.ViewModel is HomeViewModel viewModel)
                {
                    FinishAppIfConfirmed(viewModel.NavigationService);
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage());
            }
        }

        private static async Task<bool> IsBackPerformedFromFragment(IMvxFragmentView mvxFragment)
        {
            // Short-circuits: a fragment that is not an IBaseHealthFragment is never asked and
            // gives false.
            return mvxFragment is IBaseHealthFragment healthFragment && 
                   await healthFragment.OnBackPressed();
        }

        private async void FinishAppIfConfirmed(IAlbevanNavigationService navService)
        {
            // A second press inside the window resets the navigation stack, and FinishAffinity
            // closes this activity and those below it in the same task.
            if (IsExitConfirmed)
            {
                navService.ResetStack(null);
                FinishAffinity();
            }
            else
            {
                Toast.MakeText(this, "Press 'Back' again to exit", ToastLength.Short).Show();
                // Presses at 0 s and 1.5 s exit. Presses at 0 s and 3 s show the toast again and
                // start a new window.
                BackTapDelayTask = Task.Delay(TimeSpan.FromSeconds(2));
                await BackTapDelayTask;
            }
        }

        /// <summary>
        /// True only while a delay exists and has not yet completed.
        /// </summary>
        private static bool IsExitConfirmed => BackTapDelayTask != null && !BackTapDelayTask.IsCompleted;
    }

    /// <summary>
    /// Picks drawer row layouts by view model type, numbered 0 to 3.
    /// </summary>
    public class NavigationDrawerItemTemplateSelector : MvxTemplateSelector<MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged>
    {
        private const int MessageItem = 0;
        private const int ProfileItem = 1;
        private const int NavigationItem = 2;
        private const int MemberItem = 3;

        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case MessageItem:
                    return Resource.Layout.drawer_item_message;
                case ProfileItem:
                    return Resource.Layout.drawer_item_profile_link;
                case NavigationItem:
                    return Resource.Layout.drawer_item_default;
                case MemberItem:
                    return Resource.Layout.drawer_item_member;
            }

            throw new ArgumentOutOfRangeException();
        }

        protected override int SelectItemViewType(MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged forItemObject)
        {
            // Cases are tested in order, and the first match wins.
            switch (forItemObject)
            {
                case NavigationItemMessageViewModel _:
                    return MessageItem;
                case NaviagationItemProfileLinkViewModel _:
                    return ProfileItem;
                case NavigationItemViewModel _:
                    return NavigationItem;
                case NavigationMemberViewModel _:
                    return MemberItem;
                default:
                    // -1 has no layout, and GetItemLayoutId throws ArgumentOutOfRangeException for
                    // it, so any other item type in the drawer list fails when its layout is
                    // requested.
                    return -1;
            }
        }
    }
}
