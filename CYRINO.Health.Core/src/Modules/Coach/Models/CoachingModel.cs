/*
 * Works out which coaching scheduler state to show the current member by combining the membership
 * service's cached coaching status with consultation data from the scheduler data manager.
 * GetCoachingState refreshes that status from the server when none is cached or a refresh is
 * forced, then calls the private consultation lookup. That lookup makes no network call when the
 * member's local activity flags already mark a consultation as completed. GetCoachingStateMode
 * then decides the final mode, and it overrides the scheduler result when coaching is disabled or
 * no sessions were bought. Results and failures return in wrappers that carry a network status,
 * and cancellation is reported as RequestCanceled.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;
using CYRINO.Health.Core.Modules.Coach.ViewModels;
using CYRINO.Health.Core.Services.Membership;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Coach.Models
{
    public class CoachingModel
    {
        private readonly ICoachSchedulerDataManager _coachSchedulerDataManager;
        private readonly IMembershipService _membershipService;
        private const int CoachingExpirationPeriodMinutes = 5;

        /// <summary>
        /// True when the member has no coaching status or its UpdatedDate is more than five minutes
        /// before now in UTC; for example, an update 6 minutes ago gives 6 &gt; 5 and counts as
        /// expired, while exactly 5 minutes does not.
        /// </summary>
        public bool CoachingExpired => _membershipService.CurrentMember?.CoachingStatus == null || (DateTime.UtcNow - _membershipService.CurrentMember.CoachingStatus.UpdatedDate).TotalMinutes > CoachingExpirationPeriodMinutes;

        public CoachingModel(ICoachSchedulerDataManager coachSchedulerDataManager, IMembershipService membershipService)
        {
            _coachSchedulerDataManager = coachSchedulerDataManager;
            _membershipService = membershipService;
        }

        /// <summary>
        /// Cancellation is checked after each awaited step, so a cancelled token yields
        /// RequestCanceled even when the awaited call finished; any failed step returns its own
        /// status with no result.
        /// </summary>
        public async Task<ResponseWrapper<CoachingViewModel.CoachingState>> GetCoachingState(bool forceFromServer,
            CancellationToken token)
        {
            var coaching = _membershipService.CurrentMember.CoachingStatus;
            var isNeedToShowToastMessage = false;

            // The server is called only when no status is cached or forceFromServer is set;
            // otherwise the cached status is used unchanged.
            if (coaching == null || forceFromServer)
            {
                var updateCoachResponse = await _membershipService.UpdateCurrentMemberCoachingInformationAsync().ConfigureAwait(false);

                if (token.IsCancellationRequested)
                {
                    return new ResponseWrapper<CoachingViewModel.CoachingState>(NetworkStatus.RequestCanceled);
                }

                if (!updateCoachResponse.Success)
                {
                    return new ResponseWrapper<CoachingViewModel.CoachingState>(updateCoachResponse.Status);
                }

                coaching = updateCoachResponse.Result;
                // A server refresh also turns on the completion check in the consultation lookup,
                // which costs one more scheduler call; with a cached status that check is skipped.
                isNeedToShowToastMessage = true;
            }

            // The member is read from the service again here, after any refresh above.
            var memberConsInfo = await GetCoachConsultationState(_membershipService.CurrentMember, isNeedToShowToastMessage, token).ConfigureAwait(false);

            if (token.IsCancellationRequested)
            {
                return new ResponseWrapper<CoachingViewModel.CoachingState>(NetworkStatus.RequestCanceled);
            }

            if (!memberConsInfo.Success)
            {
                return new ResponseWrapper<CoachingViewModel.CoachingState>(memberConsInfo.Status);
            }

            var consumerConsInfo = memberConsInfo.Result;

            var result = new CoachingViewModel.CoachingState
            {
                Mode = GetCoachingStateMode(coaching, consumerConsInfo),

                IsNeedToShowToastMessage = false,
                CoachingStatus = coaching,
                ConsInfo = consumerConsInfo.PendingConsultations?.FirstOrDefault()
            };

            return new ResponseWrapper<CoachingViewModel.CoachingState>(NetworkStatus.Success, result);
        }

        private CoachSchedulerState GetCoachingStateMode(ICoachingStatus coaching,
            MemberConsultationStateInfo memberConsInfo)
        {
            // Coaching that is turned off, or fewer than one purchased session, always gives
            // ConsultsNotAvailable even when the scheduler reports a booking; otherwise the
            // scheduler's state passes through.
            if (!coaching.CoachingEnabled || coaching.SessionsPurchased < 1)
            {
                return CoachSchedulerState.ConsultsNotAvailable;
            }

            return memberConsInfo.SchedulerState;
        }

        private async Task<SchedulerResponseWrapper<MemberConsultationStateInfo>> GetCoachConsultationState(IMember member,
            bool checkForComplete,
            CancellationToken token = new CancellationToken())
        {
            // This check comes first so that no scheduler call is made once completion has been
            // recorded locally.
            if (member.LocalState.ActivityStates.HasFlag(MemberActivityState.CoachConsultationCompleted))
            {
                return new SchedulerResponseWrapper<MemberConsultationStateInfo>(
                    NetworkStatus.Success,
                    new MemberConsultationStateInfo
                    {
                        SchedulerState = CoachSchedulerState.ConsultComplete
                    });
            }

            var coachConsInfo = await _coachSchedulerDataManager
                .GetAttendeeEventsAsync(member.MembershipId, token)
                .ConfigureAwait(false);

            if (!coachConsInfo.Success)
            {
                return new SchedulerResponseWrapper<MemberConsultationStateInfo>(coachConsInfo.Status);
            }

            var consumerConsInfo = coachConsInfo.Result;
            var consumerConsState = GetCoachConsultationState(consumerConsInfo);
            var result = new MemberConsultationStateInfo
            {
                SchedulerState = consumerConsState,
                PendingConsultations = new ReadOnlyCollection<ReservationRegistrationResponse>(consumerConsInfo)
            };

            // A scheduled consultation returns at once and skips the cancellation check and the
            // completion check below.
            if (result.SchedulerState == CoachSchedulerState.ConsultScheduled)
            {
                return new SchedulerResponseWrapper<MemberConsultationStateInfo>(
                    NetworkStatus.Success, result);
            }

            if (token.IsCancellationRequested)
            {
                return new SchedulerResponseWrapper<MemberConsultationStateInfo>(NetworkStatus.RequestCanceled);
            }

            if (checkForComplete)
            {
                var consultCompleteResponse =
                    await _coachSchedulerDataManager.HasCompletedCoachingConsultationAsync(token).ConfigureAwait(false);

                if (!consultCompleteResponse.Success)
                {
                    return new SchedulerResponseWrapper<MemberConsultationStateInfo>(consultCompleteResponse.Status);
                }

                if (consultCompleteResponse.Result)
                {
                    // Storing the flag locally means later calls return ConsultComplete from the
                    // first branch without asking the scheduler.
                    _membershipService.SaveMemberActivityState(MemberActivityState.CoachConsultationCompleted,
                        member.PartyId);

                    return new SchedulerResponseWrapper<MemberConsultationStateInfo>(
                        NetworkStatus.Success,
                        new MemberConsultationStateInfo
                        {
                            SchedulerState = CoachSchedulerState.ConsultComplete
                        });
                }
            }

            // Reached when nothing is scheduled and the completion check was either skipped or
            // returned false; the state is NoConsults with the fetched list attached.
            return new SchedulerResponseWrapper<MemberConsultationStateInfo>(NetworkStatus.Success, result);
        }

        private CoachSchedulerState GetCoachConsultationState(IEnumerable<ReservationRegistrationResponse> consultations)
        {
            // Counts as scheduled only when some entry has the status text "completed" and a start
            // later than the current time; an empty sequence gives NoConsults.
            if (!consultations.Any(x => x.Status == "completed" && x.Start > DateTimeOffset.Now))
            {
                return CoachSchedulerState.NoConsults;
            }
            return CoachSchedulerState.ConsultScheduled;
        }

        public async Task<SchedulerResponseWrapper<bool>> RemoveBookingAsync(string bookingId, CancellationToken token = new CancellationToken())
        {
            // Reduces the manager's response to a bool: true on success, otherwise false with the
            // manager's status kept so callers can tell why it failed.
            var response = await _coachSchedulerDataManager.RemoveBookingAsync(bookingId, token);

            if (response.Success)
            {
                return new SchedulerResponseWrapper<bool>(NetworkStatus.Success, true);
            }

            return new SchedulerResponseWrapper<bool>(response.Status, false);
        }

    }
}
