/*
 * Extends the program info contract with feature toggles, session groups, measurements and
 * collections. It also offers a lookup for one session content by id and another for all content
 * of a given type.
 */
using System;
using System.Collections.Generic;

using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	public interface IProgramDetailsModel : IProgramInfoModel
	{
		FeatureToggleModel FeatureToggle { get; }

		List<SessionGroupModel> SessionGroups { get; }

		List<MeasurementModel> Measurements { get; }

		List<CollectionModel> Collections { get; }

		bool HasProgressOverview { get; }

		SessionContentModel FindSessionContent(Guid sessionContentId);

		List<SessionContentModel> FindProgramSessionContent(ContentType contentType);
	}
}
