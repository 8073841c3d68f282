/*
 * An activity view returns a screen transition animator for a given view-model request.
 */
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Main.ViewTransitionAbstractions
{
    public interface IAnimatedActivityTransitionView
    {
        IScreenTransitionAnimator GetTransitionAnimator(MvxViewModelRequest request);
    }
}
