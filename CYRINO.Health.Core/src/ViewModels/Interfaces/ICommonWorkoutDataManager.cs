/*
 * Workout data facade: cancel the current workout, classify ids by workout kind, read sync state,
 * fetch training data and get template ids. The fetch and template id methods share names with
 * IWorkoutService.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.ViewModels.Interfaces
{
    public interface ICommonWorkoutDataManager
    {
        void CancelCurrentWorkout();

        /// <summary>
        /// Three predicates classify an id as strength, cardio with a heart rate monitor, or cardio
        /// without one.
        /// </summary>
        bool IsBelongToStrengthWorkout(int id);

        bool IsBelongToCardioWorkoutWithHeartRateMonitor(int id);

        bool IsBelongToCardioWorkoutWithoutHeartRateMonitor(int id);

        TrainingDataStateInfo GetTrainingDataStateInfo();

        Task<bool> FetchTrainingDataAsync();

        bool IsNeedToSyncTrainingData();

        Task UpdateDbDateOnline();
        void ClrearCustomWorkout();
        int GetFreeFlowWorkoutTemplateId();
        int GetWithoutCardioWorkoutTemplateId();
    }
}
