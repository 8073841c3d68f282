/*
 * Three levels of a user's goal tracking: no goals ever, none active, or some active.
 */
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Main.Models
{
    public enum UserGoalsTrackingState
    {
        NoGoalsEver,
        NoActiveGoals,
        HasActiveGoals
    }
}
