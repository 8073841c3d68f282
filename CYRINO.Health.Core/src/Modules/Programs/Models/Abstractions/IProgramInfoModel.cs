/*
 * Read-only contract that describes a program as a whole. It covers identity, state and type,
 * display texts and media URLs, progression type, activity dates, coaching details and flags, goal
 * limits, duration, minimum app version and tags. Every member is get-only, so no consumer can
 * change a program through this interface.
 */
using CYRINO.ProgramService.Dto;
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	public interface IProgramInfoModel
	{
		Guid ProgramId { get; }

		ProgramStates State { get; }

		ProgramTypes ProgramType { get; }

		string ImageUrl { get; }

		DateTime? CreatedDate { get; }

		DateTime? ModifiedDate { get; }

		string Name { get; }

		string Description { get; }

		string VideoPreviewImageUrl { get; }

		string VideoUrl { get; }

		ProgramProgressions ProgressionType { get; }

		bool? AllowInAppRegistrationForIos { get; }

		DateTime? InactiveDate { get; }

		DateTime? StartDate { get; }

		string BlogUrl { get; }

		string FaqUrl { get; }

		string TileImageUrl { get; }

		string CoachingText { get; }

		string CoachingHeading { get; }

		string CoachingName { get; }

		string CoachingImageUrl { get; }

		string CoachingEmail { get; }

		string CoachingPhoneNumber { get; }

		bool CoachingEnabled { get; }

		string Level { get; }

		bool? GoalAllowUserGenerated { get; }

		int? GoalCountMax { get; }

		int? GoalCountMin { get; }
		bool? IsFeatured { get; }

		bool IsCoachingEnabled { get; }
		string SessionPanelImageUrl { get; }

		int DurationValue { get; }

		DurationInterval DurationInterval { get; }

		/// <summary>
		/// The version is held as a string, so any comparison with the running app's version is
		/// left to the caller.
		/// </summary>
		string MinimumAppVersion { get; }

		List<TagModel> Tags { get; }
	}
}
