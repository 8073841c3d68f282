/*
 * Declares the remote goal API. Goal sets are read without user identity, while every user goal
 * call takes an ssoid and a party id. Each call returns a ResponseWrapper; create, start-tracking
 * and track calls carry an untyped object payload, while delete and stop-tracking carry an HTTP
 * status code.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.GoalService.Dto.Request;
using CYRINO.GoalService.Dto.Response;


namespace CYRINO.Health.Core.Modules.Goals.Services.Interfaces
{
    public interface IGoalApiService
    {
        /// <summary>
        /// The goal set calls give the token no default, so callers must always pass one.
        /// </summary>
        Task<ResponseWrapper<List<GoalSetResponse>>> GetGoalSetListAsync(System.Threading.CancellationToken token);
        Task<ResponseWrapper<GoalSetResponse>> GetGoalSetDetailsAsync(Guid goalSetId, System.Threading.CancellationToken token);

        Task<ResponseWrapper<List<UserGoalResponse>>> GetUserGoalListAsync(string ssoid, int partyId, System.Threading.CancellationToken token = default);
        Task<ResponseWrapper<UserGoalResponse>> GetUserGoalAsync(string ssoid, int partyId, Guid userGoalId, System.Threading.CancellationToken token = default);
        Task<ResponseWrapper<object>> CreateUserGoalAsync(string ssoid, int partyId, UserGoalRequest data, System.Threading.CancellationToken token = default);
        Task<ResponseWrapper<System.Net.HttpStatusCode>> DeleteUserGoalAsync(string ssoid, int partyId, Guid userGoalId, System.Threading.CancellationToken token = default);
        /// <summary>
        /// Start and stop tracking take a nullable date, so a caller can pass null for it; among
        /// the user goal calls, only this one has no token default.
        /// </summary>
        Task<ResponseWrapper<object>> StartTrackUserGoalAsync(string ssoid, int partyId, Guid userGoalId, DateTimeOffset? date, System.Threading.CancellationToken token);
        Task<ResponseWrapper<System.Net.HttpStatusCode>> StopTrackUserGoalAsync(string ssoid, int partyId, Guid userGoalId, DateTimeOffset? date, System.Threading.CancellationToken token = default);
        Task<ResponseWrapper<object>> TrackUserGoalAsync(string ssoid, int partyId, UserGoalTrackingRequest data, System.Threading.CancellationToken token = default);
        /// <summary>
        /// Tracking history takes plain DateTime bounds, unlike the DateTimeOffset dates elsewhere
        /// in this interface.
        /// </summary>
        Task<ResponseWrapper<UserGoalResponse>> GetUserGoalTrackingHistoryAsync(string ssoid, int partyId, Guid userGoalId, DateTime startDate, DateTime endDate, System.Threading.CancellationToken token);


    }
}
