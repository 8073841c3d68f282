/*
 * Read-only description of one measurement: its name, type, instructions location, creation and
 * modification dates, and optional ordering.
 */
using CYRINO.ProgramService.Dto;
using System;

namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	public interface IMeasurementModel
	{
		string Name { get; }

		MeasurementType MeasurementType { get; }

		string MeasurementInstructionsLocation { get; }

		DateTime CreatedDate { get; }

		DateTime? ModifiedDate { get; }

		int? OrderBy { get; }
	}
}
