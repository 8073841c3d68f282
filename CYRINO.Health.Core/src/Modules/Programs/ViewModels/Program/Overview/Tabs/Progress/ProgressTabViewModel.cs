/*
 * Drives the Progress tab of a program overview. Initialize loads the items once through the
 * overview model's progress listing. ReloadCommand hands reloading to the function passed in by
 * the owner, and SelectItemCommand opens a workout recap for run items. IsRefreshing is shared
 * state: FillData skips its work when the flag is already set, and ReloadCommand can only execute
 * while it is false. Before any recap navigation, workout training data is synchronised if the
 * data manager reports that this is needed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using System;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress
{
    public class ProgressTabViewModel : BaseOverviewTabViewModel<BaseProgressItemViewModel>
    {
        private readonly ICommonWorkoutDataManager _workoutDataManager;
        private ICommand _selectItemCommand;

        protected IOverviewModel OverviewModel { get; }
        protected Func<Task> ReloadFunc { get; }

        public ProgressTabViewModel(IOverviewModel overviewModel, ICommonWorkoutDataManager workoutDataManager, Func<Task> reloadFunc)
        {
            _workoutDataManager = workoutDataManager;
            DisplayTitle = "Progress";
            OverviewModel = overviewModel;
            ReloadFunc = reloadFunc;
        }

        public override async Task Initialize()
        {
            await FillData();
        }

        private async Task FillData()
        {
            // Returns early while a load or reload is in progress, so overlapping calls do not
            // fetch the listing twice.
            if (IsRefreshing)
            {
                return;
            }
            
            IsRefreshing = true;
            // The cancellation token comes from the tokens controller under a fixed key for this
            // request.
            var cancellationToken = TokensController.GetCToken("GetProgressListingAsync");

            List<BaseProgressItemViewModel> items = await OverviewModel.GetProgressListingAsync(cancellationToken);

            // Copies into a new list, so Items is a separate instance from the list the model
            // returned.
            Items = new List<BaseProgressItemViewModel>(items);
            IsRefreshing = false;
        }

        /// <summary>
        /// Each read creates a new command. It cannot run while IsRefreshing is true, and a second
        /// run cannot start before the first one finishes.
        /// </summary>
        public ICommand ReloadCommand => new AlbevanAsyncCommand(async () =>
        {
            IsRefreshing = true;
            await ReloadFunc();
            IsRefreshing = false;
        }, 
            () => !IsRefreshing,
            allowConcurrentExecutions: false);

        public virtual ICommand SelectItemCommand
        {
            get
            {
                // Created on first read and then cached, so bindings get the same command instance
                // each time. Items that are not run items are ignored.
                return _selectItemCommand ?? (_selectItemCommand = new AlbevanAsyncCommand<BaseProgressItemViewModel>(async (BaseProgressItemViewModel item) =>
                    {
                        if (item is ProgressRunItemViewModel run)
                        {
                            await OpenWorkoutRecapScreen(run);
                        }
                    }));
            }
        }

        private async Task OpenWorkoutRecapScreen(ProgressRunItemViewModel model)
        {
            // Synchronisation runs before the switch, so the recap screens open only after any
            // needed download.
            await EnsureWorkoutDataLoaded();
            
            // Cardio and WithoutHR open different recap screens with the same parameters: repeat
            // and history hidden, favourite icon shown. Any other workout type throws.
            switch (model.WorkoutType)
            {
                case Core.Enums.WorkoutType.Cardio:
                    {
                        await NavigationService.Navigate<CardioWorkoutRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(
                            new BaseWorkoutRecapViewModel.WorkoutParametrs
                            {
                                ShowRepeatWorkout = false,
                                ShowFavoriteIcon = true,
                                ShowViewHistory = false,
                                UserWorkoutKey = model.UserWorkoutKey
                            });
                        break;
                    }
                case Core.Enums.WorkoutType.WithoutHR:
                    {
                        await NavigationService.Navigate<CardioWorkoutWithoutHRRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(
                            new BaseWorkoutRecapViewModel.WorkoutParametrs
                            {
                                ShowRepeatWorkout = false,
                                ShowFavoriteIcon = true,
                                ShowViewHistory = false,
                                UserWorkoutKey = model.UserWorkoutKey
                            });
                        break;
                    }
                default:
                    throw new Exception($"{nameof(model.WorkoutType)}.{model.WorkoutType} is not supported");
            }
        }

        protected async Task<bool> EnsureWorkoutDataLoaded()
        {
            if (_workoutDataManager.IsNeedToSyncTrainingData())
            {
                // A blocking loader covers the screen while the training data downloads and is
                // hidden again once the fetch completes.
                this.ShowBlockingLoaderWithMessage(true, string.Empty);

                bool isSyncSuccess = await _workoutDataManager.FetchTrainingDataAsync();

                this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");

                // Returns the fetch result when a sync was needed, and true when it was not.
                return isSyncSuccess;
            }

            return true;
        }
    }
}
