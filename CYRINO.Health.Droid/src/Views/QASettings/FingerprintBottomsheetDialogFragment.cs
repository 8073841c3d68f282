/*
 * Shows a bottom sheet that the user cannot cancel by the back button or by touching outside it,
 * and runs a fingerprint scan while it is visible. SetupDialog inflates the layout, creates the
 * FingerprintCallback that holds the icon and message views, and hooks up cancel handling. OnStart
 * gets a crypto object from CryptoUtils and starts the scan through that callback. OnStop cancels
 * the scan and closes the sheet. The callback's results go through SetFingerprintViewState. On
 * success it passes the stored "pin" preference and the authenticated cipher to
 * CryptoUtils.Decode, then closes the sheet after a short delay.
 */
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Hardware.Fingerprint;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Javax.Crypto;
using CYRINO.Health.Droid.Infrastructure.Utilities;

namespace CYRINO.Health.Droid.Views.QASettings
{
    public class FingerprintBottomsheetDialogFragment : BottomSheetDialogFragment
    {
        #region Fields

        /// <summary>
        /// Shared-preferences key read in OnAuthenticationSucceeded; its stored string is handed to
        /// CryptoUtils.Decode together with the authenticated cipher.
        /// </summary>
        public const string Pin = "pin";
        public const string CryptoObjectKey = "CryptoObject";
        /// <summary>
        /// Set in SetupDialog and used in OnStart without a null check, so SetupDialog has to run
        /// before OnStart, as the dialog fragment lifecycle does.
        /// </summary>
        private FingerprintCallback _fingerprintCallback;

        #endregion

        #region Methods

        public override void SetupDialog(Dialog dialog, int style)
        {
            base.SetupDialog(dialog, style);

            View contentView = View.Inflate(Context, Resource.Layout.dialog_fingerprint_checker_layout, null);
            dialog.SetContentView(contentView);
            // With back-button cancel turned off, the sheet closes only through the cancel text,
            // being dragged hidden, OnStop, or the delayed dismiss after a successful scan.
            dialog.SetCancelable(false);

            var fingerprintImg = contentView.FindViewById<ImageView>(Resource.Id.dialog_fingerprint_checker_img);
            var helpMessageTxt = contentView.FindViewById<TextView>(Resource.Id.dialog_fingerprint_checker_help_message);
            var cancelTxtBtn = contentView.FindViewById<TextView>(Resource.Id.dialog_fingerprint_checker_cancel_txt);

            // DismissAllowingStateLoss avoids the exception a plain Dismiss throws once the host
            // has saved its instance state.
            cancelTxtBtn.Click += (sender, args) => DismissAllowingStateLoss();

            // The callback keeps references to this fragment and to the two views, so it can
            // update them and dismiss the sheet from the scan results.
            _fingerprintCallback = new FingerprintCallback(this, fingerprintImg, helpMessageTxt);
            // The inflated view's parent is the bottom-sheet container that carries the
            // BottomSheetBehavior, which is why the behavior is looked up on the parent and not on
            // contentView.
            var parent = contentView.Parent;

            BottomSheetBehavior.From((View) parent)
                               ?.SetBottomSheetCallback(new BottomSheetCallback(this));

            // Touches outside the sheet are ignored, so a scan in progress cannot be dropped by
            // tapping the dimmed area.
            dialog.SetCanceledOnTouchOutside(false);
        }

        public override void OnStart()
        {
            base.OnStart();

            FingerprintManagerCompat.CryptoObject cryptoObject = CryptoUtils.GetCryptoObject();
            // When no crypto object is available, no scan starts and the sheet stays open with
            // only the cancel text working.
            if (cryptoObject != null)
            {
                _fingerprintCallback.StartAuth(cryptoObject);
            }
            else
            {
                Toast.MakeText(Context, "Unable to use fingerprint service. Try again later.", ToastLength.Short).Show();
            }
        }

        public override void OnStop()
        {
            base.OnStop();

            // Stopping cancels the running scan and also dismisses the sheet, so leaving the
            // screen always closes it. Showing it again starts a new scan in OnStart.
            _fingerprintCallback?.CancelAuth();
        }

        #endregion

        #region Nested Classes

        /// <summary>
        /// Receives the fingerprint framework's callbacks for one dialog and turns each kind of
        /// result into a change of the icon tint, the message text or a toast.
        /// </summary>
        public class FingerprintCallback : FingerprintManagerCompat.AuthenticationCallback
        {
            #region Constructors

            public FingerprintCallback(FingerprintBottomsheetDialogFragment parent, ImageView fingerprintImg, TextView helpMessageTxt)
            {
                _parent = parent;
                _fingerprintImg = fingerprintImg;
                _helpMessageTxt = helpMessageTxt;
                // The red error tint is resolved once here and reused for every error or failed
                // attempt.
                _errorColor = _parent.Resources.GetColor(Resource.Color.red, _parent.Context.Theme);
            }

            #endregion

            #region Methods

            public void StartAuth(FingerprintManagerCompat.CryptoObject cryptoObject)
            {
                // A fresh CancellationSignal is made for each scan, and the field always holds the
                // latest one, so CancelAuth stops the scan that is currently running.
                _cancellationSignal = new CancellationSignal();

                // The flags argument is 0 and no Handler is passed; the result methods below are
                // called on this same object.
                FingerprintManagerCompat.From(_parent.Context).Authenticate(
                    cryptoObject,
                    0,
                    _cancellationSignal,
                    this,
                    null);
            }

            public void CancelAuth()
            {
                _cancellationSignal?.Cancel();
                // Cancelling also dismisses the parent, so OnStop both stops the scan and closes
                // the dialog.
                _parent.DismissAllowingStateLoss();
            }

            public override void OnAuthenticationError(int errMsgId, ICharSequence errString)
            {
                // Errors use the framework's own text and show it in the message view with the red
                // icon tint.
                SetFingerprintViewState(AuthStatus.Error, errString.ToString());
            }

            public override void OnAuthenticationHelp(int helpMsgId, ICharSequence helpString)
            {
                // Help hints appear only as a short toast and leave the icon and message view as
                // they are.
                SetFingerprintViewState(AuthStatus.Help, helpString.ToString());
            }

            public override void OnAuthenticationFailed()
            {
                // A finger that is read but does not match gets a fixed message. The same red
                // styling is used as for errors.
                SetFingerprintViewState(AuthStatus.Failed, "Not recognized. Try again.");
            }

            public override void OnAuthenticationSucceeded(FingerprintManagerCompat.AuthenticationResult result)
            {
                Cipher cipher = result.CryptoObject.Cipher;
                // GetString returns null when no "pin" value has been stored, and that null is
                // passed on to Decode as it is.
                string pass = CryptoUtils.Decode(PreferenceManager
                                                     .GetDefaultSharedPreferences(Application.Context)
                                                     .GetString(Pin, null), cipher);

                SetFingerprintViewState(AuthStatus.Success, "Success!");
            }

            /// <summary>
            /// Error and Failed produce the same view changes and differ only in message text. Help
            /// uses a toast. Success tints the icon green, swaps in the success image, clears and
            /// hides the message, then schedules the dismiss.
            /// </summary>
            private void SetFingerprintViewState(AuthStatus authStatus, string message)
            {
                switch (authStatus)
                {
                    case AuthStatus.Error:
                        _fingerprintImg.SetColorFilter(_errorColor);
                        _helpMessageTxt.Visibility = ViewStates.Visible;
                        _helpMessageTxt.Text = message;
                        break;
                    case AuthStatus.Help:
                        Toast.MakeText(_parent.Context, message, ToastLength.Short).Show();
                        break;
                    case AuthStatus.Failed:
                        _fingerprintImg.SetColorFilter(_errorColor);
                        _helpMessageTxt.Visibility = ViewStates.Visible;
                        _helpMessageTxt.Text = message;
                        break;
                    case AuthStatus.Success:
                        var toast = Toast.MakeText(_parent.Context, message, ToastLength.Short);
                        toast.SetGravity(GravityFlags.Center, 0, 0);
                        toast.Show();

                        var context = _parent.Context;
                        var color = context.Resources.GetColor(Resource.Color.grass_green, context.Theme);
                        _fingerprintImg.SetColorFilter(color);
                        _fingerprintImg.SetImageResource(Resource.Drawable.cd_icon_success);

                        _helpMessageTxt.Text = string.Empty;
                        // Invisible, unlike Gone, keeps the message's layout space, so the sheet
                        // does not change height.
                        _helpMessageTxt.Visibility = ViewStates.Invisible;
                        // Posting to the image view runs DismissParent on the UI thread after 1300
                        // ms, which leaves the success icon and toast visible before the sheet
                        // closes.
                        _fingerprintImg.PostDelayed(DismissParent, 1300);
                        break;
                }
            }

            private void DismissParent()
            {
                _parent.DismissAllowingStateLoss();
            }

            #endregion

            #region Enumerations

            private enum AuthStatus
            {
                Error,
                Help,
                Failed,
                Success
            }

            #endregion

            #region Fields

            private readonly FingerprintBottomsheetDialogFragment _parent;
            private readonly ImageView _fingerprintImg;
            private readonly TextView _helpMessageTxt;
            private CancellationSignal _cancellationSignal;
            private readonly Color _errorColor;

            #endregion
        }

        /// <summary>
        /// Watches the sheet's drag state and dismisses the fragment once the sheet is fully
        /// hidden. Slide progress is ignored.
        /// </summary>
        private class BottomSheetCallback : BottomSheetBehavior.BottomSheetCallback
        {
            #region Constructors

            public BottomSheetCallback(FingerprintBottomsheetDialogFragment bottomsheetDialogFragment)
            {
                _bottomsheetDialogFragment = bottomsheetDialogFragment;
            }

            #endregion

            #region Methods

            public override void OnSlide(View bottomSheet, float slideOffset) { }

            public override void OnStateChanged(View bottomSheet, int newState)
            {
                if (newState == BottomSheetBehavior.StateHidden)
                {
                    // This path uses plain Dismiss, not DismissAllowingStateLoss as the other
                    // close paths do.
                    _bottomsheetDialogFragment.Dismiss();
                }
            }

            #endregion

            #region Fields

            private readonly FingerprintBottomsheetDialogFragment _bottomsheetDialogFragment;

            #endregion
        }

        #endregion
    }
}
