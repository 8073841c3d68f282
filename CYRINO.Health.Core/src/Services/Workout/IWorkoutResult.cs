/*
 * Read-only fields shared by workout results: local and remote keys, name, creation and end dates,
 * activity type and workout type.
 */
using System;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Services.Workout
{
    public interface IWorkoutResult
    {
        string LocalKey { get; }
        string RemoteKey { get; }

        string Name { get; }

        DateTime DateCreated { get; }

        DateTime DateEnded { get; }

        WorkoutSessionType ActivityType { get; }

        WorkoutType Type { get; }
    }
}
