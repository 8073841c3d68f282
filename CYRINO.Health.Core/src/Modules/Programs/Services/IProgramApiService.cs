/*
 * Asynchronous contract for the remote program service. It reads program lists, details, user
 * statuses and goals, and sends start, completion, goal, content and measurement updates. Every
 * call returns a ResponseWrapper, and the write calls other than the measurement call use object
 * as the payload type. Most calls take the user's ssoid and party id. Several write calls take a
 * retry count that defaults to 1.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.ProgramService.Dto;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Programs.Services
{
	public interface IProgramApiService
	{
		Task<ResponseWrapper<List<Program>>> GetAllPrograms(CancellationToken token);

		Task<ResponseWrapper<List<Program>>> GetAllProgramsWithUserStatusAsync(string ssoid, int partyId);

		Task<ResponseWrapper<Program>> GetProgramDetails(string ssoid, Guid programId, CancellationToken token);

		Task<ResponseWrapper<UserProgramStatus>> GetUserProgramStatusDetails(string ssoid, Guid programId, int partyId, Guid userProgramStatusId, CancellationToken token);

		Task<ResponseWrapper<List<UserProgramStatus>>> GetUserProgramStatusList(string ssoid, Guid programId, int partyId, CancellationToken token);

		Task<ResponseWrapper<List<UserProgramGoal>>> GetUserProgramGoals(string ssoid, Guid programId, int partyId, Guid userProgramStatusId);

		/// <summary>
		/// Starting and completing a program take neither a token nor a retry count, so these calls
		/// cannot be cancelled through this interface.
		/// </summary>
		Task<ResponseWrapper<object>> StartProgram(string ssoid, int partyId, Guid programId, Guid userProgramStatusId);
		Task<ResponseWrapper<object>> CompleteProgram(string ssoid, int partyId, Guid programId, Guid userProgramStatusId);

		Task<ResponseWrapper<object>> AddUserProgramGoal(string ssoid, int partyId, Guid programId, Guid userProgramStatusId, UserProgramGoalRequest userProgramGoal, CancellationToken token, int maxRetries = 1);
		Task<ResponseWrapper<object>> UpdateUserProgramGoal(string ssoid, int partyId, Guid programId, Guid userProgramStatusId, UserProgramGoalRequest userProgramGoal, CancellationToken token, int maxRetries = 1);
		Task<ResponseWrapper<object>> TrackUserProgramGoal(string ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid userProgramGoalId, string result, CancellationToken token, int maxRetries = 1);

		Task<ResponseWrapper<object>> AddUserSessionGroupGoal(string ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid sessionGroupId, UserSessionGroupGoalRequest userSessionGroupGoal, CancellationToken token, int maxRetries = 1);

		/// <summary>
		/// Of all the goal writes, only this session group goal update lacks a token and a retry
		/// count.
		/// </summary>
		Task<ResponseWrapper<object>> UpdateUserSessionGroupGoal(string ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid sessionGroupId, Guid userSessionGroupGoalId, UserSessionGroupGoalRequest userSessionGroupGoal);
		Task<ResponseWrapper<object>> TrackUserSessionGroupGoal(string ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid userSessionGroupGoalId, Guid sessionContentId, string result, CancellationToken token, int maxRetries = 1);

		Task<ResponseWrapper<object>> StartUserSessionContent(string ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid sessionContentId, CancellationToken token, int maxRetries = 1);
		/// <summary>
		/// Content completion takes an optional data payload in place of a retry count.
		/// </summary>
		Task<ResponseWrapper<object>> CompleteUserSessionContent(string ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid sessionContentId, CancellationToken token, object data = null);

		/// <summary>
		/// The measurement call is not tied to a program or status id, and it sends a decimal value
		/// for the given measurement type.
		/// </summary>
		Task<ResponseWrapper<UserMeasure>> AddUserMeasurementAsync(string ssoid, int partyId, MeasurementType measurementType, decimal value, object data, CancellationToken token, int maxRetries = 1);

		/// <summary>
		/// Returns DTOs from a separate mobile configuration namespace rather than the program
		/// service DTOs.
		/// </summary>
		Task<ResponseWrapper<List<ALBEVAN.MobileConfiguration.DTO.Program>>> GetMobileProgramsConfigurationAsync(CancellationToken token);
	}
}
