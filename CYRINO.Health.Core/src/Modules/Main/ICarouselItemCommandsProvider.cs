/*
 * Supplies carousel commands: one opens a program by id, optionally with a user program status id
 * and an expected status, and two properties give the health assessment and program list commands.
 */
using System;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.ProgramService.Dto;
using static CYRINO.ProgramService.Dto.UserProgramStatus;

namespace CYRINO.Health.Core.Modules.Main
{
    public interface ICarouselItemCommandsProvider
    {
        System.Windows.Input.ICommand GetOpenProgramCommand(Guid programId, Guid? userProgramStatusId, UserProgramStates? expectedStatus);
        System.Windows.Input.ICommand TakeHealthAssesmentCommand { get; }
        System.Windows.Input.ICommand OpenProgramsListCommand { get; }
    }
}
