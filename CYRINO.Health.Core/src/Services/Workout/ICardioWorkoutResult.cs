/*
 * Cardio result that adds distance in miles, duration, average pace in minutes per mile and speed
 * to the base result and rating.
 */
using System;

namespace CYRINO.Health.Core.Services.Workout
{
    public interface ICardioWorkoutResult : IWorkoutResult, IRated
    {
        double Distance_Miles { get; }
        TimeSpan Duration { get; }
        double AveragePace_MinPerMile { get; }
        double AverageSpeed_Miles { get; }
    }
}
