/*
 * Exposes one of a member's programs as read-only values: the program, its status id and state,
 * and how much is complete.
 */
using System;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Services.Membership
{
    public interface IUserProgram
    {
        Guid ProgramId { get; }

        Guid UserProgramStatusId { get; }

        UserProgramStatus.UserProgramStates Status { get; }

        /// <summary>
        /// Given as a whole-number percentage.
        /// </summary>
        int PercentComplete { get; }
    }
}
