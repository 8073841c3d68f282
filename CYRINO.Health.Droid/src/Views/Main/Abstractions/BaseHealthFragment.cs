/*
 * Base class for the app's MvvmCross fragments: it ties each fragment to its host activity's
 * drawer, toolbar and bottom bar, binds the action bar title and forwards lifecycle events to the
 * view model. OnAttach captures the host, OnCreateView inflates the layout and runs drawer,
 * toolbar and bottom bar setup in that order, and OnViewCreated applies the bindings once the view
 * exists. Start, resume, pause, stop and destroy map onto the view model's ScreenAppearing,
 * ScreenAppeared, ScreenDisappearing, ScreenDisappeared and OnFinished. A location permission
 * helper checks, explains and requests runtime permissions on API 23 and later.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V4;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Net;
using Android.Views;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls.BottomBar;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers.BottomBarHelper;
using BottomBarHelper = CYRINO.Health.Droid.Infrastructure.Helpers.BottomBarHelper;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views.Attributes;
using Plugin.Permissions;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Main.Abstractions
{
    public abstract class BaseHealthFragment<TViewModel> : MvxFragment<TViewModel>, IBaseHealthFragment 
        where TViewModel : class, IBaseAlbevanViewModel
    {
        protected BaseHealthFragment()
        {
            // RetainInstance keeps this fragment object across configuration changes, and
            // HasOptionsMenu makes Android call OnCreateOptionsMenu for it.
            RetainInstance = true;
            HasOptionsMenu = true;
        }

        /// <summary>
        /// Resource id of the view group handed to the bottom bar choreographer; null gives the
        /// choreographer no scrolling view.
        /// </summary>
        protected virtual int? ScrollingViewGroupId { get; set; } 

        /// <summary>
        /// Menu resource inflated in OnCreateOptionsMenu; null falls back to the base menu
        /// handling.
        /// </summary>
        protected virtual int? MenuId { get; set; }

        protected virtual int? HomeIconId { get; set; }
        protected virtual SoftInput SoftInputMode => SoftInput.AdjustPan;
        protected abstract int FragmentLayoutId { get; }
        protected MvxActionBarDrawerToggle DrawerToggle { get; private set; }

        protected DrawerLayout Drawer { get; private set; }

        protected Android.Support.V7.Widget.Toolbar Toolbar { get; private set; }

        protected IBottomBarChoreographer BottomBarChoreographer { get; private set; }
        /// <summary>
        /// Read only when the choreographer is built in OnCreateView, so a subclass must set it
        /// before then.
        /// </summary>
        protected BottomBarHelper.BottomBarAppearingBehavior BottomBarAppearingBehavior { get; set; } =
            BottomBarHelper.BottomBarAppearingBehavior.Hide;

        protected INavigationActivity NavigationActivity { get; private set; }
        protected new BaseAlbevanActivity MvxActivity { get; private set; }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Hard cast: attaching to any activity that is not a BaseAlbevanActivity throws here.
            // NavigationActivity stays null for hosts without a drawer.
            MvxActivity = (BaseAlbevanActivity)context;
            NavigationActivity = context as INavigationActivity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The base call's result is discarded; the layout is inflated with binding and no
            // parent, so its own root becomes the fragment view.
            var view = this.BindingInflate(FragmentLayoutId, null);
            // Drawer setup runs first so that DrawerToggle is assigned before SyncState below;
            // without a navigation host it stays null and the sync is skipped.
            SetupDrawer();
            SetupToolbar(view);
            SetupBottomBar(view);

            DrawerToggle?.SyncState();
            return view;
        }

        private void SetupToolbar(View view)
        {
            // A toolbar in the fragment's own layout wins over one in the activity; with neither,
            // the action bar is left as it is.
            Toolbar = TryGetToolbar(view);
            if (Toolbar == null)
                return;

            MvxActivity.SetSupportActionBar(Toolbar);
            MvxActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            MvxActivity.SupportActionBar.SetHomeButtonEnabled(true);

            if (HomeIconId != null)
            {
                Toolbar.SetNavigationIcon(HomeIconId.Value);
                MvxActivity.InvalidateOptionsMenu();
            }


        }

         
        private Android.Support.V7.Widget.Toolbar TryGetToolbar(View view)
        {
            Android.Support.V7.Widget.Toolbar toolbar;
            if (TryGetFragmentToolbar(view, out toolbar))
                return toolbar;

            if (TryGetActivityToolbar(out toolbar))
                return toolbar;

            return null;
        }

        private bool TryGetFragmentToolbar(View view, out Android.Support.V7.Widget.Toolbar toolbar)
        {
            toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            return toolbar != null;
        }

        private bool TryGetActivityToolbar(out Android.Support.V7.Widget.Toolbar toolbar)
        {
            toolbar = Activity.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            return toolbar != null;
        }

        private void SetupDrawer()
        {
            // Hosts that are not navigation activities leave Drawer and DrawerToggle null and
            // never reach OnDrawerSet.
            if (NavigationActivity == null) 
                return;

            Drawer = NavigationActivity.Drawer;
            DrawerToggle = NavigationActivity.DrawerToggle;

            OnDrawerSet(NavigationActivity);
        }

        protected abstract void OnDrawerSet(INavigationActivity activity);

        private void SetupBottomBar(View view)
        {
            // The scrolling view is looked up even without a bottom bar, but a choreographer is
            // created only when the host provides a bottom bar.
            var bottomBar = NavigationActivity?.BottomBar;
            var scrollingView = TryGetScrollingView(view); 
            if (bottomBar == null)
                return;

            BottomBarChoreographer = new BottomBarChoreographer(bottomBar, scrollingView, BottomBarAppearingBehavior);
        }

        private ViewGroup TryGetScrollingView(View view)
        {
            if (ScrollingViewGroupId != null)
                return view.FindViewById(ScrollingViewGroupId.Value) as ViewGroup;

            return null;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            DoBind();
        }

        private void DoBind()
        {
            // The title binding and any bindings a subclass adds in OnBindViewModel go into one
            // set, which is applied in a single call at the end.
            var bindingSet = this.CreateBindingSet<BaseHealthFragment<TViewModel>, TViewModel>();

            bindingSet.Bind(MvxActivity.SupportActionBar).For(t => t.Title).To(m => m.DisplayTitle);

            OnBindViewModel(bindingSet);
            bindingSet.Apply();
        }

        protected virtual void OnBindViewModel(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BaseHealthFragment<TViewModel>, TViewModel>
                bindingSet)
        {
        }

        public void SetTitleImage(int resourceId)
        {
            // The image replaces the title text, which is hidden.
            MvxActivity.SupportActionBar.SetIcon(resourceId);
            MvxActivity.SupportActionBar.SetDisplayShowTitleEnabled(false);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (MenuId != null)
            {
                inflater.Inflate(MenuId.Value, menu);
                // Inflated menu items get the NEVIS font.
                menu.ApplyFont(Core.Resources.FontType.NEVIS);
            }
            else
                base.OnCreateOptionsMenu(menu, inflater);
        }

        public override void OnStart()
        {
            base.OnStart();
            // Choreographer and view model are null-checked because either may be absent, and the
            // soft input mode is set on the host window at every start so each fragment applies
            // its own.
            BottomBarChoreographer?.OnStart();
            ViewModel?.ScreenAppearing();
            Activity.Window.SetSoftInputMode(SoftInputMode);
            UpdateBottomBarHightLightIfNeeded();
        }

        public override void OnResume()
        {
            base.OnResume();

            ViewModel?.ScreenAppeared();
        }


        public override void OnPause()
        {
            base.OnPause();
            ViewModel?.ScreenDisappearing();
        }
        public override void OnStop()
        {
            base.OnStop();
            BottomBarChoreographer?.OnStop();
            ViewModel?.ScreenDisappeared();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Disposed and cleared along with the view, so OnStart and OnStop act only on a
            // choreographer built for the current view, or do nothing.
            BottomBarChoreographer?.Dispose();
            BottomBarChoreographer = null;
        }

        private void UpdateBottomBarHightLightIfNeeded()
        {
            // Only root item view models highlight a bottom bar button: the one whose
            // ViewModelType equals the view model's exact runtime type; with no match the
            // highlight stays unchanged.
            if (ViewModel is IRootItemViewModel rootItemViewModel)
            {
                BottomNavigationViewX bottomBar = NavigationActivity.BottomBar;
                BottomButtonInfo bottomButtonInfo =
                    bottomBar.ButtonsInfo.Buttons.FirstOrDefault(x =>
                        x.ViewModelType == rootItemViewModel.GetType());
                if (bottomButtonInfo != null)
                    bottomBar.UpdateBottomBarHighLight(bottomButtonInfo.Type);
            }
        }

        public override void OnDestroy()
        {
            // Allow the viewModel to fire any OnFinished actions it has.
            ViewModel.OnFinished();
            base.OnDestroy();
        }

        public override string UniqueImmutableCacheTag
        {
            get
            {
                try
                {
                    // The tag is the view model type's full name, so every instance with the same
                    // view model type gets the same tag; if reading the name throws, the base tag
                    // is used.
                    return typeof(TViewModel).FullName;
                }
                catch (System.Exception)
                {
                    return base.UniqueImmutableCacheTag;
                }
            }
        }

        public virtual Task<bool> OnBackPressed()
        {
            return ViewModel?.OnBackPressed();
        }


        #region android 6.0 stuff

        private int _locationPermissionsRequestCode;
        private string _rationaleMessage;
        private string _declinedRationaleMessage;

        /// <summary>
        /// Below API 23 this is always true; otherwise coarse and fine location must both be
        /// granted, since &amp;&amp; binds tighter than ||.
        /// </summary>
        protected bool CheckLocationPermissions()
        {
            return (int) Build.VERSION.SdkInt < 23 ||
                   Activity.CheckSelfPermission(Manifest.Permission.AccessCoarseLocation) == Permission.Granted
                   && Activity.CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Permission.Granted;
        }

        /// <summary>
        /// Returns true when nothing has to be requested and false when a rationale dialog or a
        /// permission request was started, whose answer arrives later.
        /// </summary>
        public bool CheckAndRequestForLocationPermissions(int requestCode, string rationaleMessage,
            string declinedRationaleMessage)
        {
            _locationPermissionsRequestCode = requestCode;
            _rationaleMessage = rationaleMessage;
            _declinedRationaleMessage = declinedRationaleMessage;

            var locationPermissions = new List<string>();
            locationPermissions.Add(Manifest.Permission.AccessCoarseLocation);
            locationPermissions.Add(Manifest.Permission.AccessFineLocation);

            return CheckAndRequestForPermissions(locationPermissions, requestCode, rationaleMessage,
                declinedRationaleMessage);
        }

        protected bool LocationPermissionsWereGranted(string[] permissions, Permission[] grantResults)
        {
            // Null means no location entry has been seen yet. The result is true only if at least
            // one location entry is present and every location entry was granted; coarse granted
            // and fine denied gives true and then false, so false. Other permissions are ignored,
            // and arrays with no location entry give false.
            bool? result = null;
            for (var i = 0; i < permissions.Length; i++)
            {
                if (permissions[i] == Manifest.Permission.AccessCoarseLocation ||
                    permissions[i] == Manifest.Permission.AccessFineLocation)
                {
                    if (result != null)
                        result = (result.Value) ? grantResults[i] == Permission.Granted : false;
                    else
                        result = (grantResults[i] == Permission.Granted);
                }
            }

            if (result == null)
                return false;

            return result.Value;
        }

        private bool CheckAndRequestForPermissions(List<string> permissions, int requestCode, string rationaleMessage,
            string declinedRationaleMessage)
        {
            // Without an activity, and below API 23, nothing is requested and the permissions are
            // reported as granted.
            if (Activity == null)
                return true;

            if ((int) Build.VERSION.SdkInt < 23)
                return true;

            // Check for permission already granted
            var permissionNeedToGrant = new List<string>();
            // Only permissions not yet granted are requested; when all are granted no request is
            // made.
            foreach (var p in permissions)
            {
                if (ContextCompat.CheckSelfPermission(Activity, p) != Permission.Granted)
                    permissionNeedToGrant.Add(p);
            }

            if (!permissionNeedToGrant.Any())
                return true;


            // If Android advises a rationale for any missing permission, the dialog comes first
            // and the request runs only after the user taps OK.
            var showRationale = permissionNeedToGrant.Any(p => ShouldShowRequestPermissionRationale(p));
            if (showRationale)
            {
                ShowPermissionsRationale(requestCode, rationaleMessage,
                    () => RequestPermissions(permissionNeedToGrant.ToArray(), requestCode));
            }
            else
            {
                // Request permissions
                RequestPermissions(permissionNeedToGrant.ToArray(), requestCode);
            }

            return false;
        }

        protected virtual void ShowPermissionsRationale(int requestCode, string rationaleMessage,
            System.Action requestPermissions)
        {
            // The dialog cannot be dismissed by back or an outside touch; CANCEL reports the
            // refusal through OnRationaleDeclined with the same request code.
            var dlgBuilder = new Android.Support.V7.App.AlertDialog.Builder(Activity, Resource.Style.Theme_App_Dialog);
            var dlg = dlgBuilder.SetMessage(rationaleMessage)
                .SetNegativeButton("CANCEL",
                    (s, a) => { OnRationaleDeclined(requestCode); })
                .SetPositiveButton("OK",
                    (s, a) => { requestPermissions?.Invoke(); })
                .SetCancelable(false).Create();
            dlg.Show();
        }


        protected virtual void ShowDeclinedPermissionsRationale(int requestCode, string declinedRationaleMessage)
        {
            // OK reports the refusal through OnRationaleDeclined, and SETTINGS opens this app's
            // system settings page so the user can grant the permission there.
            var dlgBuilder = new Android.Support.V7.App.AlertDialog.Builder(Activity, Resource.Style.Theme_App_Dialog);
            var dlg = dlgBuilder.SetMessage(declinedRationaleMessage)
                .SetNegativeButton("OK",
                    (s, a) => { OnRationaleDeclined(requestCode); })
                .SetPositiveButton("SETTINGS",
                    (s, a) => { GoToAppSettings(); })
                .SetCancelable(false).Create();
            dlg.Show();
        }

        protected void GoToAppSettings()
        {
            // The package URI points the settings screen at this app's own details page, and
            // NewTask starts it as a separate task.
            var settingsIntent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                Uri.FromParts("package", Activity.PackageName, null));
            settingsIntent.AddFlags(ActivityFlags.NewTask);
            StartActivity(settingsIntent);
        }

        /// <summary>
        /// Empty hook for subclasses that must react when the user refuses a rationale dialog.
        /// </summary>
        protected virtual void OnRationaleDeclined(int requestCode)
        {
        }

        #endregion
    }
}
