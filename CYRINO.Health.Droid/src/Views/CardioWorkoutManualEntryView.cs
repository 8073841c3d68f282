/*
 * Manual entry screen for a cardio workout. It shows a recycler list of date, distance and
 * duration rows, and tapping a row opens the matching picker dialog. The fragment is the listener
 * for all three dialogs and writes each picked value straight into the matching model on the view
 * model. A save menu item starts disabled, is then driven by a binding to IsSaveButtonEnabled, and
 * runs SaveCommand when tapped. The SaveButtonEnabled property reads and writes _saveMenuItem,
 * which is assigned in OnCreateOptionsMenu.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using System.Linq.Expressions;
using CYRINO.Mobile.Util;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.ViewModels.ListItems;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Main.Dialogs;
using CYRINO.Health.Droid.Views.Training;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform.Converters;

using static Android.App.DatePickerDialog;

namespace CYRINO.Health.Droid.Views
{
    [MvxFragmentX(typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel), Resource.Id.content_frame_container, true, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right)]
    public class CardioWorkoutManualEntryView : BaseBackNavigationFragment<CardioWorkoutManualEntryViewModel>, IOnDateSetListener, DistancePickerDialogFragment.IOnDistanceChange, DurationPickerDialogFragment.IOnDurationChange
    {
        /// <summary>
        /// Save menu item, looked up in OnCreateOptionsMenu and null before then.
        /// </summary>
        Android.Views.IMenuItem _saveMenuItem;

        protected override int FragmentLayoutId => Resource.Layout.fragment_workouts_run_manual_entry;

        protected override int? MenuId => Resource.Menu.fragment_save_only;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Replaces the default home indicator with a back arrow.
            MvxActivity.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.navigation_back_arrow_icon);

            var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.task_run_entry_recyclerview);
            // Tells the recycler that its size does not depend on the adapter's contents.
            recyclerView.HasFixedSize = true;

            // The adapter receives the fragment's binding context, which it uses to inflate and
            // bind its rows.
            recyclerView.Adapter = new TaskManualEntryRecyclerAdapter((IMvxAndroidBindingContext)BindingContext);
            // Row taps go through an async command that runs OnItemClick with the tapped item's
            // view model.
            recyclerView.ItemClick = new AlbevanAsyncCommand<TaskRunManualEntryListItemViewModel>(OnItemClick);

            // One-way binding from the view model's IsSaveButtonEnabled to SaveButtonEnabled,
            // which enables or disables the save menu item.
            this.CreateBinding(this)
                .For(v => v.SaveButtonEnabled)
                .To<CardioWorkoutManualEntryViewModel>(vm => vm.IsSaveButtonEnabled)
                .Apply();
        }

        public bool SaveButtonEnabled
        {
            get { return _saveMenuItem.IsEnabled; }
            set { _saveMenuItem.SetEnabled(value); }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            _saveMenuItem = menu.FindItem(Resource.Id.action_save);
            // Starts disabled until the bound value from the view model enables it.
            _saveMenuItem.SetEnabled(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_save)
            {
                // If SaveCommand is null nothing runs, but the tap is still reported as handled.
                ViewModel.SaveCommand?.Execute(null);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Opens the picker for the tapped row's type, seeded with the current value, and passes
        /// this fragment as the listener. Rows of any other type open nothing.
        /// </summary>
        async System.Threading.Tasks.Task OnItemClick(TaskRunManualEntryListItemViewModel model)
        {
            switch (model.Type)
            {
                case TaskRunManualEntryType.Date:
                    var currentDate = ViewModel.DateModel.Date;

                    var pickerDateDialogFragment = new MaterialDatePickerDialogFragment(this, currentDate);

                    pickerDateDialogFragment.Show(Activity.SupportFragmentManager, "DatePicker");

                    break;
                case TaskRunManualEntryType.Distance:
                    // Distance is read in miles, the same unit that OnDistanceSet writes back.
                    var currentDistance = ViewModel.DistanceModel.DistanceMiles;

                    var pickerDistanceDialogFragment = new DistancePickerDialogFragment(this, currentDistance);

                    pickerDistanceDialogFragment.Show(Activity.SupportFragmentManager, "DistancePicker");

                    break;
                case TaskRunManualEntryType.Duration:
                    var duration = ViewModel.DurationModel.Duration;

                    var pickerDurationDialogFragment = new DurationPickerDialogFragment(this, duration);

                    pickerDurationDialogFragment.Show(Activity.SupportFragmentManager, "DurationPicker");

                    break;
                default:
                    break;
            }

            // The command's task completes 250 ms after the dialog has been shown.
            await System.Threading.Tasks.Task.Delay(250);
        }

        public void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth)
        {
            // The picker's month is zero-based, and DateTimeFromJava builds the DateTime from
            // year, month and day; for example, month 0 with day 15 gives 15 January.
            ViewModel.DateModel.Date = MvvmCross.Platform.Droid.Platform.MvxJavaDateUtils.DateTimeFromJava(year, month, dayOfMonth);
        }

        public void OnDistanceSet(float distance)
        {
            // Stored as miles, which keeps the round trip with the value read when the picker
            // opened.
            ViewModel.DistanceModel.DistanceMiles = distance;
        }

        public void OnDurationSet(TimeSpan duration)
        {
            ViewModel.DurationModel.Duration = duration;
        }
    }
}
