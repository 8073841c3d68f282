/*
 * Describes a program as a whole: its type, state, schedule, display and coaching settings, and
 * the child items it owns, such as goal sets, measurements, content, session groups, collections,
 * products, audiences and clubs. The constructor assigns a new identifier, sets progression to All
 * and status to Setup, stamps CreatedDate with local time and creates the child lists. A freshly
 * built program is therefore in Setup with empty collections. Child types such as SessionGroup and
 * ProgramContent also carry their own ProgramId field, separate from membership in these lists.
 */
using System;
using CYRINO.ProgramService.Dto.Utilities;
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto
{
    public class Program : IAuditInfo
    {
        /// <summary>
        /// Property initializers for Products, Audiences, Clubs and Collections run before this
        /// body, so no collection property on a new instance is null. FeatureToggle and
        /// ChallengeConfig are not created here and start null.
        /// </summary>
        public Program()
        {
            ProgramId = GuidComb.GenerateComb();
            // New programs default to All progression and Setup status. ProgramType, Platform and
            // DurationInterval are left at their enum's default value.
            ProgressionType = ProgramProgressions.All;
            Status = ProgramStates.Setup;
            CreatedDate = DateTime.Now;
            ProgramFocus = new List<Tag>();
            ProgramMeasurements = new List<ProgramMeasurement>();
            ProgramGoalSets = new List<ProgramGoalSet>();
            ProgramContent = new List<ProgramContent>();
            SessionGroups = new List<SessionGroup>();
            UserProgramStatus = new List<UserProgramStatus>();
        }

        public Guid ProgramId { get; set; }

        public ProgramTypes ProgramType { get; set; }

        public ProgramStates Status { get; set; }

        public ProgramProgressions ProgressionType { get; set; }

        public PlatformFilter Platform { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Nullable sort position, so code that sorts programs must decide where entries without a
        /// value go.
        /// </summary>
        public int? OrderBy { get; set; }

        public bool? IsFeatured { get; set; }

        #region Goal

        /// <summary>
        /// Goal count min
        /// </summary>
        public int? GoalCountMin { get; set; }
        /// <summary>
        /// Goal count max
        /// </summary>
        public int? GoalCountMax { get; set; }
        /// <summary>
        /// Goal allow user generated
        /// </summary>
        public bool? GoalAllowUserGenerated { get; set; }

        #endregion Goal

        #region UI

        public DurationInterval DurationInterval { get; set; }
        /// <summary>
        /// Counts units of DurationInterval. It is a non-nullable int, so it reads 0 until
        /// assigned.
        /// </summary>
        public int DurationValue { get; set; }
        public string Level { get; set; }

        #region Coaching

        /// <summary>
        /// Nullable flag, where null is distinct from false, so readers must decide how to treat an
        /// unset value. The coaching contact fields below are independent strings and are not
        /// checked against this flag.
        /// </summary>
        public bool? CoachingEnabled { get; set; }
        public string CoachingPhoneNumber { get; set; }
        public string CoachingEmail { get; set; }
        public string CoachingImageUrl { get; set; }
        public string CoachingName { get; set; }
        public string CoachingHeading { get; set; }
        public string CoachingText { get; set; }

        #endregion Coaching

        public string VideoUrl { get; set; }
        public string ImageUrl { get; set; }
        public string TileImageUrl { get; set; }
        public string SessionPanelImageUrl { get; set; }
        public string FaqUrl { get; set; }
        public string BlogUrl { get; set; }

        #endregion UI

        #region ProgramRunTime

        /// <summary>
        /// Run-time dates use DateTimeOffset and keep their offset, unlike CreatedDate and
        /// ModifiedDate, which are local DateTime values.
        /// </summary>
        public DateTimeOffset? StartDate { get; set; }
        public DateTimeOffset? InactiveDate { get; set; }
        public DateTimeOffset? EndDate { get; set; }
        public bool? AllowInAppRegistrationForIos { get; set; }
        public string RegistrationRequestEmailCode { get; set; }

        #endregion ProgramRunTime

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion

        #region Challenge
        /// <summary>
        /// ChallengeConfigId and the ChallengeConfig reference describe the same link but are
        /// separate properties, and setting one does not update the other.
        /// </summary>
        public Guid? ChallengeConfigId { get; set; }
        public virtual ChallengeConfig ChallengeConfig { get; set; }
        #endregion

        /// <summary>
        /// ProgramFocus holds Tag objects, so focus areas share the same tag model as content tags.
        /// </summary>
        public virtual ICollection<Tag> ProgramFocus { get; set; }
        public virtual ICollection<ProgramMeasurement> ProgramMeasurements { get; set; }
        public virtual ICollection<ProgramGoalSet> ProgramGoalSets { get; set; }
        public virtual ICollection<ProgramContent> ProgramContent { get; set; }
        public virtual ICollection<SessionGroup> SessionGroups { get; set; }
        public virtual ICollection<UserProgramStatus> UserProgramStatus { get; set; }
        public virtual ICollection<Product> Products { get; set; } = new List<Product>();
        public virtual ICollection<Audience> Audiences { get; set; } = new List<Audience>();
        public virtual ICollection<Club> Clubs { get; set; } = new List<Club>();
        public virtual ICollection<Collection> Collections { get; set; } = new List<Collection>();
        /// <summary>
        /// Not created by the constructor, so this is null until assigned.
        /// </summary>
        public virtual UIFeatureToggle FeatureToggle { get; set; }
        /// <summary>
        /// Version values are stored as plain strings. Nothing here parses or compares them, so how
        /// values such as 1.10 and 1.9 are ordered is left to the consumer.
        /// </summary>
        public string MinimumMobileAppVersion { get; set; }
        public bool? IsFreeProgram { get; set; }
        public string MinimumVisibleVersion { get; set; }
        public string MobileHomeScreenImageUrl { get; set; }
        public string MobileProgramNameSmall { get; set; }
        public string MobileMarketingText1 { get; set; }
        public string MobileMarketingText2 { get; set; }
    }
}
