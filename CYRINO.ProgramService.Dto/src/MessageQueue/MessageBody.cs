/*
 * Describes a queued message: the API that sent it, the action it requests, and the user and
 * program it concerns.
 */
using System;

namespace CYRINO.ProgramService.Dto.MessageQueue
{
    /// <summary>
    /// Both enums are unnumbered, so ProgramApi and RebuildUpsCache are zero and are the defaults.
    /// </summary>
    public enum MessageSource
    {
        ProgramApi,
        HealthAssessmentApi
    }

    public enum MessageAction
    {
        RebuildUpsCache,
        ProcessHealthAssessment,
        UpdateUserProfileMetaData,
        RebuildUserCache
    }

    public class MessageBody
    {
        public MessageSource Source { get; set; }

        public MessageAction Action { get; set; }

        public string Ssoid { get; set; }

        public int PartyId { get; set; }

        /// <summary>
        /// Both identifiers are nullable, so a message can be sent without either one.
        /// </summary>
        public Guid? ProgramId { get; set; }

        public Guid? UserProgramStatusId { get; set; }
    }
}
