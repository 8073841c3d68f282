using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
    /// <summary>
    /// Overview tab showing the workout's description, technique tips and spotlight texts.
    /// </summary>
    public class StrengthWorkoutTabOverviewViewModel : AlbevanViewModel, IDataSourceViewModel
    {
        public string DescriptionText { get; private set; } = "";
        public string TechniqueTipsText { get; private set; } = "";
        public string SpotlightText { get; private set; } = "";

        /// <summary>
        /// Sets the data to this scope models from the given workout.
        /// Note: The texts are empty if the parameter is null.
        /// </summary>
        /// <param name="workout">The workout</param>
        public void SetLoadedData(DBWorkout workout)
        {
            DescriptionText = workout?.Description ?? "";
            TechniqueTipsText = workout?.TechniqueTips ?? "";
            SpotlightText = workout?.Spotlight ?? "";

            // Property changes are raised explicitly, because the setters are plain
            // auto-properties.
            RaisePropertyChanged(() => DescriptionText);
            RaisePropertyChanged(() => TechniqueTipsText);
            RaisePropertyChanged(() => SpotlightText);
        }
    }
}
