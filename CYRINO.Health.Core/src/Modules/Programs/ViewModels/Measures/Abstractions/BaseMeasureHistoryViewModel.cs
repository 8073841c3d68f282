/*
 * Drives a measurement history screen for one measurement type. Initialize copies the navigation
 * parameter, gets the program status details through the programs manager, then calls
 * UpdateMeasure. UpdateMeasure turns the user's stored measures into one flat list: week headers,
 * an editable row for today, and one value row per day. Subclasses supply the measurement type,
 * the validator and the info analytics call. RefreshCommand resynchronizes the status and rebuilds
 * the list, or closes the screen on failure. OnBackPressed cancels a pending sync and saves
 * today's value only if it was edited.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Extensions;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems;
using CYRINO.Health.Core.Utilities;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.ProgramService.Dto;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions
{
    public abstract class BaseMeasureHistoryViewModel : AlbevanViewModel<BaseMeasureHistoryViewModel.MeasureHistoryParameter>
    {
        private readonly IProgramsManager _manager;
        private readonly IWebOpener _webOpener;
        private bool _isRefreshing;
        private ObservableCollection<BaseMeasureHistoryItemViewModel> _items;
        private bool _isBlockerLoaderShown;

        /// <summary>
        /// Set in Initialize and replaced after a successful sync. UpdateMeasure reads UserMeasures
        /// and StartedDateTime from StatusDetails, so it cannot run before Initialize.
        /// </summary>
        public IProgramStatusDataManager ProgramStatusManager { get; private set; }
        public IUserProgramStatusDetailsModel StatusDetails { get; private set; }
        /// <summary>
        /// Initialize overwrites this default from the parameter. The flag decides whether
        /// UpdateMeasure builds the editable today row and whether back navigation saves.
        /// </summary>
        public bool IsEditEnabled { get; set; } = true;

        protected abstract void TrackInfoAnalitics();
        protected abstract MeasurementType MeasureType { get; }
        protected abstract BaseMeasureValidator Validator { get; }
        /// <summary>
        /// Created by UpdateMeasure only when editing is enabled; OnBackPressed reads its
        /// ValueEdited, MeasureType and MeasureValue.
        /// </summary>
        protected MeasureHistoryItemTodayViewModel TodaysMeasure { get; set; }

        protected BaseMeasureHistoryViewModel(IProgramsManager manager, IWebOpener webOpener)
        {
            _manager = manager;
            _webOpener = webOpener;
            _items = new ObservableCollection<BaseMeasureHistoryItemViewModel>();
        }

        public string MeasureInfoWebUrl { get;set; }

        public override Task Initialize()
        {
            DisplayTitle = Parameter.Name;
            MeasureInfoWebUrl = Parameter.MeasureInfoWebUrl;
            AnalyticsTitle = $"{DisplayTitle} History";
            // Must be assigned before UpdateMeasure runs below, because the list layout branches
            // on it.
            IsEditEnabled = Parameter.IsEditEnabled;

            // The status manager is resolved first because both the details read here and
            // RefreshCommand's sync go through it.
            ProgramStatusManager = _manager.CurrentUserProgramsManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId, Parameter.ProgramId);
            StatusDetails = ProgramStatusManager.GetStatusDetails();

            UpdateMeasure(MeasureType);

            // Runs after UpdateMeasure has replaced Items, so the setter enables the freshly built
            // history rows, which start disabled.
            IsRefreshing = false;
            Analytics.TrackView(AnalyticsTitle);

            return base.Initialize();
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                // Disables history rows while a refresh runs and enables them otherwise. Items
                // that are not MeasureHistoryItemViewModel instances are left as they are. Rows
                // created later start disabled until this setter runs again.
                Items.OfType<MeasureHistoryItemViewModel>().ForEach(item => item.IsEnabled = !value);
                SetProperty(ref _isRefreshing, value);
            }
        }

        public ObservableCollection<BaseMeasureHistoryItemViewModel> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        public bool IsBlockerLoaderShown
        {
            get => _isBlockerLoaderShown;
            set => SetProperty(ref _isBlockerLoaderShown, value);
        }


        /// <summary>
        /// Builds a new list each time instead of patching the old one. It filters the stored
        /// measures to the given type. When editing, it adds today's header and editable row. It
        /// then groups the remaining measures by local week start, newest week first, and emits a
        /// header per week followed by that week's days, newest first.
        /// </summary>
        public void UpdateMeasure(MeasurementType measurementType) {
            var weeksMeasures = StatusDetails.UserMeasures.Where(m => m.MeasurementType == measurementType).ToList();
            var items = new List<BaseMeasureHistoryItemViewModel>();

            var converter = new DateTimeConverter();

            // When editing, today's value lives in its own editable row. Today's stored measures
            // are then removed from the history so they are not shown twice.
            if (IsEditEnabled)
            {
                var todayHeader = new MeasureHistoryItemHeaderViewModel()
                {
                    Name = converter.GetWeekName(DateTime.Now)
                };

                items.Add(todayHeader);
                // The latest measure on today's local date seeds the editable row. With no such
                // measure the row starts empty and the list is left unfiltered.
                var todayMeasureItem = GetTodayMeasureItem(weeksMeasures, measurementType);
                var value = string.Empty;
                if (todayMeasureItem != null)
                {
                    value = todayMeasureItem.MeasureValue.ToString();
                    weeksMeasures = GetWeekMeasures(weeksMeasures, true).ToList();
                }

                TodaysMeasure = new MeasureHistoryItemTodayViewModel(measurementType, Validator, value);
                items.Add(TodaysMeasure);
            }

            // Each group key is the week start of the measure's local date. The groups are ordered
            // descending so the current week comes first.
            var groupedMeasures = weeksMeasures.GroupBy(m => m.MeasureDate.ToLocalTime().WeekStartDate()).OrderByDescending(mg => mg.Key);

            foreach (var measure in groupedMeasures)
            {
                // Skips weeks ending after the current week, that is, future-dated weeks.
                if (measure.Key.WeekEndDate() > DateTime.Now.WeekEndDate())
                    continue;

                if (StatusDetails.StartedDateTime.HasValue)
                {
                    // Skips whole weeks that begin before the week in which the program started. A
                    // week that straddles the start date is kept, and its earlier days are dropped
                    // by the day filter below.
                    if (measure.Key.ToLocalTime().Date < StatusDetails.StartedDateTime.Value.ToLocalTime().Date.WeekStartDate())
                        continue;
                }

                // When editing, the current week's header is suppressed because the today header
                // added above already heads that week. In read-only mode every week gets its own
                // header.
                if (!IsEditEnabled || !measure.Key.IsSameWeek(DateTime.Now))
                {
                    var header = new MeasureHistoryItemHeaderViewModel()
                    {
                        Name = converter.GetWeekName(measure.Key)
                    };

                    items.Add(header);
                }


                // Passing IsEditEnabled drops today's measures in edit mode, since the editable
                // row shows them.
                foreach (var item in GetWeekMeasures(measure, IsEditEnabled).OrderByDescending(m => m.MeasureDate))
                {
                    // Future-dated days are skipped even inside the current week.
                    if(item.MeasureDate.ToLocalTime().Date > DateTime.Now.Date)
                        continue;

                    if (StatusDetails.StartedDateTime.HasValue)
                    {
                        // Days before the program start date are hidden, even though their week
                        // was kept above.
                        if (item.MeasureDate.ToLocalTime().Date < StatusDetails.StartedDateTime.Value.ToLocalTime().Date)
                            continue;
                    }

                    var measureValue = item.MeasureValue;
                    // A zero value is shown as an empty string. Otherwise the value is followed by
                    // the type's unit. For example, 72.5 gives "72.5 " plus the unit text, and a
                    // culture that prints "72,5" is shown with a dot by the row's getter.
                    var value = item.MeasureValue != 0 ? $"{measureValue} {measurementType.Unit()}" : string.Empty;

                    // The day name comes from the stored date as it is, while the filters above
                    // compare local dates.
                    var day = converter.GetDayName(item.MeasureDate);
                    var historyItem = new MeasureHistoryItemViewModel()
                    {
                        MeasureValue = value,
                        Name = day,
                    };

                    items.Add(historyItem);
                }
            }

            // One assignment replaces the whole collection and raises a single Items change
            // notification.
            Items = new ObservableCollection<BaseMeasureHistoryItemViewModel>(items);
        }

        /// <summary>
        /// Returns the input untouched when excludeTodayMeasure is false. Otherwise it returns a
        /// deferred filter that drops measures on the current local date, which is evaluated each
        /// time it is enumerated.
        /// </summary>
        private IEnumerable<DBUserMeasure> GetWeekMeasures(IEnumerable<DBUserMeasure> weekMeasures, bool excludeTodayMeasure)
        {
            if (!excludeTodayMeasure)
            {
                return weekMeasures;
            }

            return weekMeasures.Where(x => !x.MeasureDate.IsSameLocalDate(DateTime.Now));
        }

        /// <summary>
        /// Returns the latest measure recorded on today's local date, or null when there is none.
        /// </summary>
        private DBUserMeasure GetTodayMeasureItem(List<DBUserMeasure> measures, MeasurementType measurementType)
        {
            var weeksMeasure = measures.Where(mg => mg.MeasureDate.IsSameLocalDate(DateTime.Now));

            return weeksMeasure?.OrderByDescending(m => m.MeasureDate).FirstOrDefault();
        }

        /// <summary>
        /// Each read builds a new command. The sync token is fetched before awaiting and checked
        /// after, so a back press that cancels the same key makes the command return without
        /// rebuilding the list or clearing IsRefreshing.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return
                    new AlbevanAsyncCommand(
                        async () =>
                        {
                            IsRefreshing = true;
                            // The token key is the method name, the same key OnBackPressed
                            // cancels.
                            var syncToken = TokensController.GetCToken(nameof(ProgramStatusManager.SyncronizeStatusAsync));
                            var result = await ProgramStatusManager.SyncronizeStatusAsync();

                            if (syncToken.IsCancellationRequested)
                            {
                                return;
                            }

                            if (result == NetworkStatus.Success)
                            {
                                // Details are re-read before rebuilding so UpdateMeasure works on
                                // the synchronized data.
                                StatusDetails = ProgramStatusManager.GetStatusDetails();
                                UpdateMeasure(MeasureType);
                            }
                            else
                            {
                                // On any non-success result, the default failure handling runs and
                                // then this screen is closed.
                                await this.DefaultHandlingOnFailedResponse(result);
                                // close the measurement screen
                                await NavigationService.Close(this);
                            }

                            // Cleared after the rebuild so the setter enables the new rows.
                            IsRefreshing = false;
                        });
            }
        }

        public ICommand ShowInfoCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () =>
                {
                    // Analytics is tracked before the connection check, so it is logged even when
                    // offline.
                    TrackInfoAnalitics();

                    var connectionResult = await this.CheckConnection();

                    if (connectionResult == NetworkStatus.Success)
                    {
                        _webOpener.OpenSimpleWebPage(MeasureInfoWebUrl, DisplayTitle);
                    }
                    else
                    {
                        ToastService.ShowMessage("You have no internet connection. Try again later.", ToastType.Default);
                    }
                });
            }
        }

        /// <summary>
        /// Cancelling the sync token first makes an in-flight RefreshCommand drop its result.
        /// </summary>
        public override Task<bool> OnBackPressed()
        {
            TokensController.CancelCToken(nameof(ProgramStatusManager.SyncronizeStatusAsync));

            // The IsEditEnabled check short-circuits before TodaysMeasure is read; that property
            // is only created when editing is enabled.
            if (IsEditEnabled && TodaysMeasure.ValueEdited)
            {
                ProgramStatusManager.SaveMeasure(TodaysMeasure.MeasureType, TodaysMeasure.MeasureValue);
            }
            return base.OnBackPressed();
        }

        /// <summary>
        /// Navigation payload built by the progress item click commands. Initialize copies Name
        /// into the title, along with the info link and the edit flag.
        /// </summary>
        public class MeasureHistoryParameter : ProgramsNavigationParameter
        {
            public MeasureHistoryParameter(Guid programId, Guid userProgramStatusId) : base(programId, userProgramStatusId)
            {
            }

            public string Name { get; set; }
            public string MeasureInfoWebUrl { get; set; }
            public bool IsEditEnabled { get; set; }
        }
    }
}
