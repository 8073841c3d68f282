/*
 * Session kinds with explicit numbers and gaps at 5, 9 and 12 to 14. Undefined is 255, so Cardio
 * through Strength continue at 256 to 261.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum WorkoutSessionType
	{
		Generic = 0,
        Running = 1,
		Cycling = 2,
		Stairs = 3,
		Elliptical = 4,
		Basketball = 6,
		Soccer = 7,
		Tennis = 8,
        Training = 10,
        Walking = 11,
        Rowing = 15,
        Undefined = 255,
        Cardio,
        Triathlon,
        Climbing,
        Functional,
        Hiit,
        Strength,
	}
}
