/*
 * Asks the user through a confirmation dialog, resolved from the MvvmCross container, whether to
 * finish the program. Only a positive answer makes the week details screen complete it.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Resources;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultCompleteProgramBehaviour : ITaskOpenBehaviour
    {
        /// <summary>
        /// The method is async void, so callers cannot await it. An exception thrown after the
        /// first await does not return to the caller of Open.
        /// </summary>
        public virtual async void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            var dataService = Mvx.Resolve<IAlertDialogService>();
            var result = await dataService.ShowConfirmationDialog(CompleteProgramDialog.Title,
                CompleteProgramDialog.Message, CompleteProgramDialog.PositiveButtonText,
                CompleteProgramDialog.NegativeButtonText);
            if (result)
            {
                // Assumes parent is a WeekDetailsViewModel. Any other parent throws
                // InvalidCastException here, after the user has already confirmed.
                await ((WeekDetailsViewModel) parent).CompleteProgramAsync();
            }
        }
    }
}
