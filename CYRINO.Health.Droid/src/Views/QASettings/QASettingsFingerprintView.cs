/*
 * A QA screen for trying out a PIN plus fingerprint login. A typed PIN is encoded with CryptoUtils
 * and stored under "pin" in the default shared preferences, but only while the fingerprint sensor
 * reports Ready. Login requires that key. With the toggle on, login asks for the UseFingerprint
 * permission. OnRequestPermissionsResult then checks the sensor state, and either disables login
 * with a hint or opens the fingerprint bottom sheet. With the toggle off, login simply reports
 * success.
 */
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Infrastructure.Utilities;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Main.Dialogs;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using System;

namespace CYRINO.Health.Droid.Views.QASettings
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
       Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]
    [MvxViewFor(typeof(QASettingsTouchIDViewModel))]
    public class QASettingsFingerprintView : BaseBackNavigationFragment<QASettingsTouchIDViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.view_qa_fingerprint;
        /// <summary>
        /// Ties the permission answer in OnRequestPermissionsResult back to the request made in
        /// LoginButtonOnClick.
        /// </summary>
        private const int FingerprintPermissionRequestCode = 1550;

        /// <summary>
        /// Set in OnCreateView. The click handlers and the permission callback use them afterwards.
        /// </summary>
        private EditText _passwordEdit;
        private Button _savePasswordButton;
        private Button _loginButton;
        private Switch _authToggle;

        private ISharedPreferences _preferences;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _passwordEdit = view.FindViewById<EditText>(Resource.Id.passwordEdit);
            _savePasswordButton = view.FindViewById<Button>(Resource.Id.savePasswordButton);
            _loginButton = view.FindViewById<Button>(Resource.Id.loginButton);
            _authToggle = view.FindViewById<Switch>(Resource.Id.autoToggle);

            // The application context ties the preferences to the app rather than to this
            // fragment. This store is the same default store any other code using default
            // preferences reads.
            _preferences = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);

            // The handlers are attached on every OnCreateView for the freshly found buttons.
            _loginButton.Click += LoginButtonOnClick;
            _savePasswordButton.Click += SavePasswordButtonOnClick;

            return view;
        }

        private void SavePasswordButtonOnClick(object sender, EventArgs eventArgs)
        {
            var pin = _passwordEdit.Text;
            // An empty field is rejected before any sensor check and only shows "Password is
            // empty".
            if (pin.Length > 0)
            {
                if (!FingerprintUtils.IsSensorStateAt(FingerprintUtils.FingerprintSensorState.Ready, Context))
                {
                    Toast.MakeText(Context, "Fingerprint sensor is not ready.", ToastLength.Short).Show();
                    return;
                }
                SavePassword(pin);
                // The field is cleared after storing, so the PIN does not stay on screen.
                _passwordEdit.Text = string.Empty;
                Toast.MakeText(Context, "Saved.", ToastLength.Short).Show();

                // Closes the keyboard only on success. Error paths leave it open for another try.
                UIHelper.HideKeyboard(this);
            }
            else
                Toast.MakeText(Context, "Password is empty", ToastLength.Short).Show();
        }

        private void LoginButtonOnClick(object sender, EventArgs eventArgs)
        {
            // Login only checks that some PIN was stored. No typed value is compared with it.
            if (_preferences.Contains("pin"))
            {
                // With the toggle on, the flow continues asynchronously in
                // OnRequestPermissionsResult after the user answers.
                if (_authToggle.Checked)
                    RequestPermissions(new[] { Android.Manifest.Permission.UseFingerprint }, FingerprintPermissionRequestCode);
                else
                    Toast.MakeText(Context, "Successfuly Logged in.", ToastLength.Short).Show();
            }
            else
                Toast.MakeText(Context, "First need to create password.", ToastLength.Short).Show();
        }

        /// <summary>
        /// Nothing is stored when the sensor is not Ready; the caller checks that state first and
        /// reports it instead of showing "Saved.".
        /// </summary>
        private void SavePassword(string pin)
        {
            if (FingerprintUtils.IsSensorStateAt(FingerprintUtils.FingerprintSensorState.Ready, Context))
            {
                // Only the encoded form is written. The plain PIN never reaches preferences.
                var encryptedPin = CryptoUtils.Encode(pin);
                // Apply writes asynchronously, while the in-memory preferences update at once, so
                // the next login click sees the key.
                _preferences.Edit().PutString("pin", encryptedPin).Apply();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Answers for other request codes, empty results (which Android gives when the request
            // is interrupted) and denials are ignored. In those cases nothing is shown and the
            // button keeps its state.
            if (requestCode == FingerprintPermissionRequestCode && grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
            {
                // A missing secure lock screen is checked before missing fingerprints. Each case
                // disables login and shows how to set it up.
                if (FingerprintUtils.IsSensorStateAt(FingerprintUtils.FingerprintSensorState.DeviceDoesntHaveBlocking, Context))
                {
                    _loginButton.Enabled = false;
                    Toast.MakeText(Context, "Secure lock screen hasn't set up.\nGo to 'Settings -> Security -> Fingerprint' to set up a fingerprint", ToastLength.Long).Show();
                }
                else if (FingerprintUtils.IsSensorStateAt(FingerprintUtils.FingerprintSensorState.NoRegisteredFingerprints, Context))
                {
                    _loginButton.Enabled = false;
                    Toast.MakeText(Context, "Go to 'Settings -> Security -> Fingerprint' and register at least one fingerprint", ToastLength.Long).Show();
                }
                else
                {
                    // Turns the button back on in case an earlier check disabled it, then opens
                    // the dialog.
                    _loginButton.Enabled = true;
                    ShowFingerprintDialog();
                }
            }
        }

        private void ShowFingerprintDialog()
        {
            // Checks Ready again. Any other state returns silently with no dialog.
            if (FingerprintUtils.IsSensorStateAt(FingerprintUtils.FingerprintSensorState.Ready, Context))
            {
                var fingerprintDialog = new FingerprintBottomsheetDialogFragment();
                // The dialog has not been shown yet, so its Tag is still null and it is added
                // without a tag.
                fingerprintDialog.Show(FragmentManager, fingerprintDialog.Tag);
            }
        }
    }
}
