/*
 * Holds two app-wide, settable primary colors in static properties, which HealthSettings.Init
 * assigns at startup.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core
{
    public static class ColorSettings
    {
        public static XColor PrimaryColor { get; set; }
        public static XColor PrimaryPressedColor { get; set; }
    }
}
