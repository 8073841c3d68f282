/*
 * Listener for a goal track choice or a swipe to remove, each given the track result.
 */
namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
    public interface ITrackGoalListener
    {
        void OnGoalTrackSelected(IGoalTrackResult goalModel);
        void OnSwypeToRemove(IGoalTrackResult goalModel);
    }
}
