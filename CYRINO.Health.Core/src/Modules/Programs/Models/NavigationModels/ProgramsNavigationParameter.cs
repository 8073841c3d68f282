/*
 * Navigation parameter holding a program id and an optional user program status id; the
 * parameterless constructor is the one Json.NET uses to deserialize it.
 */
using System;
using Newtonsoft.Json;

using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Models.NavigationModels
{
	public class ProgramsNavigationParameter : AlbevanViewModelParameter
	{
		public Guid ProgramId { get; set; }
		public Guid UserProgramStatusId { get; set; }

		[JsonConstructor]
		public ProgramsNavigationParameter()
		{
		}

		/// <summary>
		/// Leaves UserProgramStatusId as Guid.Empty when only the program is known.
		/// </summary>
		public ProgramsNavigationParameter(Guid programId) : this (programId, Guid.Empty) { }

		public ProgramsNavigationParameter(Guid programId, Guid userProgramStatusId)
		{
			ProgramId = programId;
			UserProgramStatusId = userProgramStatusId;
		}
	}
}
