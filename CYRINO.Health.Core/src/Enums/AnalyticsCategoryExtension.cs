/*
 * Maps each AnalyticsCategory value to a fixed English label through one switch extension method.
 * Every label is a constant string, so nothing here is localized, and values without their own
 * case fall back to the label used for Exception.
 */
namespace CYRINO.Health.Core.Enums
{
    public static class AnalyticsCategoryExtension
    {
        /// <summary>
        /// The result is chosen purely by matching the enum value. An enum member added later
        /// without its own case reports as "Exception" rather than failing, so each new category
        /// needs a case here.
        /// </summary>
        public static string Display(this AnalyticsCategory category)
        {
            switch (category)
            {
                case AnalyticsCategory.Login:
                    return "Login";
                case AnalyticsCategory.Membership:
                    return "Membership card screen views";
                case AnalyticsCategory.CustomSearch:
                    return "Custom search views";
                case AnalyticsCategory.CustomSearchFilter:
                    return "Custom search filters used";
                case AnalyticsCategory.CustomSearchExecute:
                    return "Custom searches executed";
                case AnalyticsCategory.CustomSearchSaved:
                    return "Custom searches were saved";
                case AnalyticsCategory.CustomSearchUpdated:
                    return "Custom searches were updated";
                case AnalyticsCategory.CallButton:
                    return "Call button clicks";
                case AnalyticsCategory.MapButton:
                    return "Map button clicks";
                case AnalyticsCategory.Exit:
                    return "Exit link clicks";
                case AnalyticsCategory.AddToCalendar:
                    return "Add event to calendar";
                case AnalyticsCategory.SocialShare:
                    return "Social share";
                case AnalyticsCategory.Exception:
                    return "Exception";
                case AnalyticsCategory.Profile:
                    return "Profile";
                case AnalyticsCategory.MakeFavorite:
                    return "Make favorite club";
                // Because this default shares the Exception label, an unmapped value, such as an
                // integer cast to the enum, looks the same in the output as a real Exception
                // entry.
                default:
                    return "Exception";
            }
        }
    }
}
