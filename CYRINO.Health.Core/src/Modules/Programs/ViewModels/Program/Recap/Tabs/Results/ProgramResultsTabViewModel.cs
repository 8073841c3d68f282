/*
 * Results tab of the program recap. It reuses the progress tab with the recap overview model and
 * changes only its title, to "Results".
 */
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using System;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Results
{
    public class ProgramResultsTabViewModel : ProgressTabViewModel, IProgramRecapTab
    {
        public ProgramResultsTabViewModel(IRecapOverviewModel recapOverviewModel,
            ICommonWorkoutDataManager workoutDataManager, Func<Task> refreshFunc)
            : base(recapOverviewModel, workoutDataManager, refreshFunc)
        {
            DisplayTitle = "Results";
        }

        public void Cancel()
        {
            try
            {
                // All of this tab's tokens are cancelled, not only one named operation. Any
                // exception from the cancel is logged at debug level and dropped.
                TokensController.CancelAllCTokens();
            }
            catch (Exception)
            {
                Logger.Debug($"{GetType().Name}: operation has been already completed. No need for cancel");
            }
        }
    }
}
