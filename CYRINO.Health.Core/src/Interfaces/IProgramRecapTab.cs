/*
 * MvvmCross view model contract for a recap tab that also exposes a Cancel operation.
 */
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Interfaces
{
    public interface IProgramRecapTab : IMvxViewModel
    {
        void Cancel();
    }
}
