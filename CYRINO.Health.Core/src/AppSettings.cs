using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core
{
    /// <summary>
    /// Service addresses, keys and app values. Every address hangs off one base address, read from
    /// CYRINO_API_BASE (default http://127.0.0.1:5080); the configuration is read from
    /// CYRINO_APP_CONFIGURATION (Prod, QA or Dev; default Prod).
    /// </summary>
    public static class AppSettings
    {
        public static string BaseAddress { get; } = (System.Environment.GetEnvironmentVariable("CYRINO_API_BASE") ?? "http://127.0.0.1:5080").TrimEnd('/');

        public static Configurations AppConfiguration { get; set; } =
            Enum.TryParse(System.Environment.GetEnvironmentVariable("CYRINO_APP_CONFIGURATION"), true, out Configurations configuration)
                ? configuration
                : Configurations.Prod;

        /// <summary>
        /// Set by the platform setup from the installed package.
        /// </summary>
        public static string AppVersion { get; set; } = "1.0.0";

        public static string AppName { get; } = "PelvaVan Health";

        /// <summary>
        /// Set when the user signs out, so the start screen knows it follows a logout.
        /// </summary>
        public static bool LogOut { get; set; }

        #region Services
        public static string MobileAzureApiUrl => BaseAddress;

        public static string BaseGoalUrlAzure => BaseAddress + "/goals";

        public static string BaseTrainingUrlAzure => BaseAddress + "/training";

        public static string Basevalrerixurl => BaseAddress;

        public static string HealthAssessmentApiUrl => BaseAddress;

        /// <summary>
        /// {0} is NotificationId, {1} the member id.
        /// </summary>
        public static string NotificationUrl => BaseAddress + "/notifications/{0}/members/{1}";

        public static string NotificationId { get; } = "health";

        public static string MediaBaseUrlThumbnail => BaseAddress + "/media/thumbnails";

        public static string MediaBaseUrlPhoto => BaseAddress + "/media/photos";
        #endregion

        #region Keys
        /// <summary>
        /// Subscription keys the services check, one per service family.
        /// </summary>
        public static string MobileAzureKey { get; } = "local-mobile-key";

        public static string TrainingAPIKey { get; } = "local-training-key";

        public static string ProgramApiKey { get; } = "local-program-key";

        public static string GoogleMapApiKey { get; } = "local-maps-key";

        public static string AppCenterAndroidKey { get; } = "local-appcenter-key";

        /// <summary>
        /// The Cast default media receiver.
        /// </summary>
        public static string ChromeCastPlayerId { get; } = "CC1AD845";
        #endregion

        #region Web pages
        public static string CreateB2BAccountURL => BaseAddress + "/web/create-account";

        public static string AccountLink => BaseAddress + "/web/account";

        public static string ResetPasswordLink => BaseAddress + "/web/reset-password";

        public static string GuestPolicyUrl => BaseAddress + "/web/guest-policy";

        public static string FormStackUrl => BaseAddress + "/web/forms";

        /// <summary>
        /// {0} is the SSO id, {1} the party id.
        /// </summary>
        public static string ShopCallsUrl => BaseAddress + "/web/shop-calls?ssoid={0}&partyid={1}";

        public static string DayPassesBuyMoreUrl => BaseAddress + "/web/day-passes/buy?ssoid={0}&partyid={1}";

        /// <summary>
        /// {0} is the SSO id.
        /// </summary>
        public static string DayPassesHistoryUrl => BaseAddress + "/web/day-passes/history?ssoid={0}";

        public static string ClubVisitsUrl => BaseAddress + "/web/club-visits?ssoid={0}";
        #endregion

        /// <summary>
        /// The health assessment form the app asks for.
        /// </summary>
        public static int FormId { get; } = 1;

        /// <summary>
        /// A profile is configured when it has one zone per heart-rate zone.
        /// </summary>
        public static int MetabolicProfileConfiguredZonesCount => Constants.ZONES_COUNT;

        /// <summary>
        /// Clubs farther than this are not listed; the QA settings widen it.
        /// </summary>
        public static int MaxDistanceForClub { get; set; } = 25;

        /// <summary>
        /// Provinces and territories of Canada by code; their members see kilometres.
        /// </summary>
        public static Dictionary<string, string> StatesOfCanada { get; } = new Dictionary<string, string>
        {
            { "AB", "Alberta" }, { "BC", "British Columbia" }, { "MB", "Manitoba" }, { "NB", "New Brunswick" },
            { "NL", "Newfoundland and Labrador" }, { "NS", "Nova Scotia" }, { "NT", "Northwest Territories" },
            { "NU", "Nunavut" }, { "ON", "Ontario" }, { "PE", "Prince Edward Island" }, { "QC", "Quebec" },
            { "SK", "Saskatchewan" }, { "YT", "Yukon" }
        };
    }
}
