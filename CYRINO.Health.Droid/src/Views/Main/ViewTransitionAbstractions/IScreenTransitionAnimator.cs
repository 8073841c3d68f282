/*
 * Sets up an activity transition from the MvvmCross activity presentation attribute and the
 * view-model request.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views.Attributes;

namespace CYRINO.Health.Droid.Views.Main.ViewTransitionAbstractions
{
    public interface IScreenTransitionAnimator
    {
        void SetupTransition(MvxActivityPresentationAttribute attribute, MvxViewModelRequest request);
    }
}
