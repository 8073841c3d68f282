/*
 * Landing page commands for an item click, rescheduling a consultation and cancelling a call.
 */
namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home
{
    public interface ILandingPageCommandsProvider
    {
        System.Windows.Input.ICommand ItemClickCommand { get; }
        System.Windows.Input.ICommand RescheduleConsultationCommand { get; }
        System.Windows.Input.ICommand CancelCallCommand { get; }
    }
}
