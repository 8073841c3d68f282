/*
 * Builds the endpoint URLs that the program module calls, as plain strings with no requests and no
 * stored state. Most methods append path segments to one base that adds "/prog-api/" to the mobile
 * API root; GetMobileConfigurationUrl uses a separate path under the same root. The user-scoped
 * URLs nest as party, then program, then status record, then goal or session content, so callers
 * must already hold every identifier further up that chain.
 */
namespace CYRINO.Health.Core.Modules.Programs
{
    using CYRINO.ProgramService.Dto;
    using System;

    /// <summary>
    /// Class ProgramAppSettings. This class cannot be inherited.
    /// </summary>
    public static class ProgramAppSettings
    {
        /// <summary>
        /// Evaluated on every access, so a change to the API root shows up in later URLs. The
        /// trailing slash lets each method add its segments without a leading slash.
        /// </summary>
        private static string BaseUrl { get => $"{AppSettings.MobileAzureApiUrl}/prog-api/"; }

        public static string GetProgramListUrl()
        {
            return $"{BaseUrl}program";
        }

        /// <summary>
        /// A Guid interpolates in its default form: lowercase hex with hyphens.
        /// </summary>
        public static string GetProgramSingleUrl(Guid programId)
        {
            return $"{BaseUrl}program/{programId}";
        }

        public static string GetProgramListWithPartyIdUrl(int partyId)
        {
            return $"{BaseUrl}program/party/{partyId}";
        }

        public static string GetMobileConfigurationUrl()
        {
            // Not under the "/prog-api/" base, so it does not follow BaseUrl.
            return $"{AppSettings.MobileAzureApiUrl}/mobileconfig/v1/MobileConfiguration/GetPrograms";
        }

        public static string PostSendProgramRegistrationEmail(Guid programId, int partyId)
        {
            return $"{BaseUrl}user/{partyId}/program/{programId}/sendregistrationemail";
        }

        public static string PostSaveMeasurementValue(int partyId, MeasurementType measurementType, decimal value)
        {
            // The comma-to-period Replace applies only to the interpolated relative part, not to
            // BaseUrl. Convert.ToInt32 turns the enum into its underlying number. Example: party
            // 7, a type with value 3, and 72.5 formatted as "72,5" under a comma-decimal culture
            // gives "user/7/measurement/3/72.5/".
            return BaseUrl + $"user/{partyId}/measurement/{Convert.ToInt32(measurementType)}/{value}/".Replace(",", ".");
        }

        public static string GetUserProgramStatusListUrl(Guid programId, int partyId)
        {
            return $"{BaseUrl}user/{partyId}/program/{programId}/status";
        }

        public static string GetUserProgramStatusUrl(Guid programId, int partyId, Guid userProgramStatusId)
        {
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}";
        }

        public static string PutUserProgramStatusUrl(Guid programId, int partyId, Guid userProgramStatusId, UserProgramStatus.UserProgramStates newStatus)
        {
            // The enum goes in by name text, while StartProgramUrl and CompleteProgramUrl put the
            // numbers 2 and 4 in the same segment.
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/{newStatus}";
        }

        public static string StartProgramUrl(int partyId, Guid programId, Guid userProgramStatusId)
        {
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/2";
        }

        public static string CompleteProgramUrl(int partyId, Guid programId, Guid userProgramStatusId)
        {
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/4";
        }

        public static string GetUserProgramGoalsUrl(Guid programId, int partyId, Guid userProgramStatusId)
        {
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/programGoal";
        }

        internal static string PostUserProgramGoalUrl(Guid programId, int partyId, Guid userProgramStatusId)
        {
            // Returns exactly the same string as GetUserProgramGoalsUrl and differs from it only
            // in name and visibility.
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/programGoal";
        }

        internal static string PutUserProgramGoalUrl(Guid programId, int partyId, Guid userProgramStatusId, Guid userProgramGoalId)
        {
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/programGoal/{userProgramGoalId}";
        }

        internal static string TrackUserProgramGoalUrl(Guid programId, int partyId, Guid userProgramStatusId, Guid userProgramGoalId, string result)
        {
            // The result text becomes the last path segment exactly as given.
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/programGoal/{userProgramGoalId}/track/{result}";
        }

        public static string GetUserSessionGroupGoalsUrl(Guid programId, int partyId, Guid userProgramStatusId, Guid sessionGroupId)
        {
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/sessionGroup/{sessionGroupId}/Goal";
        }

        internal static string PostUserSessionGroupGoalUrl(Guid programId, int partyId, Guid userProgramStatusId, Guid sessionGroupId)
        {
            // Identical to the string from GetUserSessionGroupGoalsUrl.
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/sessionGroup/{sessionGroupId}/Goal";
        }

        internal static string PutUserSessionGroupGoalUrl(Guid programId, int partyId, Guid userProgramStatusId, Guid sessionGroupId, Guid userSessionGroupGoalId)
        {
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/sessionGroup/{sessionGroupId}/Goal/{userSessionGroupGoalId}";
        }

        internal static string TrackUserSessionGroupGoalUrl(Guid programId, int partyId, Guid userProgramStatusId, Guid userSessionGroupGoalId, Guid sessionContentId, string result)
        {
            // Uses a "sessionGroupGoal" segment and leaves out the session group id, unlike the
            // other session group goal URLs.
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/sessionGroupGoal/{userSessionGroupGoalId}/sessionContent/{sessionContentId}/track/{result}";
        }

        public static string PostCompleteUserSessionContentUrl(Guid programId, int partyId, Guid userProgramStatusId, Guid sessionContentId)
        {
            // Uses a lowercase "sessioncontent" segment, while the goal URLs use "programGoal" and
            // "Goal".
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/sessioncontent/{sessionContentId}/complete";
        }

        public static string PostStartUserSessionContentUrl(Guid programId, int partyId, Guid userProgramStatusId, Guid sessionContentId)
        {
            // Matches the complete URL except for its final "start" segment.
            return $"{BaseUrl}user/{partyId}/program/{programId}/status/{userProgramStatusId}/sessioncontent/{sessionContentId}/start";
        }
    }
}
