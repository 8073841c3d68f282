/*
 * Fragment for entering a phone number and its confirmation. Both fields share one masked text
 * watcher with the pattern "(###) ###-####" and one handler that moves the cursor to the end after
 * each change. Touching the root layout hides the keyboard and moves focus to a separate focus
 * target, so neither field stays focused. Focus also moves there when the confirmation field
 * reports its keyboard minimized. OnDestroyView unsubscribes the text-changed handlers it added.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;

using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Coach.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls.EditText;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.Coach
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.frame_content, true, Resource.Animation.slide_in_bottom, Resource.Animation.slide_out_top, Resource.Animation.slide_in_bottom, Resource.Animation.slide_out_top)]
    [Register("lt.app.health.droid.views.ContactInfoView")]
    public class ContactInfoView : BaseBackNavigationFragment<ContactInfoViewModel>
    {
        private EditTextX _phone;
        private EditTextX _phoneConfirmation;
        /// <summary>
        /// View that takes focus away from the phone fields after the keyboard is dismissed.
        /// </summary>
        private RelativeLayout _focustrick;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _focustrick = view.FindViewById<RelativeLayout>(Resource.Id.focusTrick);
            // Any touch on the root layout, including outside the fields, hides the keyboard and
            // clears field focus.
            view.FindViewById<LinearLayout>(Resource.Id.root_layout).Touch += (sender, args) =>
            {
                UIHelper.HideKeyboard(this);
                _focustrick.RequestFocus();
            };

            _phone = view.FindViewById<EditTextX>(Resource.Id.edit_phone);
            _phoneConfirmation = view.FindViewById<EditTextX>(Resource.Id.edit_phone_confirmation);

            // A single watcher instance is added to both fields.
            var maskTextWatcher = new MaskedTextWatcher("(###) ###-####", '#');

            _phone.AddTextChangedListener(maskTextWatcher);
            _phoneConfirmation.AddTextChangedListener(maskTextWatcher);

            _phone.TextChanged += PhoneOnTextChanged;
            _phoneConfirmation.TextChanged += PhoneOnTextChanged;

            _phoneConfirmation.OnKeyboardMinimize = () => _focustrick.RequestFocus();

            return view;
        }

        private void PhoneOnTextChanged(object o, Android.Text.TextChangedEventArgs args)
        {
            if (o is EditText edit)
            {
                // Puts the cursor after the last character, so typing continues at the end even
                // when the text is rewritten.
                edit.SetSelection(edit.Text.Length);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // The fields set in OnCreateView are still referenced here, so the same handler
            // instance can be removed from each.
            _phone.TextChanged -= PhoneOnTextChanged;
            _phoneConfirmation.TextChanged -= PhoneOnTextChanged;
            _phone.AddTextChangedListener(null);
            _phoneConfirmation.AddTextChangedListener(null);
        }

        /// <summary>
        /// Layout inflated by the base fragment before OnCreateView looks up the views above.
        /// </summary>
        protected override int FragmentLayoutId { get; } = Resource.Layout.view_contact_info;
    }
}
