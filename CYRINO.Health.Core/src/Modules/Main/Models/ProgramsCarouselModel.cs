/*
 * Builds the home-screen programs carousel as one observable collection whose contents are
 * replaced in place, so a bound view sees every later refresh. GetCarouselItemsAsync first makes
 * sure the program tile cache is ready within five seconds. It then either builds tiles from the
 * member's user programs or shows a single fallback tile. After a successful build it starts two
 * unawaited background jobs. One prepares status data for in-progress tiles. The other re-fetches
 * the member up to four times and rebuilds the tiles when the member's programs have changed.
 */
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.ProgramsCarousel;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using static CYRINO.ProgramService.Dto.UserProgramStatus;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Main.Models
{
    public class ProgramsCarouselModel
    {
        /// <summary>
        /// Upper limit for preparing the tile cache, used both on the first load and on background
        /// refreshes.
        /// </summary>
        private const int MaxTimeToPrepareCacheInMs = 5000;
        private readonly IProgramsManager _programsManager;
        private readonly IMembershipService _membershipService;

        /// <summary>
        /// Every public method returns this same instance, so callers keep one reference across
        /// refreshes.
        /// </summary>
        private MvxObservableCollection<BaseHomeCarouselItemViewModel> Items { get; } =
            new MvxObservableCollection<BaseHomeCarouselItemViewModel>();

        public ProgramsCarouselModel(IProgramsManager programsManager, IMembershipService membershipService)
        {
            _programsManager = programsManager;
            _membershipService = membershipService;
        }

        public async Task<MvxObservableCollection<BaseHomeCarouselItemViewModel>> GetCarouselItemsAsync(
            ICarouselItemCommandsProvider provider,
            CancellationToken token,
            CancellationToken backgroundUpdateToken)
        {
            var member = _membershipService.CurrentMember;
            // Throws before touching Items when no member is signed in.
            if (member == null)
            {
                throw new InvalidOperationException("Operation is not available for Unauthorized user. " +
                                                    "ProgramsCaruselModel.GetCaruselItemsAsync");
            }
            var userProgramsManager = _programsManager.CurrentUserProgramsManager;

            var networkStatus = await EnsureProgramsCarouselCachePreparedAsync(token);
            // Checked after cache preparation, so a load cancelled during that step leaves Items
            // unchanged.
            token.ThrowIfCancellationRequested();

            // Only a successful cache step shows program tiles and starts background work.
            // Otherwise one fallback tile is shown: the retry tile for members who completed the
            // health assessment, and the assessment prompt for those who have not.
            if (networkStatus == NetworkStatus.Success)
            {
                var carouselItems = GetCarouselItems(member, userProgramsManager, provider);

                UpdateObservableSource(carouselItems);
                // The background jobs get their own token, so they can be cancelled independently
                // of the foreground load.
                RunBackgroundUpdates(member, userProgramsManager, provider, backgroundUpdateToken);
            }
            else if(member.HealthAssessmentCompleted)
            {
                UpdateObservableSource(new UnableToLoadItemViewModel { ButtonCommand = provider.OpenProgramsListCommand });
            }
            else
            {
                UpdateObservableSource(new TakeHealthAssesmentCarouselItemViewModel {
                    ButtonCommand = provider.TakeHealthAssesmentCommand});
            }

            return Items;
        }

        /// <summary>
        /// Replaces the carousel with the single retry tile that opens the programs list.
        /// </summary>
        public MvxObservableCollection<BaseHomeCarouselItemViewModel> GetUnableToLoadItem(ICarouselItemCommandsProvider provider)
        {
            UpdateObservableSource(new UnableToLoadItemViewModel
            {
                ButtonCommand = provider.OpenProgramsListCommand
            });

            return Items;
        }

        /// <summary>
        /// Reports Success without any work when the cache is already prepared. A timeout is turned
        /// into NotReachable; other exceptions propagate to the caller.
        /// </summary>
        private async Task<NetworkStatus> EnsureProgramsCarouselCachePreparedAsync(CancellationToken token)
        {
            var status = NetworkStatus.Success;

            if (!_programsManager.IsHomePrepared)
            {
                try
                {
                    status = await TaskHelper.WithTimeout(_programsManager.PrepareProgramsHomeTilesCacheAsync(),
                        MaxTimeToPrepareCacheInMs, token);
                }
                catch (TimeoutException)
                {
                    return NetworkStatus.NotReachable;
                }
            }

            return status;
        }

        /// <summary>
        /// Tile order is the assessment prompt first when the assessment is incomplete, then
        /// program tiles, then a view-more tile. With no program tiles, a member who completed the
        /// assessment gets a retry tile instead, and one who has not gets only the prompt.
        /// </summary>
        private List<BaseHomeCarouselItemViewModel> GetCarouselItems(IMember member,
            IUserProgramsManager userProgramsManager,
            ICarouselItemCommandsProvider provider)
        {
            var carouselItems = new List<BaseHomeCarouselItemViewModel>();
            if (!member.HealthAssessmentCompleted)
            {
                var hraTile = new TakeHealthAssesmentCarouselItemViewModel
                {
                    ButtonCommand = provider.TakeHealthAssesmentCommand
                };
                carouselItems.Add(hraTile);
            }

            var itemsToDisplay = member.UserPrograms;
            var programsItems = GetProgramsItems(userProgramsManager, provider, itemsToDisplay);
            if (programsItems.Any())
            {
                carouselItems.AddRange(programsItems);
                var viewMoreItem = new ViewMoreCarouselItemViewModel { ButtonCommand = provider.OpenProgramsListCommand };
                carouselItems.Add(viewMoreItem);
            }
            else if(member.HealthAssessmentCompleted)
            {
                carouselItems.Add(new UnableToLoadItemViewModel { ButtonCommand = provider.OpenProgramsListCommand} );
            }

            return new List<BaseHomeCarouselItemViewModel>(carouselItems);
        }

        private List<BaseHomeCarouselItemViewModel> GetProgramsItems(IUserProgramsManager userProgramsManager,
            ICarouselItemCommandsProvider provider, IEnumerable<IUserProgram> itemToDisplay)
        {
            var resultItems = new List<BaseHomeCarouselItemViewModel>();
            foreach (var userProgram in itemToDisplay)
            {
                var programHomeInfo = _programsManager.GetProgramHomeTileInfo(userProgram.ProgramId);
                // A program whose tile info is not in the cache gets no tile.
                if (programHomeInfo == null)
                {
                    continue;
                }

                var programStatusDataManager = userProgramsManager.GetProgramStatusDataManager(
                    userProgram.UserProgramStatusId, userProgram.ProgramId);
                // Short-circuit: when status data still needs preparing, GetStatusDetails is not
                // called and the program is treated as not completed. A program whose prepared
                // status is Completed gets no tile.
                if (programStatusDataManager.NeedsToBePrepared(null) ||
                    programStatusDataManager.GetStatusDetails(null).CurrentStatus != ProgramStatus.Completed)
                {
                    // If we don't have status data, then we will just consider that it is NotStarted, but
                    // have no details - doesn't matter what to display, since it will be refreshed in BackgroundThread.
                    var currentState = userProgram.Status.ToProgramStatus();
                    // The tile type follows the user program's own status. For example, Started
                    // with PercentComplete 40 gives an in-progress tile and Started at 0 gives a
                    // started tile. Enrolled or Purchased give a not-started tile, and any other
                    // status adds nothing.
                    if (currentState == ProgramStatus.Started)
                    {
                        if (userProgram.PercentComplete > 0)
                        {
                            var inProgressItem = new InProgressCarouselItemViewModel(
                                                        userProgram, programHomeInfo)
                            {
                                ButtonCommand = provider.GetOpenProgramCommand(userProgram.ProgramId,
                                                    userProgram.UserProgramStatusId, userProgram.Status)
                            };
                            resultItems.Add(inProgressItem);
                        }
                        else
                        {
                            resultItems.Add(new StartedCaurouselItemViewModel(userProgram, programHomeInfo)
                            {
                                ButtonCommand = provider.GetOpenProgramCommand(userProgram.ProgramId,
                                                    userProgram.UserProgramStatusId, userProgram.Status)
                            });
                        }
                    }
                    else if (currentState == ProgramStatus.Enrolled ||
                             currentState == ProgramStatus.Purchased)
                    {
                        resultItems.Add(new NotStartedCaurouselItemViewModel(programHomeInfo)
                        {
                            ButtonCommand = provider.GetOpenProgramCommand(userProgram.ProgramId,
                                                userProgram.UserProgramStatusId, userProgram.Status)
                        });
                    }
                }
            }
            return resultItems;
        }

        private void RunBackgroundUpdates(IMember member, 
            IUserProgramsManager userProgramsManager, 
            ICarouselItemCommandsProvider provider, CancellationToken token)
        {
            // Neither task is awaited, so GetCarouselItemsAsync returns while they run; the status
            // refresh works on a snapshot of the in-progress tiles present at this moment.
            TaskHelper.RunNotAwaited(RefreshProgramStatusDetails(userProgramsManager, token));
            TaskHelper.RunNotAwaited(RefreshItemsFromUserProfileWithRetryAsync(member, userProgramsManager, provider, token));
        }

        /// <summary>
        /// Runs on the thread pool, preparing status data one tile at a time and stopping between
        /// tiles when the token is cancelled. The token is also passed to Task.Run, so an already
        /// cancelled token keeps the work from starting.
        /// </summary>
        private Task RefreshProgramStatusDetails(IUserProgramsManager userProgramsManager, CancellationToken token)
        {
            var programsInProgressItems = Items.OfType<InProgressCarouselItemViewModel>().ToList();

            var refreshItemsTask = Task.Run(async () =>
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                foreach (var item in programsInProgressItems)
                {
                    // The returned status is not checked, so a failed preparation just moves on to
                    // the next tile.
                    await LoadStatusDetailsForItem(userProgramsManager, item);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }
            }, token);

            return refreshItemsTask;
        }

        /// <summary>
        /// Prepares status data only when needed, without the carousel's token, and returns the
        /// failure status or Success.
        /// </summary>
        private async Task<NetworkStatus> LoadStatusDetailsForItem(IUserProgramsManager userProgramsManager, InProgressCarouselItemViewModel itemViewModel)
        {
            var statusDataManager = userProgramsManager.GetProgramStatusDataManager(itemViewModel.UserProgram.UserProgramStatusId,
                                                                                    itemViewModel.ProgramInfo.ProgramId);
            if (statusDataManager.NeedsToBePrepared(null))
            {
                var result = await statusDataManager.PrepareProgramAsync(null, CancellationToken.None);
                if (!result.Success)
                {
                    return result.Status;
                }
            }
            return NetworkStatus.Success;
        }

        private async Task RefreshItemsFromUserProfileWithRetryAsync(IMember member, IUserProgramsManager userProgramsManager, 
            ICarouselItemCommandsProvider provider, CancellationToken token)
        {
            // Allows up to four attempts, with a ten-second wait after each unsuccessful one. For
            // example, four unsuccessful attempts spend about 40 seconds waiting before giving up.
            const int MaxRetryCounter = 4;
            const int RetryDelayInMs = 10 * 1000;
            var retryCounter = 0;
            do
            {
                try
                {
                    var success = await RefreshItemsFromUserProfileAsync(member, userProgramsManager, provider, token);
                    if (success)
                    {
                        break;
                    }
                    await Task.Delay(RetryDelayInMs, token);
                    
                }
                catch (OperationCanceledException)
                {
                    // Cancellation, whether from the token check or the delay, ends the retries
                    // quietly; other exceptions end the task.
                    break;
                }
            } while (++retryCounter < MaxRetryCounter);
        }

        private async Task<bool> RefreshItemsFromUserProfileAsync(IMember member, IUserProgramsManager userProgramsManager, 
            ICarouselItemCommandsProvider provider, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // The member refresh starts at once and runs alongside the optional tile cache
            // refresh.
            var refreshMemberTask = _membershipService.RefreshCurrentMemberAsync();

            if (_programsManager.IsHomeInfoExpired)
            {
                var refreshProgramsTask = TaskHelper.WithTimeout(_programsManager.PrepareProgramsHomeTilesCacheAsync(),
                                                          MaxTimeToPrepareCacheInMs, token);
                try
                {
                    // A cache timeout is swallowed so the member result can still be used.
                    await Task.WhenAll(refreshProgramsTask, refreshMemberTask);
                }
                catch (TimeoutException)
                {
                }
            }
            // Completes immediately if WhenAll already awaited it; when the cache is fresh, this
            // is the only await.
            var result = await refreshMemberTask;

            if (!result.Success)
            {
                return false;
            }

            token.ThrowIfCancellationRequested();
            // Tiles are rebuilt only when the fetched programs modification date is newer than
            // that of the member captured at load. An unchanged date returns false, so the retry
            // loop tries again.
            if (result.Result.UserProgramsModifiedDate > member.UserProgramsModifiedDate)
            {
                // Reads CurrentMember again instead of using the member captured at load.
                var carouselItems = GetCarouselItems(_membershipService.CurrentMember, userProgramsManager, provider);
                UpdateObservableSource(carouselItems);
                return true;
            }
            return false;
        }

        private void UpdateObservableSource(IEnumerable<BaseHomeCarouselItemViewModel> items)
        {
            // ReplaceWith swaps the contents, not the instance, so anything bound to Items keeps
            // its binding.
            Items.ReplaceWith(items);
        }

        /// <summary>
        /// Wraps a single tile in a list so one-tile states go through the same replacement.
        /// </summary>
        private void UpdateObservableSource(BaseHomeCarouselItemViewModel item)
        {
            UpdateObservableSource(new List<BaseHomeCarouselItemViewModel> { item });
        }
    }
}
