/*
 * Runs the screen for pairing external Bluetooth devices, deciding from the default adapter's
 * state whether to start scanning or ask the user to turn Bluetooth on. Click handlers are
 * attached in OnStart and detached in OnStop, where the scan is also stopped and any open
 * enable-Bluetooth dialog dismissed. If the location permission check fails on start, the fragment
 * navigates back instead of scanning.
 */
using System;
using Android.App;
using Android.Bluetooth;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Core.ViewModels;
using static Android.Views.View;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Android.Runtime.Register("lt.workout.droid.views.ExternalDevicesPairView")]
    [MvxViewFor(typeof(ExternalDevicesPairViewModel))]
    public class ExternalDevicesPairView : BaseBackNavigationFragment<ExternalDevicesPairViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.view_training_pair_external_devices;
        private RelativeLayoutX _rlShowSupportedDevicesHolder;
        private ButtonX _scanButton;
        /// <summary>
        /// True while the supported-devices row waits for its press animation, so repeated taps do
        /// nothing.
        /// </summary>
        private bool _cellInAnimation;
        /// <summary>
        /// Kept so OnStop can dismiss a dialog that is still showing.
        /// </summary>
        private Android.Support.V7.App.AlertDialog _enableBluetoothDialog;
        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            Android.Views.View view = base.OnCreateView(inflater, container, savedInstanceState);

            _rlShowSupportedDevicesHolder = view.FindViewById<RelativeLayoutX>(Resource.Id.workouts_pair_device_supported_devices);
            _scanButton = view.FindViewById<ButtonX>(Resource.Id.workouts_pair_device_scan);

            return view;
        }


        /// <summary>
        /// With no adapter, or one off or turning off, a search already running is refreshed,
        /// otherwise the enable prompt appears. With an adapter in any other state, a refresh runs
        /// only if it is enabled, so turning-on does nothing.
        /// </summary>
        private void _scanButton_Click(object sender, EventArgs e)
        {
            var adapter = BluetoothAdapter.DefaultAdapter;
            if (adapter == null || adapter.State == State.Off || adapter.State == State.TurningOff)
            {
                if (ViewModel.Searching)
                {
                    ViewModel.RefreshCommand.Execute(null);
                }
                else
                {
                    ShowEnableBluetoothPopup();
                }

            }
            else
            {
                if (adapter.IsEnabled)
                {
                    ViewModel.RefreshCommand.Execute(null);
                }
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            _rlShowSupportedDevicesHolder.Click += RLShowSupportedDevicesHolder_Click;
            _scanButton.Click += _scanButton_Click;

            // Scanning starts automatically only when the permission check passes and an enabled
            // adapter exists.
            if (CheckLocationPermissions())
            {
                var adapter = BluetoothAdapter.DefaultAdapter;
                if (adapter != null)
                {
                    if (adapter.IsEnabled)
                    {
                        ViewModel.Run(true);
                    }
                }
            }
            else
            {
                // Back navigation is posted to the main looper so it runs after OnStart has
                // returned instead of inside it.
                using (var h = new Handler(Looper.MainLooper))
                    h.Post(new Action(() => Activity.OnBackPressed()));
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            var adapter = BluetoothAdapter.DefaultAdapter;

            // Every resume with no adapter, or one off or turning off, shows the enable prompt
            // again.
            if (adapter == null || adapter.State == State.Off || adapter.State == State.TurningOff)
            {
                ShowEnableBluetoothPopup();
            }
        }

        protected void ShowEnableBluetoothPopup()
        {
            // The dialog is not cancelable, so it closes only through its two buttons; Cancel does
            // nothing more than close it.
            var builder = new Android.Support.V7.App.AlertDialog.Builder(Activity, Resource.Style.Base_Theme_MaterialComponents_Light_Dialog_Alert);

            _enableBluetoothDialog = builder
            .SetMessage("Enable Bluetooth to pair an external device.")
            .SetNegativeButton("CANCEL", (s, a) => { })
            .SetPositiveButton("ENABLE", (s, a) =>
             {
                 // Enable is requested and the toast shown only when a default adapter exists.
                 if (BluetoothAdapter.DefaultAdapter != null)
                 {
                     BluetoothAdapter.DefaultAdapter?.Enable();

                     var toast = Toast.MakeText(Context, "Bluetooth ENABLED", ToastLength.Short);
                     toast.SetGravity(GravityFlags.Center, 0, 0);
                     toast.Show();
                 }

             })
            .SetCancelable(false)
            .Create();

            _enableBluetoothDialog.Show();
        }

        /// <summary>
        /// The flag is cleared only after the command has been executed, so a second tap during the
        /// delay is dropped.
        /// </summary>
        private async void RLShowSupportedDevicesHolder_Click(object sender, EventArgs e)
        {
            if (ViewModel == null || _cellInAnimation)
                return;

            _cellInAnimation = true;
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.SupportedDevicesCommand?.Execute(null);
            _cellInAnimation = false;
        }

        public override void OnStop()
        {
            // Handlers are detached and the scan stopped before the base stop, mirroring what
            // OnStart set up.
            _scanButton.Click -= _scanButton_Click;
            _rlShowSupportedDevicesHolder.Click -= RLShowSupportedDevicesHolder_Click;
            ViewModel.StopScan();

            if (_enableBluetoothDialog != null && _enableBluetoothDialog.IsShowing)
            {
                _enableBluetoothDialog.Dismiss();
            }
            base.OnStop();
        }
    }
}
