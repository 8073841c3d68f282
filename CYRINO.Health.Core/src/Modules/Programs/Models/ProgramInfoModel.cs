/*
 * Holds a read-only summary of a program, filled by one of two constructors. One maps the service
 * DTO Program and the other maps the stored DBProgram. Both copy the same fields but differ in a
 * few sources: where the image URLs come from, whether dates are converted to UTC, which tag
 * collection is read and the name of the minimum app version property. Every property is get-only
 * and is set once during construction. Callers see the same shape whichever source was used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Extensions;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    /// <summary>
    /// Derived details models call the DBProgram constructor through their own base call.
    /// </summary>
    internal class ProgramInfoModel : IProgramInfoModel
    {
        public Guid ProgramId { get; }
        public ProgramStates State { get; }
        public ProgramTypes ProgramType { get; }
        public string ImageUrl { get; }
        public DateTime? CreatedDate { get; }
        public DateTime? ModifiedDate { get; }
        public string Name { get; }
        public string Description { get; }
        public string VideoPreviewImageUrl { get; }
        public string VideoUrl { get; }
        public ProgramProgressions ProgressionType { get; }
        public bool? AllowInAppRegistrationForIos { get; }
        public DateTime? InactiveDate { get;}
        public DateTime? StartDate { get; }
        public string BlogUrl { get; }
        public string FaqUrl { get; }
        public string TileImageUrl { get; }
        public string CoachingText { get; }
        public string CoachingHeading { get; }
        public string CoachingName { get; }
        public string CoachingImageUrl { get; }
        public string CoachingEmail { get; }
        public string CoachingPhoneNumber { get; }
        /// <summary>
        /// CoachingEnabled and IsCoachingEnabled are both set from the source's CoachingEnabled,
        /// with null treated as false, so the two always agree.
        /// </summary>
        public bool CoachingEnabled { get; }
        public string Level { get; }
        public bool? GoalAllowUserGenerated { get; }
        public int? GoalCountMax { get; }
        public int? GoalCountMin { get; }
        public bool? IsFeatured { get; }
        public bool IsCoachingEnabled { get; }
        public string SessionPanelImageUrl { get; }
        /// <summary>
        /// DurationValue is read together with DurationInterval; the number has no unit without it.
        /// </summary>
        public int DurationValue { get; }
        public DurationInterval DurationInterval { get; }
        public string MinimumAppVersion { get; }
        /// <summary>
        /// Never null after construction: a missing source tag collection yields an empty list.
        /// </summary>
        public List<TagModel> Tags { get; }

        /// <summary>
        /// Maps from the service DTO, whose dates are converted to UTC DateTime values.
        /// </summary>
        public ProgramInfoModel(Program program)
        {
            ProgramId = program.ProgramId;
            TileImageUrl = program.TileImageUrl;
            ProgramId = program.ProgramId;
            ImageUrl = program.ImageUrl;
            // In this mapping the preview image takes the DTO's ImageUrl, so ImageUrl and
            // VideoPreviewImageUrl hold the same value.
            VideoPreviewImageUrl = program.ImageUrl;
            CreatedDate = program.CreatedDate;
            ModifiedDate = program.ModifiedDate;
            ProgramType = program.ProgramType;
            State = program.Status;
            ProgressionType = program.ProgressionType;
            Name = program.Name;
            Description = program.Description;
            IsFeatured = program.IsFeatured;
            GoalCountMin = program.GoalCountMin;
            GoalCountMax = program.GoalCountMax;
            GoalAllowUserGenerated = program.GoalAllowUserGenerated;
            DurationValue = program.DurationValue;
            DurationInterval = program.DurationInterval;
            Level = program.Level;
            // A null CoachingEnabled on the DTO becomes false.
            CoachingEnabled = program.CoachingEnabled ?? false;
            CoachingPhoneNumber = program.CoachingPhoneNumber;
            CoachingEmail = program.CoachingEmail;
            CoachingImageUrl = program.CoachingImageUrl;
            CoachingName = program.CoachingName;
            CoachingHeading = program.CoachingHeading;
            CoachingText = program.CoachingText;
            VideoUrl = program.VideoUrl;
            TileImageUrl = program.TileImageUrl;
            FaqUrl = program.FaqUrl;
            BlogUrl = program.BlogUrl;
            // UtcDateTime shifts the offset value to UTC, so 10:00 at +02:00 is stored as 08:00
            // with Kind Utc; a null source stays null.
            StartDate = program.StartDate?.UtcDateTime;
            InactiveDate = program.InactiveDate?.UtcDateTime;
            AllowInAppRegistrationForIos = program.AllowInAppRegistrationForIos;
            IsCoachingEnabled = program.CoachingEnabled ?? false;
            SessionPanelImageUrl = program?.SessionPanelImageUrl;
            ProgressionType = program.ProgressionType;
            // The DTO names this MinimumMobileAppVersion; it is exposed as MinimumAppVersion.
            MinimumAppVersion = program.MinimumMobileAppVersion;
            // Tags come from the DTO's ProgramFocus entries, and only each entry's TagValue is
            // kept.
            Tags = program.ProgramFocus == null ? new List<TagModel>() : program.ProgramFocus.Select(t => new TagModel(t.TagValue)).ToList();
        }

        /// <summary>
        /// Maps from the stored entity. Here both ImageUrl and VideoPreviewImageUrl take the
        /// entity's VideoPreviewImageUrl.
        /// </summary>
        public ProgramInfoModel(DBProgram program)
        {
            ProgramId = program.ProgramId;
            TileImageUrl = program.TileImageUrl;
            ProgramId = program.ProgramId;
            ImageUrl = program.VideoPreviewImageUrl;
            VideoPreviewImageUrl = program.VideoPreviewImageUrl;
            CreatedDate = program.CreatedDate;
            ModifiedDate = program.ModifiedDate;
            ProgramType = program.ProgramType;
            State = program.Status;
            ProgressionType = program.ProgressionType;
            Name = program.Name;
            Description = program.Description;
            IsFeatured = program.IsFeatured;
            GoalCountMin = program.GoalCountMin;
            GoalCountMax = program.GoalCountMax;
            GoalAllowUserGenerated = program.GoalAllowUserGenerated;
            DurationValue = program.DurationValue;
            DurationInterval = program.DurationInterval;
            Level = program.Level;
            CoachingEnabled = program.CoachingEnabled ?? false;
            CoachingPhoneNumber = program.CoachingPhoneNumber;
            CoachingEmail = program.CoachingEmail;
            CoachingImageUrl = program.CoachingImageUrl;
            CoachingName = program.CoachingName;
            CoachingHeading = program.CoachingHeading;
            CoachingText = program.CoachingText;
            VideoUrl = program.VideoUrl;
            TileImageUrl = program.TileImageUrl;
            FaqUrl = program.FaqUrl;
            BlogUrl = program.BlogUrl;
            // Stored dates are copied as they are, with no UTC conversion, unlike the DTO
            // constructor.
            StartDate = program.StartDate;
            InactiveDate = program.InactiveDate;
            AllowInAppRegistrationForIos = program.AllowInAppRegistrationForIos;
            IsCoachingEnabled = program.CoachingEnabled ?? false;
            SessionPanelImageUrl = program?.SessionPanelImageUrl;
            ProgressionType = program.ProgressionType;
            MinimumAppVersion = program.MinimumAppVersion;
            // Tags come from ProgramTags in this mapping; a null collection again yields an empty
            // list.
            Tags = program.ProgramTags == null ? new List<TagModel>() : program.ProgramTags.Select(t => new TagModel(t.TagValue)).ToList(); 
        }
    }
}
