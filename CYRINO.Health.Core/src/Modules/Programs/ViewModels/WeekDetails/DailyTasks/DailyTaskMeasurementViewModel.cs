/*
 * Builds the editable list of body measurements that a program asks for on one daily task,
 * pre-filled with the user's latest recorded value of each type, and saves them when the user
 * leaves. Initialize loads the program status manager and its details for the parameter's status
 * id. UpdateMeasurements then pairs each program measurement with the matching value from
 * GetLastEachTypeMeasures and creates one item view model per supported type. OnBackPressed
 * compares the items' current and previous values, writes the non-blank ones through the status
 * manager on a background task, marks the session content complete when every item has a value,
 * and then closes the view.
 */
namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks
{
    using System;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Threading.Tasks;
	using Measures.Abstractions;
	using Messages;
	using MvvmCross.Platform;
	using MvvmCross.Plugins.Messenger;
    using CYRINO.Health.Core.Extensions;
    using CYRINO.Mobile.Util;
    using Newtonsoft.Json;
    using CYRINO.Health.Core.Interfaces;
    using CYRINO.Health.Core.ViewModels;
    using CYRINO.Health.Core.ViewModels.Interfaces;
    using CYRINO.Health.Core.Modules.Programs.Models;
    using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems;
    public class DailyTaskMeasurementViewModel : AlbevanViewModel<DailyTaskNavigationParameter>
    {
        private readonly IProgramsManager _manager;
        private readonly IWebOpener _webOpener;
        private readonly IReachability _reachability;
        /// <summary>
        /// Set only in Initialize, so it is null until Initialize has run, and OnBackPressed
        /// depends on it.
        /// </summary>
        protected IProgramStatusDataManager ProgramStatusManager { get; private set; }
        protected Models.Abstractions.IUserProgramStatusDetailsModel StatusDetails { get; private set; }

        public DailyTaskMeasurementViewModel(IProgramsManager manager, IWebOpener webOpener, IReachability reachability)
        {
            _manager = manager;
            _webOpener = webOpener;
            _reachability = reachability;
            DisplayTitle = "Record Measurements";
            AnalyticsTitle = DisplayTitle;
            // Starts empty so that bindings and OnBackPressed see a non-null collection before
            // Initialize replaces it.
            Items = new ObservableCollection<BaseMeasurementItemViewModel> ();
        }

        public override Task Initialize()
        {
            // Parameter must already be set here, because its UserProgramStatusId selects the
            // status manager; StatusDetails has to be assigned before UpdateMeasurements, which
            // reads it.
            ProgramStatusManager = _manager.CurrentUserProgramsManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId);
            StatusDetails = ProgramStatusManager.GetStatusDetails();
            UpdateMeasurements();
            return base.Initialize();
        }

        private ObservableCollection<BaseMeasurementItemViewModel> _items;

        public ObservableCollection<BaseMeasurementItemViewModel> Items
        {
            get { return _items; }
            private set { SetProperty(ref _items, value); }
        }

        public void UpdateMeasurements()
        {
            var tempItems = new System.Collections.Generic.List<BaseMeasurementItemViewModel> ();
            var tempProgramMeasurements = StatusDetails.Program.Measurements;
            var tempUserMesaures = GetLastEachTypeMeasures();

            // Counts only the items that were actually created, so the indexes stay consecutive
            // when a type is skipped: Weight, an unsupported type and then Waist give indexes 0
            // and 1.
            var tempIndex = 0;
            foreach (var tempProgramMeasure in tempProgramMeasurements)
            {
                try
                {
                    // Gives null when the user has no past measure of this type, so the item
                    // starts without a value.
                    var tempUserMeasureValue = tempUserMesaures.FirstOrDefault(x => x.MeasurementType == tempProgramMeasure.MeasurementType)?.MeasureValue;
                    switch (tempProgramMeasure.MeasurementType)
                    {
                        case CYRINO.ProgramService.Dto.MeasurementType.Weight:
                            tempItems.Add(new WeekMeasureItemWeightViewModel(tempProgramMeasure, tempUserMeasureValue, tempIndex, ToastService, _webOpener, _reachability));
                            break;
                        case CYRINO.ProgramService.Dto.MeasurementType.BodyFatPercentage:
                            tempItems.Add(new WeekMeasureItemBodyFatViewModel(tempProgramMeasure, tempUserMeasureValue, tempIndex, ToastService, _webOpener, _reachability));
                            break;
                        case CYRINO.ProgramService.Dto.MeasurementType.Waist:
                            tempItems.Add(new WeekMeasureItemWaistViewModel(tempProgramMeasure, tempUserMeasureValue, tempIndex, ToastService, _webOpener, _reachability));
                            break;
                        default:
                            // ArgumentOutOfRangeException derives from ArgumentException, so the
                            // first catch logs it and the loop moves on without adding an item.
                            throw new ArgumentOutOfRangeException();
                    }
                    tempIndex++;
                }
                catch (ArgumentException e)
                {
                    Logger.Error(e.TraceMessage("Unable to parse MeasureType"));
                }
                catch (FormatException e)
                {
                    Logger.Error(e.TraceMessage("Unable to parse MeasureType"));
                }
                catch (Exception e)
                {
                    // Any other failure while building one item is also logged, and that item is
                    // skipped without stopping the loop.
                    Logger.Error(e.TraceMessage("none"));
                }
            }
            // Replacing the whole collection once sends a single property change instead of one
            // collection change for every added item.
            Items = new ObservableCollection<BaseMeasurementItemViewModel>(tempItems);
        }

        public System.Collections.Generic.List<CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.DBUserMeasure> GetLastEachTypeMeasures()
        {
            // Measures dated after the current UTC time are dropped before grouping, so a
            // future-dated entry never counts as the latest one.
            var tempGrouped = StatusDetails.UserMeasures.Where(x => x.MeasureDate <= DateTime.UtcNow).GroupBy(x => x.MeasurementType).ToList();
            var tempResult = new System.Collections.Generic.List<CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.DBUserMeasure> (tempGrouped.Count);
            foreach (var tempItem in tempGrouped)
            {
                // Takes the latest measure of each group by its date, whatever the stored order.
                tempResult.Add(tempItem.OrderByDescending(x => x.MeasureDate).First());
            }
            return tempResult;
        }

        public override async Task<bool> OnBackPressed()
        {
            // Unlike the check below, this one is false for an empty list, while All on an empty
            // list is true.
            var anyValueChanged = Items.Any(x => x.PreviousMeasureValue != x.MeasureValue);
            var allValuesFilled = Items.All(x => !string.IsNullOrWhiteSpace(x.MeasureValue));
            if (anyValueChanged || allValuesFilled)
            {
                ShowBlockingLoader = true;
                // Saves run off the calling thread while the blocking loader is shown; blank
                // values are skipped rather than saved.
                await Task.Run(() =>
                {
                    foreach (var x in Items)
                    {
                        if (!string.IsNullOrWhiteSpace(x.MeasureValue))
                        {
                            ProgramStatusManager.SaveMeasure(x.MeasureType, x.MeasureValue);
                        }
                    }
                    // Completion needs every item filled, so if the user changes only some values,
                    // those are saved but the content stays incomplete.
                    if (allValuesFilled)
                    {
                        ProgramStatusManager.CompleteContent(this.Parameter.SessionContentId);
                    }
                });
                Mvx.Resolve<IMvxMessenger>().Publish(new MeasureMessage(this, true));
                ShowBlockingLoader = false;
            }
            // Closes the view whether or not anything was saved and returns the result of the
            // close.
            return await NavigationService.Close(this);
        }
    }
}
