/*
 * Describes a kind of workout session: its enum value, display name, a per-type MaxSpeed figure
 * and whether a map may be used. GetByType is the single table of these values, and the string
 * constructor parses an enum name and then copies a GetByType result field by field. Each
 * GetByType call returns a new instance, so changing one model never affects another. Types
 * without their own case still get a model whose name starts with "UNKNOWN".
 */
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class WorkoutSessionTypeModel
    {
        public WorkoutSessionType SessionType { get; set; }

        public decimal MaxSpeed { get; set; }

        public string Name { get; set; }

        public bool MapUsingAllowed { get; set; }

        public string IconUrl { get; set; }

        /// <summary>
        /// The parameterless constructor gives the Generic name, zero speed and no map, but leaves
        /// SessionType at the enum's default value. GetByType builds every result through this
        /// constructor and then overwrites these fields.
        /// </summary>
        public WorkoutSessionTypeModel()
        {
            Name = WorkoutSessionType.Generic.ToString();
            MaxSpeed = 0;
            MapUsingAllowed = false;
        }

        /// <summary>
        /// Parses a type name. On success SessionType, Name, MaxSpeed and MapUsingAllowed are copied
        /// from the lookup. On failure SessionType keeps its default value and Name is set to Generic.
        /// </summary>
        public WorkoutSessionTypeModel(string type)
        {
            WorkoutSessionType sessionType;
            // Enum.TryParse here is case-sensitive and also accepts numeric text. For example, "5"
            // parses even if no member has the value 5, and GetByType then returns the "UNKNOWN 5"
            // model. A null or unmatched string takes the else branch.
            if (System.Enum.TryParse(type, out sessionType))
            {
                var model = GetByType(sessionType);
                SessionType = model.SessionType;
                Name = model.Name;
                MaxSpeed = model.MaxSpeed;
                MapUsingAllowed = model.MapUsingAllowed;
            }
            else
            {
                Name = WorkoutSessionType.Generic.ToString();
                MaxSpeed = 0;
                MapUsingAllowed = false;
            }
        }

        /// <summary>
        /// Each case sets only MaxSpeed, Name and MapUsingAllowed. Running and Rowing get 20,
        /// Elliptical 30, Cycling 70, and all others 0. The map is allowed only for Running,
        /// Cycling, Elliptical, Rowing and Walking.
        /// </summary>
        public static WorkoutSessionTypeModel GetByType(WorkoutSessionType type)
        {
            WorkoutSessionTypeModel result;

            switch (type)
            {
                case WorkoutSessionType.Generic:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 0,
                        Name = type.ToString(),
                        MapUsingAllowed = false
                    };
                    break;

                case WorkoutSessionType.Running:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 20m,
                        Name = type.ToString(),
                        MapUsingAllowed = true
                    };
                    break;

                case WorkoutSessionType.Cycling:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 70m,
                        Name = type.ToString(),
                        MapUsingAllowed = true
                    };
                    break;

                case WorkoutSessionType.Elliptical:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 30m,
                        Name = type.ToString(),
                        MapUsingAllowed = true
                    };
                    break;

                case WorkoutSessionType.Rowing:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 20m,
                        Name = type.ToString(),
                        MapUsingAllowed = true
                    };
                    break;

                case WorkoutSessionType.Basketball:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 0,
                        Name = type.ToString(),
                        MapUsingAllowed = false
                    };
                    break;

                case WorkoutSessionType.Soccer:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 0,
                        Name = type.ToString(),
                        MapUsingAllowed = false
                    };
                    break;

                case WorkoutSessionType.Tennis:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 0,
                        Name = type.ToString(),
                        MapUsingAllowed = false
                    };
                    break;

                // Walking is the only case that allows the map while keeping MaxSpeed at 0.
                case WorkoutSessionType.Walking:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 0,
                        Name = type.ToString(),
                        MapUsingAllowed = true
                    };
                    break;

                case WorkoutSessionType.Training:
                    result = new WorkoutSessionTypeModel()
                    {
                        MaxSpeed = 0,
                        Name = type.ToString(),
                        MapUsingAllowed = false
                    };
                    break;

                case WorkoutSessionType.Stairs:
                    result = new WorkoutSessionTypeModel()
                    {
                        MaxSpeed = 0,
                        Name = type.ToString(),
                        MapUsingAllowed = false
                    };
                    break;


                // This is reached for values with no case of their own. ToString gives the member
                // name if the value is defined, or otherwise its number, for example "UNKNOWN 42".
                default:

                    result = new WorkoutSessionTypeModel
                    {
                        MaxSpeed = 0,
                        Name = "UNKNOWN " + type.ToString(),
                        MapUsingAllowed = false
                    };
                    break;
            }

            // The object initializers above never set SessionType, so it is assigned once here for
            // every branch. Without this line, every result would report the enum's default type.
            result.SessionType = type;

            return result;
        }
    }
}
