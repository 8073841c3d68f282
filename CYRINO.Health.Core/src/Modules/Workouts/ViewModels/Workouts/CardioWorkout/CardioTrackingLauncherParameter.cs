/*
 * Carries what is needed to launch cardio tracking: the workout id, a profile database key and
 * whether route tracking is on. The parameterless constructor leaves these at 0, null and false.
 */
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class CardioTrackingLauncherParameter: AlbevanViewModelParameter
    {
        public int WorkoutId { get; set; }
        
        public string ProfileDbKey { get; set; }
        
        public bool IsTrackRouteOn { get; set; }
        
        public CardioTrackingLauncherParameter() { }
        
        public CardioTrackingLauncherParameter(int workoutId, string profileDbKey, bool isTrackRouteOn)
        {
            WorkoutId = workoutId;
            ProfileDbKey = profileDbKey;
            IsTrackRouteOn = isTrackRouteOn;
        }
    }
}
