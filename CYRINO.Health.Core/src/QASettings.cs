/*
 * Holds process-wide, settable QA switches and values, grouped into support, retry, cardio and
 * rating regions. Nullable members stay null until assigned, and Services reads
 * AppSettings.AppConfiguration on each access.
 */
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core
{
    public static class QASettings
    {
        /// <summary>
        /// Expression-bodied, so it reflects any later change to AppSettings.AppConfiguration
        /// rather than a value captured at startup.
        /// </summary>
        public static Configurations Services => AppSettings.AppConfiguration;

        /// <summary>
        /// The configuration whose services are mocked: the QA services switch sets Dev.
        /// </summary>
        public static class ServicesType
        {
            public const Configurations Mock = Configurations.Dev;
        }

        #region QA Support
        public static bool IsMockLocationsOn { get; set; }

        public static bool IsMockMessagesOn { get; set; }

        public static bool IsMockCoachingOn { get; set; }

        public static bool IsMockRatingRequestOn { get; set; }

        /// <summary>
        /// Nullable, so an unset value (null) stays distinct from every AuthorizationStatus value.
        /// </summary>
        public static AuthorizationStatus? MockAuthStatus { get; set; }

        public static bool? IsMockInActiveMemberSet { get; set; }

        public static bool? IsMockHasNotHealthAssessmentSet { get; set; }
        #endregion

        #region Retry
        public static NetworkStatus? MockNetworkStatus { get; set; }
        #endregion

        #region Cardio
        public static bool IsCardioHeartRateOn { get; set; }

        public static bool IsMockCardioDurationOn { get; set; }

        public static bool IsMockCardioProfileOn { get; set; }

        /// <summary>
        /// Defaults are a duration of 2 and a heart rate range of 60 to 200; nothing here keeps
        /// MinCardioHR below MaxCardioHR.
        /// </summary>
        public static int CardioDuration { get; set; } = 2;

        public static int MinCardioHR { get; set; } = 60;

        public static int MaxCardioHR { get; set; } = 200;
        #endregion

        #region Rating
        /// <summary>
        /// MinLaunches defaults to 9, while MockAppCurrentBuild starts at 0 like every int here
        /// without an initializer.
        /// </summary>
        public static int MinLaunches { get; set; } = 9;

        public static bool IsMockRatingServiceEnabled { get; set; }

        public static int MockAppCurrentBuild { get; set; }
        #endregion
    }
}
