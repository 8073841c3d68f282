using Android.Runtime;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Dialogs;


namespace CYRINO.Health.Droid.Views.Programs.Interrupters
{
    /// <summary>
    /// Enrollment request confirmation; an info pop-up of the same shape as the program
    /// congratulation, so it shares that layout.
    /// </summary>
    [MvxDialogFragmentX]
    [Preserve(AllMembers = true)]
    public class ProgramConfirmationInterrupterView : BaseInterrupterDialogView<ProgramConfirmationInterrupterViewModel>
    {
        protected override int LayoutId { get; } = Resource.Layout.ProgramCongratulationView;

        public ProgramConfirmationInterrupterView()
        {
        }

        public ProgramConfirmationInterrupterView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
