/*
 * Holds string constants that name message types, screens and categories; the class has no fields
 * or methods besides these, so it is only read from.
 */
using MvvmCross.Platform;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Extensions;
using Newtonsoft.Json;
using CYRINO.Health.Core.Entity.DB;

namespace CYRINO.Health.Core.Modules.Login
{
    /// <summary>
    /// Message type, screen and category names; the values are compared as they stand, including
    /// the ones with spaces, and "Videos" and "Schedules" each appear twice on purpose.
    /// </summary>
    public sealed class AccountDataManager
    {
        /// <summary>
        /// Because these are const, each value is copied into calling code when it is compiled, so
        /// changing one requires rebuilding every assembly that uses it.
        /// </summary>
        public const string ProfileMessageType = "Profile";
        public const string LTBucksMessageType = "LTBucks";
        public const string VideosMessageType = "Videos";
        public const string AccountMessageType = "Account";
        public const string MemberAdvantageMessageType = "MemberAdvantage";
        public const string CoachMessageType = "Coach";
        public const string AdHocMessageType = "AdHoc";
        public const string MilestoneMessageType = "Milestone";
        public const string SchedulesMessageType = "Schedules";
        public const string StoreMessageType = "Store";
        public const string ExperienceLifeMessageType = "Experience Life";
        public const string ClubLocationsMessageType = "Club Locations";
        public const string LifeCafeMessageType = "LifeCafe";
        public const string TrainingScreen = "Training";
        public const string CardioCategory = "Cardio";
        public const string StrengthCategory = "Strength";
        public const string ExerciseCategory = "Exercise";
        /// <summary>
        /// VideoScreen equals VideosMessageType, and SchedulesScreen equals SchedulesMessageType,
        /// so comparing a string alone cannot tell a screen from a message type.
        /// </summary>
        public const string VideoScreen = "Videos";
        public const string SchedulesScreen = "Schedules";
        public const string ClassesCategory = "Classes";
        public const string FacilitiesCategory = "Facilities";
        public const string EventsCategory = "Events";
        public const string CampsCategory = "Camps";
    }
}
