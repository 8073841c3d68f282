/*
 * Four workout enums: exercise kinds, zones, prompting by time or distance, and pause/resume
 * state. In ZoneType, None is 0, so First through Fifth map to 1 through 5.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum WorkoutExerciseType
	{ 
		Freeflow,
		Base,
        Interval,
        Peak,
        Custom,
        Relax,
        Varied,
        Cardio
	}

    public enum ZoneType
    {
        None,
        First,
        Second,
        Third,
        Fourth,
        Fifth,
        Fitness
    }


    public enum PromptType
    {
        Time,
        Distance
    }

    public enum PauseResume
    {
        Paused,
        Resumed
    }
}
