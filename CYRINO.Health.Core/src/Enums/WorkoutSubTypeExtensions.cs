/*
 * Maps WorkoutSubType values to text in two separate tables. DisplayName gives one label per type,
 * and GetFilter gives the filter terms a type expands to. Because the tables are kept apart, a new
 * type has to be added to both. Their wording differs in places: Flexibility is filtered as
 * "Stretching & Flexibility" and CoreStrength as "Core".
 */
using System.Collections.Generic;

namespace CYRINO.Health.Core.Enums
{
    public static class WorkoutSubTypeExtensions
    {
        /// <summary>
        /// Unmapped members fall back to ToString(), so they show the C# member name, and an
        /// undefined cast value shows its number.
        /// </summary>
        public static string DisplayName(this WorkoutSubType type)
        {
            switch (type)
            {
                 case WorkoutSubType.BarreDance:
                    return "Barre & Dance";
                 case WorkoutSubType.Cardio:
                    return "Cardio";
                 case WorkoutSubType.Flexibility:
                    return "Flexibility";
                 case WorkoutSubType.Kickboxing:
                    return "Kickboxing";
                 case WorkoutSubType.Strength:
                    return "Strength";
                case WorkoutSubType.YogaPilates:
                    return "Yoga & Pilates";
                case WorkoutSubType.CoreStrength:
                    return "Core Strength";
                case WorkoutSubType.LowerBody:
                    return "Lower Body";
                case WorkoutSubType.TotalBody:
                    return "Total Body";
                case WorkoutSubType.UpperBody:
                    return "Upper Body";
                case WorkoutSubType.ManualEntry:
                    return "Manual Entry";
                case WorkoutSubType.WithHRTracking:
                    return "With HR Tracking";
                case WorkoutSubType.WithoutHRTracking:
                    return "Without HR Tracking";
                case WorkoutSubType.CardioStrength:
                    return "Cardio & Strength";
                default:
                    return type.ToString();
            }
        }

        /// <summary>
        /// Builds a new list on each call. Combined types expand to several terms, e.g. YogaPilates
        /// gives [Yoga, Pilates]. ManualEntry, WithHRTracking, WithoutHRTracking and any unlisted
        /// value give an empty list, never null.
        /// </summary>
        public static List<string> GetFilter(this WorkoutSubType status)
        {
            var result = new List<string>();

            switch (status)
            {
                case WorkoutSubType.BarreDance:
                    // The order of the Add calls sets the list order, so Barre comes before Dance.
                    result.Add("Barre");
                    result.Add("Dance");
                    break;
                case WorkoutSubType.Cardio:
                    result.Add("Cardio");
                    break;
                case WorkoutSubType.Flexibility:
                    // This filter term differs from the display label "Flexibility".
                    result.Add("Stretching & Flexibility");
                    break;
                case WorkoutSubType.Kickboxing:
                    result.Add("Kickboxing");
                    break;
                case WorkoutSubType.Strength:
                    result.Add("Strength");
                    break;
                case WorkoutSubType.YogaPilates:
                    result.Add("Yoga");
                    result.Add("Pilates");
                    break;
                case WorkoutSubType.CoreStrength:
                    // Filtered as "Core" alone, not as the display label "Core Strength".
                    result.Add("Core");
                    break;
                case WorkoutSubType.LowerBody:
                    result.Add("Lower Body");
                    break;
                case WorkoutSubType.TotalBody:
                    result.Add("Total Body");
                    break;
                case WorkoutSubType.UpperBody:
                    result.Add("Upper Body");
                    break;
                case WorkoutSubType.CardioStrength:
                    result.Add("Cardio & Strength");
                    break;
            }
            return result;
        }
    }
}
