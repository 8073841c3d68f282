/*
 * Dialog fragment that fills a title, a message and one or two buttons from its view model each
 * time it starts. With the negative button visible, the positive text goes on btn_right and the
 * negative text on btn_left, held in _leftBtn and _rightBtn. Otherwise only btn_single shows the
 * positive text. Clicks run the view model's positive or negative command, and the handlers are
 * attached once and detached in OnDestroy.
 */
using CYRINO.Health.Droid.Infrastructure;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Views.Main.Dialogs;
using CYRINO.Health.Core.Modules.Login.ViewModels.RedirectToFitnessViewModel;

namespace CYRINO.Health.Droid.Views
{
    [MvxDialogFragmentX]
    public class RedirectToFitnessAppInterrupterView : BaseInterrupterDialogView
    {
        /// <summary>
        /// Holds whichever view shows the positive button, either btn_right or btn_single.
        /// </summary>
        private ButtonX _leftBtn;
        /// <summary>
        /// Holds btn_left, which shows the negative button; it is set only in the two-button case.
        /// </summary>
        private ButtonX _rightBtn;

        public RedirectToFitnessAppInterrupterView()
        {
        }

        /// <summary>
        /// Constructor used by the Android runtime to wrap an existing Java instance.
        /// </summary>
        public RedirectToFitnessAppInterrupterView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override int LayoutId
            => Resource.Layout.dialog_redirect_to_fitness_interrupter;

        public override void OnStart()
        {
            base.OnStart();

            // Runs on every start, so texts, styles and visibility are refreshed each time the
            // dialog is shown.
            BindData();
        }

        private void BindData()
        {
            var viewModel = ViewModel as RedirectToFitnessAppInterrupterViewModel;

            TextViewX contentTitle = View.FindViewById<TextViewX>(Resource.Id.title);
            contentTitle.Text = viewModel.Title;
            contentTitle.Style = viewModel.TitleStyle;

            TextViewX contentMessage = View.FindViewById<TextViewX>(Resource.Id.message);
            contentMessage.Text = viewModel.Message;
            contentMessage.Style = viewModel.MessageStyle;

            // True selects the two-button layout; false shows the single button with the positive
            // text.
            if (viewModel.NegativeButtonVisible)
            {
                var leftBtn = View.FindViewById<ButtonX>(Resource.Id.btn_right);
                leftBtn.Text = viewModel.PositiveButtonText;
                leftBtn.Style = viewModel.PositiveBtnStyle;
                leftBtn.Visibility = ViewStates.Visible;

                // Only the first start attaches the handler, so later starts do not add a second
                // subscription.
                if (_leftBtn == null)
                {
                    _leftBtn = leftBtn;
                    _leftBtn.Click += LeftButtonClick;
                }

                var rightBtn = View.FindViewById<ButtonX>(Resource.Id.btn_left);
                rightBtn.Text = viewModel.NegativeButtonText;
                rightBtn.Style = viewModel.NegativeBtnStyle;
                rightBtn.Visibility = ViewStates.Visible;

                if (_rightBtn == null)
                {
                    _rightBtn = rightBtn;
                    _rightBtn.Click += RightButtonClick;
                }
            }
            else
            {
                var leftBtn = View.FindViewById<ButtonX>(Resource.Id.btn_single);
                leftBtn.Text = viewModel.PositiveButtonText;
                leftBtn.Style = viewModel.PositiveBtnStyle;
                leftBtn.Visibility = ViewStates.Visible;

                if (_leftBtn == null)
                {
                    _leftBtn = leftBtn;
                    _leftBtn.Click += LeftButtonClick;
                }
            }
        }

        /// <summary>
        /// Does nothing if the view model is another type or has no negative command.
        /// </summary>
        private void RightButtonClick(object sender, System.EventArgs e)
        {
            (ViewModel as RedirectToFitnessAppInterrupterViewModel)?.NegativeButtonCommand?.Execute(null);
        }

        /// <summary>
        /// Does nothing if the view model is another type or has no positive command.
        /// </summary>
        private void LeftButtonClick(object sender, System.EventArgs e)
        {
            (ViewModel as RedirectToFitnessAppInterrupterViewModel)?.PositiveButtonCommand?.Execute(null);
        }

        public override void OnDestroy()
        {
            // Each handler is detached only if it was attached, since _rightBtn stays null in the
            // single-button case.
            if (_leftBtn != null) _leftBtn.Click -= LeftButtonClick;
            if (_rightBtn != null) _rightBtn.Click -= RightButtonClick;

            base.OnDestroy();
        }
    }
}
