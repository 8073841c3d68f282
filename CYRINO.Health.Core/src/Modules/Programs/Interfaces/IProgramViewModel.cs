/*
 * Obsolete contract that pairs a program id with a user program status id.
 */
using CYRINO.Health.Core.Enums;
using System;

namespace CYRINO.Health.Core.Modules.Programs.Interfaces
{
	[Obsolete]
	public interface IProgramViewModel
	{
		Guid ProgramId { get; set; }
		Guid UserProgramStatusId { get; set; }
	}
}
