/*
 * Shows the program congratulation interrupter as an MvvmCross dialog fragment. The base
 * interrupter dialog class does the work; this class only chooses the layout and, through
 * Preserve, keeps its members from being removed by the linker.
 */
using Android.Runtime;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Dialogs;


namespace CYRINO.Health.Droid.Views.Programs.Interrupters
{
    [MvxDialogFragmentX]
    [Preserve(AllMembers = true)]
    public class ProgramCongratulationView : BaseInterrupterDialogView<ProgramCongratulationViewModel>
    {
        protected override int LayoutId { get; } = Resource.Layout.ProgramCongratulationView;

        public ProgramCongratulationView()
        {
        }

        public ProgramCongratulationView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
