/*
 * Builds the Training tab's cards and runs the navigation each card triggers. Workout cards go
 * through StartOpenWorkoutScreen. It waits briefly on Android, makes sure training data is
 * downloaded (offering a retry when the data is missing or expired), then lets
 * CheckCurrentStartedWorkout resume or discard an unfinished workout before opening the target
 * screen. Video cards go through OpenVideoRelatedPage, which only checks the network. Both paths
 * take a cancellation token from TokensController. While the blocking loader is shown,
 * OnBackPressed cancels all tokens, and the token checks after the download then end the flow.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Video.ViewModels.History;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.TrainingHome;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interrupters;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    [BottomNavigation(TabBarType.Training)]
    public class TrainingCategoriesViewModel : AlbevanViewModel, ITrainingListViewModel
    {
        private readonly IWorkoutDataManager _workoutsDataManager;
        public List<TrainingHomeItemModel> Cards { get; protected set; }

        public TrainingCategoriesViewModel(IWorkoutDataManager workoutsDataManager)
        {
            _workoutsDataManager = workoutsDataManager;
            DisplayTitle = AppRes.Strings.Workouts;
            AnalyticsTitle = AppRes.Strings.Workouts;

            // The timed analytics event covers only the synchronous card setup in the constructor.
            Analytics.TrackTimedEventStart(AnalyticsUXRoute.WorkoutsTabBar.Display());
            SetUpCards();
            Analytics.TrackTimedEventEnd(AnalyticsUXRoute.WorkoutsTabBar.Display());
        }

        public void SetUpCards()
        {
            // Each card gets the command instance its property returns at this moment. Every
            // command getter builds a new object, so these commands are separate from later reads
            // of the same property.
            Cards = new List<TrainingHomeItemModel>
            {
                new TrainingHomeItemModel(TrainingCardsEnum.Favorites, AppRes.Strings.FavoriteWorkouts, TrainingCardStyle.WithoutImage, WorkoutType.Strength, OpenFavoriteCommand),
                new TrainingHomeItemModel(TrainingCardsEnum.History, AppRes.Strings.HistoricalWorkouts, TrainingCardStyle.WithoutImage, WorkoutType.None, OpenWorkoutHistoryCommand),
                new TrainingHomeItemModel(TrainingCardsEnum.VideoHistory, AppRes.Strings.VideoHistory, TrainingCardStyle.WithoutImage, WorkoutType.None, VideoHistoryCommand),
                new TrainingHomeItemModel(TrainingCardsEnum.ClassVideos, AppRes.Strings.BrowseVideos, TrainingCardStyle.WithImage, WorkoutType.None, ClassVideosCommand, "trainingVideos".ToLower()),
                new TrainingHomeItemModel(TrainingCardsEnum.StrengthTraining, AppRes.Strings.StrengthWorkouts, TrainingCardStyle.WithImage, WorkoutType.None, OpenStrengthCommand, "trainingWorkoutsImage".ToLower()),
                new TrainingHomeItemModel(TrainingCardsEnum.HearthRateTraining, AppRes.Strings.CardioWorkouts, TrainingCardStyle.WithImage, WorkoutType.None, OpenCardioCommand, "cardioImage".ToLower()),
                new TrainingHomeItemModel(TrainingCardsEnum.VideoTutorials, AppRes.Strings.VideoTutorials, TrainingCardStyle.WithImage, WorkoutType.None, VideoTutorialsCommand, "training_image".ToLower()),
            };
        }




        /// <summary>
        /// Every command property returns a new AlbevanAsyncCommand on each read, not a cached one.
        /// </summary>
        public ICommand OpenFavoriteCommand
        {
            get { return new AlbevanAsyncCommand(async () => await StartOpenWorkoutScreen<FavoriteWorkoutsViewModel>()); }
        }



        public ICommand OpenWorkoutHistoryCommand
        {
            get { return new AlbevanAsyncCommand(async () => await StartOpenWorkoutScreen<HistoricalWorkoutsViewModel>()); }
        }

        public ICommand OpenStrengthCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () =>
                {
                    // The subcategory timing covers the whole StartOpenWorkoutScreen call,
                    // including the Android delay, any download, the dialogs and the navigation.
                    Analytics.TrackTimedEventStart(AnalyticsUXRoute.WorkoutsSubcategory.Display());
                    await StartOpenWorkoutScreen<StrengthWorkoutSubtypeListViewModel>();
                    Analytics.TrackTimedEventEnd(AnalyticsUXRoute.WorkoutsSubcategory.Display());

                });
            }
        }




        public ICommand OpenCardioCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () =>
                {
                    Analytics.TrackTimedEventStart(AnalyticsUXRoute.WorkoutsSubcategory.Display());
                    await StartOpenWorkoutScreen<CardioWorkoutSubtypeListViewModel>();
                    Analytics.TrackTimedEventEnd(AnalyticsUXRoute.WorkoutsSubcategory.Display());

                });
            }
        }




        public ICommand VideoHistoryCommand
        {
            get { return new AlbevanAsyncCommand(async () => await OpenVideoRelatedPage<VideoHistoryViewModel>()); }
        }



        public ICommand VideoTutorialsCommand
        {
            get { return new AlbevanAsyncCommand(async () => await StartOpenWorkoutScreen<ExercisesViewModel>()); }
        }


        public ICommand ClassVideosCommand
        {
            get { return new AlbevanAsyncCommand(async () => await OpenVideoRelatedPage<VideoWorkoutSubtypeListViewModel>()); }
        }

        private async Task StartOpenWorkoutScreen<T>() where T : AlbevanViewModel
        {
            // The empty catch absorbs every exception from this flow, so the command ends without
            // navigation and without an error. This includes the NotSupportedException that
            // CheckCurrentStartedWorkout throws for an unhandled workout type.
            try
            {
                var token = TokensController.GetCToken("OpenWorkout");

                // The token is checked after each awaited step, so a cancellation during the delay
                // or the download stops the flow before any dialog or navigation.
                await DelayForAndroidAnimation();
                if (token.IsCancellationRequested) return;

                // ConfigureAwait(false) lets the rest of this method continue on whichever thread
                // completes the download, not on the captured context.
                var loadWorkouts = await DownloadWorkoutsIfNotExists(token).ConfigureAwait(false);
                if (token.IsCancellationRequested) return;

                // A Canceled result matches none of the branches below, so a cancelled download
                // ends the flow here silently.
                if (loadWorkouts == TrainingDataStateInfo.UpToDate)
                {
                    if (await CheckCurrentStartedWorkout())
                    {
                        await NavigationService.Navigate<T>();
                    }
                }
                else if (loadWorkouts == TrainingDataStateInfo.NotLoaded)
                {
                    // NotLoaded has no fallback: the screen opens only after a retry that
                    // succeeds.
                    if (await AlertDialogService.ShowConfirmationDialog(null, AppRes.Strings.PromptToRetryInitialSyncTrainingData, AppRes.Strings.Retry, AppRes.Strings.Return))
                    {
                        // Retry reruns the whole sequence, including the Android delay and a fresh
                        // state read. There is no limit on retries while the user keeps choosing
                        // Retry.
                        await StartOpenWorkoutScreen<T>();
                    }
                }
                else if (loadWorkouts == TrainingDataStateInfo.Expired)
                {
                    // Expired data can still be used: choosing Continue resolves any unfinished
                    // workout and then navigates to T.
                    if (await AlertDialogService.ShowConfirmationDialog(null, AppRes.Strings.PromptToRetryUpdateTrainingData, AppRes.Strings.Retry, AppRes.Strings.Continue))
                    {
                        await StartOpenWorkoutScreen<T>();
                    }
                    else if (await CheckCurrentStartedWorkout())
                    {
                        await NavigationService.Navigate<T>();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns UpToDate after a successful download. On failure it returns Canceled if the
        /// token was cancelled, otherwise the state read before the download, either NotLoaded or
        /// Expired. The blocking loader shown here is what lets OnBackPressed cancel.
        /// </summary>
        private async Task<TrainingDataStateInfo> DownloadWorkoutsIfNotExists(System.Threading.CancellationToken token)
        {
            // Example: the state is Expired and the download fails without cancellation, so this
            // returns Expired and the caller shows the Retry/Continue prompt.
            TrainingDataStateInfo trainingDataState = _workoutsDataManager.GetTrainingDataStateInfo();
            if (trainingDataState != TrainingDataStateInfo.UpToDate)
            {
                this.ShowBlockingLoaderWithMessage(true, "We have SO many workouts, it takes a little extra time to load. We'll get you sweating soon!");

                var isDownloaded = await _workoutsDataManager.DownloadDataDictionaryAsync(token);

                // The loader is hidden before the result is inspected, on both success and
                // failure, so any retry dialog appears without it.
                this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");

                if (!isDownloaded)
                {
                    if (token.IsCancellationRequested)
                    {
                        return TrainingDataStateInfo.Canceled;
                    }

                    return trainingDataState;
                }
                else
                {
                    return TrainingDataStateInfo.UpToDate;
                }

            }
            return trainingDataState;
        }

        /// <summary>
        /// Returns true when the caller may go on to its target screen: either no incomplete
        /// workout exists, or the user declined to continue it and it was cancelled. Returns false
        /// after taking the user into the resume flow, so the caller does not also open its own
        /// screen.
        /// </summary>
        private async Task<bool> CheckCurrentStartedWorkout()
        {
            var startedService = MvvmCross.Platform.Mvx.Resolve<IWorkoutStartedService>();
            startedService.InitializeServiceWithIncompleteWorkout();
            if (startedService.WorkoutType == WorkoutType.None)
            {
                return true;
            }

            var result = await startedService.GetContinueConfirmationAlert().Show();
            if (!result)
            {
                startedService.CancelCurrentWorkout();
                return true;
            }

            switch (startedService.WorkoutType)
            {
                case WorkoutType.Cardio:
                case WorkoutType.WithoutHR:
                    {
                        // The key is read once and reused for the rating update and the three
                        // session-closing calls below.
                        var workoutKey = startedService.WorkoutKey;
                        var cardioRecap =
                            await
                                NavigationService
                                    .Navigate<RateWorkoutViewModel, AlbevanViewModelParameter, RateStateInfoResult>(new AlbevanViewModelParameter());

                        // If the rating screen returns null, the rating is cast from 0 and the
                        // comment is null. The workout is still updated, closed and queued for
                        // upload.
                        _workoutsDataManager.UpdateCardioUserWorkout(workoutKey, (WorkoutRating)(cardioRecap?.Rating ?? 0), cardioRecap?.Comment);
                        _workoutsDataManager.DeleteActiveSessionState();
                        _workoutsDataManager.FinishZoneWorkoutSession(workoutKey);
                        _workoutsDataManager.AddWorkoutResultForUpload(workoutKey);

                        // The result of CreateParameters is cast here to the recap parameter type.
                        // The Strength branch casts the result of the same call to the tracking
                        // parameter type.
                        var parametr = (BaseWorkoutRecapViewModel.WorkoutParametrs)startedService.CreateParameters();
                        // Cardio opens CardioWorkoutRecapViewModel, and WithoutHR opens its
                        // WithoutHR counterpart.
                        if (startedService.WorkoutType == WorkoutType.Cardio)
                        {
                            await NavigationService.Navigate<CardioWorkoutRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(parametr);
                        }
                        else
                        {
                            await NavigationService.Navigate<CardioWorkoutWithoutHRRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(parametr);
                        }
                        break;
                    }
                case WorkoutType.Strength:
                    {
                        var param = (StrengthWorkoutTrackingExercisesViewModel.Parameters)startedService.CreateParameters();
                        // The tracking screen's result supplies the ExerciseId for the following
                        // ExerciseTrackingViewModel, which receives the same workout key.
                        var exerciseTracking = await NavigationService.Navigate<StrengthWorkoutTrackingExercisesViewModel, StrengthWorkoutTrackingExercisesViewModel.Parameters, StrengthWorkoutTrackingExercisesViewModel.Results>(param);
                        await NavigationService.Navigate<ExerciseTrackingViewModel, ExerciseTrackingViewModel.Parameters>(new ExerciseTrackingViewModel.Parameters
                        {
                            UserWorkoutKey = startedService.WorkoutKey,
                            ExerciseId = exerciseTracking.ExerciseId
                        });
                        break;
                    }
                default:
                    // Any other non-None type throws here, and the catch in StartOpenWorkoutScreen
                    // turns this into a silent no-op.
                    throw new NotSupportedException();
            }

            return false;
        }

        private async Task DelayForAndroidAnimation()
        {
            // Only Android waits 150 ms before continuing; other platforms go on at once.
            if (AppRes.Platform == PlatformType.Android)
            {
                await Task.Delay(150);
            }
        }

        /// <summary>
        /// While the blocking loader is up, back cancels every token from TokensController instead
        /// of closing, and returns false. Otherwise the view model closes itself and returns the
        /// result of the close.
        /// </summary>
        public override async Task<bool> OnBackPressed()
        {
            if (this.ShowBlockingLoader)
            {
                TokensController.CancelAllCTokens();
                return false;
            }

            return await NavigationService.Close(this);
        }

        private async Task OpenVideoRelatedPage<TViewModel>() where TViewModel : AlbevanViewModel
        {
            // Unlike the workout path, this path loads no training data and checks the token only
            // after a successful connection check.
            var token = TokensController.GetCToken("OpenVideo");

            await DelayForAndroidAnimation();

            if (await this.CheckConnection() == NetworkStatus.Success)
            {
                if (token.IsCancellationRequested)
                    return;

                await NavigationService.Navigate<TViewModel>();
            }
            else
            {
                // The failure prompt reuses the training-data retry text. Retry recurses with a
                // new connection check, and Return does nothing.
                if (await AlertDialogService.ShowConfirmationDialog(null, AppRes.Strings.PromptToRetryInitialSyncTrainingData, AppRes.Strings.Retry, AppRes.Strings.Return))
                {
                    await OpenVideoRelatedPage<TViewModel>();
                }
            }
        }


        public override void ScreenAppearing()
        {
            base.ScreenAppearing();
            // The training filter cache is cleared each time this tab appears.
            Modules.Workouts.ViewModels.Filters.TrainingFilterViewModel.ClearCache();
        }

    }
}
