/*
 * Carries what is needed to create a program: its name, its type, and a value-plus-interval
 * duration for each of the session group, session and session content levels.
 */
using CYRINO.ProgramService.Dto.Utilities;
using System;

namespace CYRINO.ProgramService.Dto.Admin
{
	public class CreateProgramRequest
	{
		public CreateProgramRequest()
		{
			// Each new instance gets its identifier from GuidComb.GenerateComb, so callers need
			// not supply one; a setter call made after construction replaces it.
			this.ProgramId = GuidComb.GenerateComb();
		}
		public Guid ProgramId { get; set; }
		public string Name { get; set; }
		public ProgramTypes ProgramType { get; set; }
		public int SessionGroupDurationValue { get; set; }
		public DurationInterval SessionGroupDurationInterval { get; set; }
		public int SessionDurationValue { get; set; }
		public DurationInterval SessionDurationInterval { get; set; }
		public int SessionContentDurationValue { get; set; }
		public DurationInterval SessionContentDurationInterval { get; set; }
	}
}
