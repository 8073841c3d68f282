/*
 * Reads the display and value text attached to enum members through DisplayAttribute and
 * EnumValueAttribute, and maps text back to enum values. Each string accessor finds the member's
 * field by the value's name through reflection. When the attribute is absent it returns an empty
 * string.
 */
using System;
using System.Linq;
using System.Reflection;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Helpers
{
    public static class EnumHelper
    {
        public static string Display(this Enum type)
        {
            return type.GetCustomAttribute<DisplayAttribute>()?.Name ?? "";
        }

        public static string DisplayExternal(this Enum type)
        {
            return type.GetCustomAttribute<DisplayAttribute>()?.ExternalId ?? "";
        }

        public static string ToStringUi(this Enum type)
        {
            return type.GetCustomAttribute<EnumValueAttribute>()?.ValueUi ?? "";
        }

        public static string ToStringApi(this Enum type)
        {
            return type.GetCustomAttribute<EnumValueAttribute>()?.ValueApi ?? "";
        }

        public static string ToStringParse(this Enum type)
        {
            return type.GetCustomAttribute<EnumValueAttribute>()?.ValueParse ?? "";
        }

        public static TEnum[] GetValues<TEnum>()
        {
            return (TEnum[])Enum.GetValues(typeof(TEnum));
        }

        /// <summary>
        /// Each value's ValueParse text is compared exactly. With no match, FirstOrDefault gives
        /// default(TEnum), the value 0. TEnum must be an enum type for Enum.GetValues and the array
        /// cast.
        /// </summary>
        public static TEnum ParseUsingAttribute<TEnum>(string toParse)
        {
            return GetValues<TEnum>().FirstOrDefault(value => (value as Enum)?.ToStringParse() == toParse);
        }

        public static ZoneType GetZoneType(string name)
        {
            // Lower-casing makes the match case-insensitive, so "Zone 3" and "ZONE 3" both give
            // Third. Any other text, including extra spaces, gives None.
            switch (name.ToLower())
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

        private static TAttr GetCustomAttribute<TAttr>(this Enum type) where TAttr : Attribute
        {
            // The field is looked up by the value's ToString name, so only a value equal to one
            // declared member has a field to read.
            return type.GetType().GetTypeInfo()
                .GetDeclaredField(type.ToString())
                .GetCustomAttribute<TAttr>();
        }
    }
}
