  /*
   * Labels an analytics route with [PROD] under the Prod configuration and [QA] under any other,
   * followed by EnumHelper's display text.
   */
  namespace CYRINO.Health.Core.Enums
{
    public static class AnalyticsUXRouteExtension
    {
        public static string Display(this AnalyticsUXRoute route)
        {
            var displayName = (AppSettings.AppConfiguration == Configurations.Prod ? "[PROD]" : "[QA]");

            return $"{displayName} {Helpers.EnumHelper.Display(route)}";
        }
    }
}
