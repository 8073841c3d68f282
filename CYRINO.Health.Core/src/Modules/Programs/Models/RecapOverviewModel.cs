/*
 * Drives the recap view of a program. It builds a header with the program name and its start and
 * completion dates, and it assembles progress items section by section according to the program's
 * feature toggle. It also exposes the program's materials as tasks through a task manager.
 * Program, StatusDetails, ProgramStatusManager and the item builders come from the OverviewModel
 * base. Init reads status details, and SyncronizeStatusAsync calls it again after the base sync so
 * the header reflects fresh dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
	public class RecapOverviewModel : OverviewModel, IRecapOverviewModel
	{
	    /// <summary>
	    /// Created in the constructor rather than passed in; it serves both GetMaterials and
	    /// OpenTaskAsync.
	    /// </summary>
	    private readonly IRecapMaterialsTaksManager _taksManager;
        public RecapInfoHeaderItemViewModel RecapInfoModel { get; private set; }

	    /// <summary>
	    /// The parent view model given at construction; it is passed to the task manager when a
	    /// task is opened.
	    /// </summary>
	    public IBaseViewModel ModelToShowLoader { get; }

	    public RecapOverviewModel(IProgramStatusDataManager programStatusManager,
	        IBaseViewModel parent) : base(programStatusManager)
	    {
	        _taksManager = new RecapMaterialsTasksManager();
	        ModelToShowLoader = parent;
	    }

	    /// <summary>
	    /// A missing start or completion date falls back to the current local time, so both header
	    /// lines always show a date.
	    /// </summary>
	    public void Init()
	    {
	        var startDate = StatusDetails.StartedDateTime ?? DateTime.Now;
	        var completedDate = StatusDetails.CompletedDateTime ?? DateTime.Now;
	        var programName = Program.Name;

	        // Dates are formatted as two-digit month, day and year after a fixed label.
	        RecapInfoModel = new RecapInfoHeaderItemViewModel
	        {
	            ProgramName = programName,
	            StartDate = $"Started: {startDate:MM/dd/yy}",
	            CompletedDate = $"Completed: {completedDate:MM/dd/yy}"
	        };
	    }

	    public override async Task<List<BaseProgressItemViewModel>> GetProgressListingAsync(CancellationToken token)
		{
			try 
			{
				// Builds the list on the thread pool in a fixed order: program goal, measurements,
				// behavior goals, then running history.
				return await Task.Run(async () => 
				{
					var items = new List<BaseProgressItemViewModel>();
                    var featureToggle = Program.FeatureToggle;
				    if (featureToggle.HasProgramGoals)
				    {
				        var programGoalModel = GetProgramGoalItem();
				        // The track button is hidden in the recap, and the goal item is added only
				        // when it reports itself visible.
				        programGoalModel.IsTrackButtonVisible = false;
				        if (programGoalModel.IsVisible)
				        {
				            items.Add(programGoalModel);
				        }
				    }

				    if (featureToggle.HasMeasurements)
				    {
				        var measureHeaderModel = new ProgressHeaderItemViewModel
				        {
				            Name = "Measurements",
				        };
				        var measurementsModels = GetMeasureItems(token, false);
				        // The measurements header is added even when no measurement items are
				        // returned.
				        items.Add(measureHeaderModel);
				        items.AddRange(measurementsModels);
				    }

				    if (featureToggle.HasSessionGroupGoals)
				    {
				        var behaviourHeaderModel = new ProgressHeaderItemViewModel
				        {
				            Name = "Behavior Goals"
				        };
				        var weekItems = GetWeekItemsAsync();
				        // The behavior goals header is added only when there is at least one week
				        // item.
				        if (weekItems.Count > 0)
				        {
				            items.Add(behaviourHeaderModel);
				            items.AddRange(weekItems);
				        }
				    }

				    if (featureToggle.ShowRunningHistory)
				    {
				        var runningHistoryItems = await GetRunItemsAsync(token);
				        if (runningHistoryItems.Count > 0)
				        {
				            items.Add(new ProgressHeaderItemViewModel
				            {
				                Name = "Miles Run"
				            });
				            // The distances are reversed for the chart, so the chart runs in the
				            // opposite order to the run history list below it.
				            items.Add(new ChartItemViewModel
				            {
				                RunHistoryItems = runningHistoryItems.Select(x => x.Distance).Reverse().ToList()
				            });
				            items.Add(new ProgressHeaderItemViewModel
				            {
				                Name = "Run History"
				            });
				            items.AddRange(runningHistoryItems);
				        }
				    }

				    return items;
				}, token).ConfigureAwait(false);
			} 
			catch (TaskCanceledException e) 
			{
				// A cancelled build is logged at debug level and returns an empty list instead of
				// throwing.
				Logger.Debug($"Task GetProgressListingAsync was canceled: {e}");
				return new List<BaseProgressItemViewModel>();
			} 
			catch (Exception e) 
			{
				// Any other failure is logged as an error and also returns an empty list, so
				// callers never receive an exception.
				Logger.Error($"GetProgressListingAsync failed with exception: {e}");
				return new List<BaseProgressItemViewModel>();
			}
		}

	    public List<BaseListItemElementViewModel> GetMaterials()
	    {
	        // Gathers tasks across all of the program's session groups, using the status manager.
	        return _taksManager.GetAllTasks(ProgramStatusManager, Program.SessionGroups);
	    }

	    public Task OpenTaskAsync(BaseListItemElementViewModel item, CancellationToken token)
        {
            // Items that are not tasks finish at once with no action.
            if (_taksManager.IsNotTask(item, out var task))
            {
                return Task.FromResult(false);
            }

            return _taksManager.OpenTaskAsync(task, ModelToShowLoader, token);
        }

        public override async Task<NetworkStatus> SyncronizeStatusAsync()
		{
			// The base sync runs first so that Init rebuilds the header from the updated status;
			// the base result is returned unchanged.
			var result = await base.SyncronizeStatusAsync();

            Init();

            return result;
        }
	}
}
