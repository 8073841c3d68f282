/*
 * Lets the user enter a run by hand. A recycler lists date, distance and duration rows, and
 * tapping a row opens the matching picker dialog seeded with the view model's current value. The
 * fragment itself is the listener for all three pickers, so their callbacks write the chosen
 * values straight back into the view model. A Save menu item runs SaveCommand, and its enabled
 * state is bound to IsSaveButtonEnabled.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks.TaskRun;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.ViewModels.ListItems;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Main.Dialogs;
using CYRINO.Health.Droid.Views.Training;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform.Droid.Platform;
using System;
using System.Threading.Tasks;

namespace CYRINO.Health.Droid.Views.Programs
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.root_frame, true, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom)]
    public class TaskRunManualEntryView : BaseBackNavigationFragment<TaskRunManualEntryViewModel>, DatePickerDialog.IOnDateSetListener, DistancePickerDialogFragment.IOnDistanceChange, DurationPickerDialogFragment.IOnDurationChange
    {
        /// <summary>
        /// This is assigned in OnCreateOptionsMenu. SaveButtonEnabled reads and writes through it,
        /// so the property relies on the menu having been created.
        /// </summary>
        private IMenuItem _saveMenuItem;

        protected override int? MenuId => Resource.Menu.Menu_Save;
        protected override int? HomeIconId { get; set; } = Resource.Mipmap.exit_icon;

        /// <summary>
        /// This is the binding target for IsSaveButtonEnabled. It keeps no state of its own and
        /// only forwards to the menu item.
        /// </summary>
        public bool SaveButtonEnabled { get => _saveMenuItem.IsEnabled; set => _saveMenuItem.SetEnabled(value); }

        protected override int FragmentLayoutId { get; } = Resource.Layout.View_Run_Manual_Entry;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View root = base.OnCreateView(inflater, container, savedInstanceState);

            var recycler = root.FindViewById<MvxRecyclerView>(Resource.Id.manualTaskRunRecylcer);
            // Tells the recycler that item changes never alter its own size, so it can skip
            // relayout of itself.
            recycler.HasFixedSize = true;          
            recycler.Adapter = new TaskManualEntryRecyclerAdapter(BindingContext);
            // Each tap passes the row's list item view model, and OnItemClick switches on its
            // Type.
            recycler.ItemClick = new AlbevanAsyncCommand<TaskRunManualEntryListItemViewModel>(OnItemClick);

            return root;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            _saveMenuItem = menu.FindItem(Resource.Id.save_menu_item);
            // The item starts disabled and stays that way until the bound IsSaveButtonEnabled
            // value enables it.
            _saveMenuItem.SetEnabled(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returning true marks the save tap as handled. Every other item is left to the base
            // class.
            if (item.ItemId == Resource.Id.save_menu_item)
            {
                ViewModel.SaveCommand?.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private async Task OnItemClick(TaskRunManualEntryListItemViewModel model)
        {
            switch (model.Type)
            {
                case TaskRunManualEntryType.Date:
                    DateTime date = ViewModel.DateModel.Date;

                   // Passing this fragment as the listener routes the picked date to OnDateSet.
                   var dateDialog = new CYRINO.Health.Droid.Views.Main.Dialogs.MaterialDatePickerDialogFragment(this, date);
                    dateDialog.Show(FragmentManager, "DatePicker");

                    break;
                case TaskRunManualEntryType.Distance:
                    // The value goes to the dialog in miles and comes back through OnDistanceSet
                    // into DistanceMiles, so it stays in miles both ways.
                    var distance = ViewModel.DistanceModel.DistanceMiles;
                    var distanceDialog = new Main.Dialogs.DistancePickerDialogFragment(this, distance);
                    distanceDialog.Show(FragmentManager, "DistancePicker");
                    break;
                case TaskRunManualEntryType.Duration:
                    var duration = ViewModel.DurationModel.Duration;
                    var durationDialog = new Main.Dialogs.DurationPickerDialogFragment(this, duration);
                    durationDialog.Show(FragmentManager, "DurationPicker");
                    break;
            }
            // This delay runs for every row type, including types with no case. The returned task
            // therefore always completes 250 ms after the switch.
            await Task.Delay(250);
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // Android reports the month zero-based, with January as 0. The MvvmCross helper builds
            // the DateTime from these Java-style parts.
            ViewModel.DateModel.Date = MvxJavaDateUtils.DateTimeFromJava(year, month, dayOfMonth);
        }

        public void OnDistanceSet(float distance)
        {
            ViewModel.DistanceModel.DistanceMiles = distance;
        }

        public void OnDurationSet(TimeSpan duration)
        {
            ViewModel.DurationModel.Duration = duration;
        }

        /// <summary>
        /// Whenever IsSaveButtonEnabled changes, the binding sets SaveButtonEnabled, which enables
        /// or disables the Save menu item.
        /// </summary>
        protected override void OnBindViewModel(MvxFluentBindingDescriptionSet<BaseHealthFragment<TaskRunManualEntryViewModel>, TaskRunManualEntryViewModel> bindingSet)
        {
            bindingSet.Bind(this)
                .For(v => v.SaveButtonEnabled)
                .To(vm => vm.IsSaveButtonEnabled);
        }
    }
}
