/*
 * Five workout enums: subtypes (class styles, body areas, tracking modes, then equipment kinds),
 * workout types, two frequency scales and ratings. Values count up from zero in declaration order,
 * so inserting a member shifts every later number; AirBag is 15 and StriationsBand is 29.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum WorkoutSubType
	{
		None,
		BarreDance,
		Cardio,
		Flexibility,
		Kickboxing,
		Strength,
		YogaPilates,
        CoreStrength,
        LowerBody,
        TotalBody,
        UpperBody,
        ManualEntry,
        WithHRTracking,
        WithoutHRTracking,
        CardioStrength,
        // Equipment kinds the subtype icons know.
        AirBag,
        Barbell,
        BodyBar,
        BodyMasterball,
        Calisthenics,
        Circuit,
        CoreDevices,
        CoreStability,
        Dumbbell,
        Kettlebell,
        Plyometric,
        Powerball,
        Sandbag,
        Stretching,
        StriationsBand
	}

    public enum WorkoutType {
        None,
        Cardio,
        Strength,
        Video,
        WithoutHR
    }

	public enum WorkoutFrequencyType
	{
		Unknown,
        Beginner,
		TwoThreeTimes,
        ThreePlusTimes
	}

    public enum WorkoutRating
    {
        None,
        Good,
        Better,
        Moderate,
        Best,
        Excellent
    }

    /// <summary>
    /// Beginner is 0 here but 1 in WorkoutFrequencyType, so casting between the two by number is
    /// off by one.
    /// </summary>
    public enum WorkoutFrequency
    {
        Beginner,
        ThreeTimesAWeek,
        MoreThanThree
    }
}
