/*
 * Converts between ZoneType values, their "Zone N" and "zone N" text forms, and the zone colors
 * from AppRes.ColorGuide. GetName produces the lowercase form, which GetZoneTypeEnumByName parses
 * back in any casing. Input that matches nothing gives ZoneType.None, an empty string or Gray10.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Enums
{
    public static class ZoneTypeExtensions{
        /// <summary>
        /// Instance methods take precedence over extension methods, so a plain type.ToString() call
        /// uses Enum.ToString and never reaches this method. It only runs when called explicitly as
        /// ZoneTypeExtensions.ToString(type).
        /// </summary>
        public static string ToString(this ZoneType type)
        {
            switch (type)
            {
                case ZoneType.First:
                    return "Zone 1";
                case ZoneType.Second:
                    return "Zone 2";
                case ZoneType.Third:
                    return "Zone 3";
                case ZoneType.Fourth:
                    return "Zone 4";
                case ZoneType.Fifth:
                    return "Zone 5";
                default:
                    return string.Empty;
            }
        }

        public static string GetName(this ZoneType type)
        {
            switch (type)
            {
                case ZoneType.First:
                    return "zone 1";
                case ZoneType.Second:
                    return "zone 2";
                case ZoneType.Third:
                    return "zone 3";
                case ZoneType.Fourth:
                    return "zone 4";
                case ZoneType.Fifth:
                    return "zone 5";
                default:
                    return string.Empty;
            }
        }

        public static ZoneType GetZoneTypeEnumByName(this string type)
        {
            // Null input stays null through ?., matches no case and returns None. Lowercasing lets
            // "Zone 3" and "ZONE 3" both map to Third.
            switch (type?.ToLower())
            {
                case "zone 1":
                    return ZoneType.First;
                case "zone 2":
                    return ZoneType.Second;
                case "zone 3":
                    return ZoneType.Third;
                case "zone 4":
                    return ZoneType.Fourth;
                case "zone 5":
                    return ZoneType.Fifth;
        default:
            return ZoneType.None;
            }
        }

        /// <summary>
        /// Compares a raw integer against the underlying values of the five zones, so any other
        /// number gets the neutral Gray10 color.
        /// </summary>
        public static XColor GetZoneColor(this int value)
        {
            switch (value) {
    case (int)ZoneType.First:
        return AppRes.ColorGuide.Zone1;
    case (int)ZoneType.Second:
        return AppRes.ColorGuide.Zone2;
    case (int)ZoneType.Third:
        return AppRes.ColorGuide.Zone3;
    case (int)ZoneType.Fourth:
        return AppRes.ColorGuide.Zone4;
    case (int)ZoneType.Fifth:
        return AppRes.ColorGuide.Zone5;
    default:
        return AppRes.ColorGuide.Gray10;
            }
        }
    }
}
