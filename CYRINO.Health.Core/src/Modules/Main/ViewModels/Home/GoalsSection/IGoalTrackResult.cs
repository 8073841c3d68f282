/*
 * Result of tracking a goal: a nullable achieved flag for today, the goal model and an undo.
 */
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Main.Models;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
    public interface IGoalTrackResult
    {
        bool? IsTodayGoalTrackAchived { get; }
        IUserGoalModel Model { get; }
        void UndoTrackState();
    }
}
