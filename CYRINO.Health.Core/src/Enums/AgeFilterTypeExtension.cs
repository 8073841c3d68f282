/*
 * Helpers for AgeFilterType: one picks a default filter, and the other turns each value into a
 * label with its age range.
 */
using System;
using System.Linq;

namespace CYRINO.Health.Core.Enums
{
    public static class AgeFilterTypeExtension
    {
        public static AgeFilterType FindAgeFilter()
        {
            // Enum.GetValues orders members by value, compared as unsigned numbers. The result is
            // therefore the first member in that order, or default if the enum has no members.
            var list = Enum.GetValues(typeof(AgeFilterType))
                .Cast<AgeFilterType>()
                .ToList();

            return list.FirstOrDefault();
        }

        /// <summary>
        /// Each label stands alone, so Adults (18+) and Seniors (55+) overlap. Any unlisted value,
        /// including a cast integer, returns an empty string rather than the member name.
        /// </summary>
        public static string DisplayFull(this AgeFilterType ageFilterType)
        {
            switch (ageFilterType)
            {
                case AgeFilterType.Kids_3M:
                    return "Kids (3 months - 3 years)";
                case AgeFilterType.Kids_3Y:
                    return "Kids (3 - 6 years)";
                case AgeFilterType.Kids_6Y:
                    return "Kids (6 - 12 years)";
                case AgeFilterType.Youth:
                    return "Youth (12 - 18 years)";
                case AgeFilterType.Adults:
                    return "Adults (18+)";
                case AgeFilterType.Seniors:
                    return "Seniors (55+)";
                default:
                    return string.Empty;
            }
        }
    }
}
