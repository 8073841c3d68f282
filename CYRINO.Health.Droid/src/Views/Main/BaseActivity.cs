/*
 * Provides a shared activity base that passes Android lifecycle events to an
 * IBaseAlbevanViewModel, sets up the toolbar and options menu, sends back and Home presses to the
 * view model, and relays location permission results over the MvvmCross messenger. Subclasses set
 * MenuId and HomeIcon and call SetContentView, which finds the toolbar and binds its title to the
 * view model's DisplayTitle. The generic subclass only retypes ViewModel. The file also holds a
 * non-cancelable rating dialog whose notes field changes hint, alignment and badge visibility as
 * it gains or loses focus.
 */
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Message;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interrupters;
using CYRINO.Health.Droid.CustomUI.Controls.EditText;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using Plugin.CurrentActivity;
using Plugin.Permissions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;
using Android.Support.V4.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.Views.Main
{
    public class BaseAlbevanActivity : MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatActivity
    {
        /// <summary>
        /// These are request codes for RequestPermissions. OnRequestPermissionsResult publishes a
        /// message only for LocationPermissionRequestCode, and CheckAndRequestStoragePermission
        /// requests with RequestStorageId.
        /// </summary>
        public const int LocationPermissionRequestCode = 10;
        public const int ExternalStoragePermissionRequestCode = 11;
        protected const int RequestStorageId = 111;
        readonly string[] PermissionStorage = { Android.Manifest.Permission.WriteExternalStorage };

        public BaseAlbevanActivity()
        {
        }

        public IBaseAlbevanViewModel Model
        {
            get
            {
                // Null when the view model does not implement IBaseAlbevanViewModel; the
                // lifecycle calls then do nothing.
                return ViewModel as IBaseAlbevanViewModel;
            }
        }

        protected virtual int? MenuId { get; }

        protected Toolbar Toolbar { get; set; }

        /// <summary>
        /// Each lifecycle override calls the base first and then notifies the view model. OnDestroy
        /// reverses this order, so the view model is told before the activity tears down.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            Model?.ScreenAppearing();
            
        }

        protected override void OnResume()
        {
            base.OnResume();
            // This is set on every resume so that code reading CrossCurrentActivity sees the
            // activity now in the foreground.
            CrossCurrentActivity.Current.Activity = this;
            OnResumeCalled();
        }

        /// <summary>
        /// Subclasses can override this to do extra work on resume. The view is tracked under the
        /// view model's AnalyticsTitle, or under null when there is no view model.
        /// </summary>
        protected virtual void OnResumeCalled()
        {
            Model?.ScreenAppeared();
            Analytics.TrackView(Model?.AnalyticsTitle);
        }

        protected override void OnPause()
        {
            base.OnPause();
            Model?.ScreenDisappearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            Model?.ScreenDisappeared();
        }

        /// <summary>
        /// Back is handed entirely to the view model's OnBackPressedCommand and base.OnBackPressed
        /// is never called, so the activity closes only if that command navigates away. Any
        /// exception from the command is logged and swallowed.
        /// </summary>
        public override void OnBackPressed()
        {
            IBaseAlbevanViewModel model = Model;
            try
            {
                model.OnBackPressedCommand.Execute();
            }
            catch (Exception exception)
            {
                Logger.Error(exception.TraceMessage(), LogLevel.Error, "");
            }
        }

        protected override void OnDestroy()
        {
            Model?.OnFinished();
            base.OnDestroy();
        }

        public virtual int? HomeIcon { get; }
        
        /// <summary>
        /// Toolbar setup runs only if the layout has a view with the id toolbar. Without it,
        /// Toolbar stays null and no title binding is made. The binding writes through ToolbarTitle
        /// to SupportActionBar.Title, so it must come after SetSupportActionBar.
        /// </summary>
        public override void SetContentView(int layoutResId)
        {
            base.SetContentView(layoutResId);
            Toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            if (Toolbar != null)
            {
                SetSupportActionBar(Toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                if (HomeIcon.HasValue)
                {
                    SupportActionBar.SetHomeAsUpIndicator(HomeIcon.Value);
                }

                this.CreateBindingSet<BaseAlbevanActivity, IBaseViewModel>().Bind(this)
                    .For(v => v.ToolbarTitle)
                    .To(vm => vm.DisplayTitle).Apply();
            }
        }

        public string ToolbarTitle
        {
            get { return SupportActionBar.Title; }
            set { SupportActionBar.Title = value; }
        }

        /// <summary>
        /// A subclass with a MenuId gets that menu inflated with its items in the medium font, and
        /// returning true keeps the menu shown. Without a MenuId, the base class decides.
        /// </summary>
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            var result = true;
            if (MenuId.HasValue)
            {
                MenuInflater.Inflate(MenuId.Value, menu);
                menu.ApplyFont(Core.Resources.FontType.Medium);
            }
            else
            {
                result = base.OnCreateOptionsMenu(menu);
            }
            return result;
        }

        /// <summary>
        /// The toolbar's up arrow reports Android.Resource.Id.Home and is handled exactly like the
        /// back key.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
        public void SetTransparentActionBar()
        {
            // ParseColor reads eight hex digits as alpha, then red, green and blue, so the leading
            // 00 makes the background fully transparent.
            var drawable = new ColorDrawable(Color.ParseColor("#000000ff"));
            SupportActionBar.SetBackgroundDrawable(drawable);
        }
        
        /// <summary>
        /// Every result is first handed to Plugin.Permissions so that its pending requests
        /// complete. Only location requests also publish a PermissionGrantedMessage. Failures are
        /// logged by message only and are not rethrown.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            try
            {
                PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);

                if (requestCode == LocationPermissionRequestCode)
                {
                    bool permissionsWereGranted = LocationPermissionsWereGranted(permissions, grantResults);

                    // This starts true and is ANDed for each permission. It ends true only if the
                    // system would show a rationale for every requested permission, and also for
                    // an empty array. For example, rationales of true and false give false.
                    var shouldExplainPermissionRationalesToUser = true;

                    foreach (string permission in permissions)
                        shouldExplainPermissionRationalesToUser &= ShouldShowRequestPermissionRationale(permission);

                    var permissionsGrantedMessage = new PermissionGrantedMessage(this,
                                                                                 LocationPermissionRequestCode,
                                                                                 permissionsWereGranted,
                                                                                 shouldExplainPermissionRationalesToUser);

                    Mvx.Resolve<IMvxMessenger>().Publish(permissionsGrantedMessage);
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
            }
            
        }

        /// <summary>
        /// Helper method to handle a common scenario where
        /// requesting android OS permissions
        /// </summary>
        protected bool LocationPermissionsWereGranted(string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Null means no location permission has been seen yet, so the result is false when no
            // coarse or fine location is among the requested permissions. Otherwise every location
            // entry must be granted: coarse granted gives true, then fine denied turns it to
            // false. The indices of permissions and grantResults must line up.
            bool? permissionGranted = null;

            for (int i = 0; i < permissions.Length; i++)
            {
                if (permissions[i] == Android.Manifest.Permission.AccessCoarseLocation || permissions[i] == Android.Manifest.Permission.AccessFineLocation)
                {
                    if (permissionGranted != null)
                        permissionGranted = permissionGranted.Value && (grantResults[i] == Android.Content.PM.Permission.Granted);
                    else
                        permissionGranted = grantResults[i] == Android.Content.PM.Permission.Granted;
                }
            }

            return permissionGranted ?? false;
        }

        protected void CheckAndRequestStoragePermission()
        {
            // The check runs on every version, but the request is made only from API 23, where
            // runtime permissions exist. Below that level, permissions are granted at install. The
            // result comes back with code 111, which publishes no message.
            var checkSelfPermission = PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage);
            
            if((int)Build.VERSION.SdkInt >= 23)
            {
                if (checkSelfPermission == PermissionChecker.PermissionDenied)
                {
                    RequestPermissions(PermissionStorage, RequestStorageId);
                }
            }
        }
    }

    /// <summary>
    /// This retypes ViewModel for subclasses. The getter casts the base value, so a view model of
    /// another type throws InvalidCastException.
    /// </summary>
    public abstract class BaseAlbevanActivity<TViewModel> : BaseAlbevanActivity
        where TViewModel : IBaseAlbevanViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
    
    [MvvmCross.Droid.Views.Attributes.MvxDialogFragmentPresentation]
    public class RateWorkoutView : Dialogs.BaseInterrupterDialogView<RateWorkoutViewModel>
    {
        protected override int LayoutId => Resource.Layout.rate_workout;
        protected int CommentEditTextId => Resource.Id.etNotes;
        protected int BadgeImageViewId => Resource.Id.ivBadge;
        protected override bool IsCancelable => false;

        private EditTextX _commentEditText;

        protected override int Theme => Resource.Style.Theme_Dark_Fullscreen;

        public RateWorkoutView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public RateWorkoutView() { }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater,
                                                        Android.Views.ViewGroup container,
                                                        Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _commentEditText = view.FindViewById<EditTextX>(CommentEditTextId);
            _commentEditText.Hint = CYRINO.Health.Core.Resources.AppRes.Strings.EnterNotes;
            // The focus handler is attached through a WeakEventHandler wrapper rather than a
            // direct delegate.
            _commentEditText.FocusChange += new WeakEventHandler<Android.Views.View.FocusChangeEventArgs>(EtNotes_FocusChange).Handler;
            _commentEditText.OnKeyboardMinimize = OnKeyboardMinimize;

            return view;
        }

        public override void OnDestroyView()
        {
            // The field is null if OnCreateView never ran. Clearing the listeners and the minimize
            // callback detaches the dialog's handlers from the field before the view goes away.
            if (_commentEditText != null)
            {
                _commentEditText.SetOnTouchListener(null);
                _commentEditText.SetOnFocusChangeListener(null);
                _commentEditText.OnKeyboardMinimize = null;
            }

            base.OnDestroyView();
        }

        /// <summary>
        /// The layout follows the content. An unfocused, empty field shows the centered hint, while
        /// a focused or filled field drops the hint and aligns text top-left. The badge is hidden
        /// while the field has focus, and losing focus also hides the keyboard. The handler returns
        /// early before a view model is attached, since it reads ViewModel.Comment.
        /// </summary>
        private void EtNotes_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            if (ViewModel == null)
                return;

            var ivBadge = View.FindViewById<Android.Widget.ImageView>(BadgeImageViewId);

            if (!e.HasFocus && ViewModel.Comment.IsEmpty())
            {
                _commentEditText.Gravity = (Android.Views.GravityFlags.CenterHorizontal | Android.Views.GravityFlags.CenterVertical);
                _commentEditText.Hint = CYRINO.Health.Core.Resources.AppRes.Strings.EnterNotes;
            }
            else
            {
                _commentEditText.Hint = string.Empty;
                _commentEditText.Gravity = (Android.Views.GravityFlags.Left | Android.Views.GravityFlags.Top);
            }

            ivBadge.Visibility = e.HasFocus ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;

            if (!e.HasFocus)
            {
                _commentEditText.HideKeyboard();
            }

        }

        /// <summary>
        /// The notes field calls this when the keyboard is minimized. Requesting focus on the root
        /// view moves focus off the field if the root can take it, which runs the unfocused branch
        /// of the focus handler.
        /// </summary>
        private void OnKeyboardMinimize()
        {
            View.RequestFocus();
        }

    }
}
