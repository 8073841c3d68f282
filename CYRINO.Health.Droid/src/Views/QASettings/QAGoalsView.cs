/*
 * Lets the user pick the start and end dates kept by QAGoalsViewModel. OnCreateView attaches click
 * handlers to two frame controls, and OnDestroyView detaches them. Each handler opens a
 * MaterialDatePickerDialogFragment that starts at the current date. The handler also gives it a
 * DateSelectedListener that writes the chosen date back into StartDateModel or EndDateModel. The
 * view model is read when a click happens, so both date models must be non-null by then.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Core.ViewModels.ListItems;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Platform;
using Android.App;
using Android.Support.V4.App;
using Android.Content.Res;
using Android.Support.V7.App;
using Java.Interop;
using CYRINO.Health.Droid.Views.Main.Dialogs;
using Android.Support.Design.Widget;

namespace CYRINO.Health.Droid.Views.QASettings
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
     Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]
    public class QAGoalsView : BaseBackNavigationFragment<QAGoalsViewModel>

    {
        /// <summary>
        /// The two controls looked up below must exist in this layout, or the calls on them throw
        /// NullReferenceException.
        /// </summary>
        protected override int FragmentLayoutId => Resource.Layout.view_qa_goals;

        /// <summary>
        /// Wires the controls after the base fragment has inflated and bound the view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var startTimeSelectionView = view.FindViewById<MvxFrameControl>(Resource.Id.startTimeSelectionView);
            // Subscribing with a named method, not a lambda, is what lets OnDestroyView remove
            // this exact handler.
            startTimeSelectionView.Click += StartTimeSelectionView_Click;

            var endTimeSelectionView = view.FindViewById<MvxFrameControl>(Resource.Id.endTimeSelectionView);
            endTimeSelectionView.Click += EndTimeSelectionView_Click;

            return view;
        }

        /// <summary>
        /// Removes the click handlers so the controls stop referring to this fragment once its view
        /// is torn down.
        /// </summary>
        public override void OnDestroyView()
        {
            // Runs before base.OnDestroyView, while View still returns the inflated layout. The
            // controls are found again rather than kept in fields.
            var startTimeSelectionView = View.FindViewById<MvxFrameControl>(Resource.Id.startTimeSelectionView);
            startTimeSelectionView.Click -= StartTimeSelectionView_Click;

            var endTimeSelectionView = View.FindViewById<MvxFrameControl>(Resource.Id.endTimeSelectionView);
            endTimeSelectionView.Click -= EndTimeSelectionView_Click;

            // The base teardown comes last, after the handlers are gone.
            base.OnDestroyView();
        }

        void StartTimeSelectionView_Click(object sender, EventArgs e)
        {
            // The picker starts at the date already stored, so reopening it shows the last choice.
            var dateFromDatepicker = this.ViewModel.StartDateModel.Date;
            // The listener gets a getter, not the model. The date therefore goes to whatever
            // StartDateModel is when the user confirms, even if the view model replaced it
            // meanwhile.
            var datePicker = new MaterialDatePickerDialogFragment(new DateSelectedListener(() => this.ViewModel.StartDateModel), dateFromDatepicker, default);
            // Both handlers use the tag "DatePicker". Opening one picker while the other is shown
            // adds a second fragment under the same tag.
            datePicker.Show(Activity.SupportFragmentManager, "DatePicker");
        }

        void EndTimeSelectionView_Click(object sender, EventArgs e)
        {
            var dateFromDatepicker = this.ViewModel.EndDateModel.Date;
            // Same flow as the start date, but reading and writing EndDateModel.
            var datePicker = new MaterialDatePickerDialogFragment(new DateSelectedListener(() => this.ViewModel.EndDateModel), dateFromDatepicker, default);
            datePicker.Show(Activity.SupportFragmentManager, "DatePicker");
        }

        /// <summary>
        /// Bridges Android's date-set callback to a view-model property. Java.Lang.Object is the
        /// base a C# class needs in order to implement a Java interface under Xamarin.Android.
        /// </summary>
        protected class DateSelectedListener : Java.Lang.Object, DatePickerDialog.IOnDateSetListener
        {
            /// <summary>
            /// Resolved on each OnDateSet call, never cached.
            /// </summary>
            readonly Func<DateTaskRunManualEntryListItemViewModel> _propertyGetter;

            public DateSelectedListener(Func<DateTaskRunManualEntryListItemViewModel> propertyGetter)
            {
                _propertyGetter = propertyGetter;
            }

            public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
            {
                // DatePicker months are zero-based, so the raw values go through MvxJavaDateUtils
                // rather than straight into a DateTime. For example, 2020, 0, 15 becomes 15
                // January 2020.
                _propertyGetter().Date = MvxJavaDateUtils.DateTimeFromJava(year, month, dayOfMonth);
            }
        }
    }
}
