/*
 * Lists the workout filter kinds, each with a display name read by GetName and a serialized value
 * read by GetMember.
 */
using System.Runtime.Serialization;

namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
    
    public enum WorkoutFilter
    {
        
        [EnumName("None")]
        [EnumMember(Value = "None")]
        None = 0,

        [EnumName("Category")]
        [EnumMember(Value= "Category")]
        Category = 1,

        [EnumName("Difficulty")]
        [EnumMember(Value = "Difficulty")]
        Difficulty = 2,

        [EnumName("Duration")]
        [EnumMember(Value = "Duration")]
        Duration = 3,

        [EnumName("Equipment")]
        [EnumMember(Value = "Equipment")]
        Equipment = 4,

        /// <summary>
        /// Both lookups give "Muscle Group" here rather than the identifier text "MuscleGroup".
        /// </summary>
        [EnumName("Muscle Group")]
        [EnumMember(Value ="Muscle Group")]
        MuscleGroup = 5,

        [EnumName("Target Area")]
        [EnumMember(Value ="Muscle Group")]
        TargetArea = 6,

        [EnumName("Type")]
        [EnumMember(Value ="Type")]
        Type = 7,

        /// <summary>
        /// The two strings differ here: GetName returns "No equipment necessary" while GetMember
        /// returns "No equipment flag".
        /// </summary>
        [EnumName("No equipment necessary")]
        [EnumMember(Value = "No equipment flag")]
        NoEquipment = 8
    }
}
