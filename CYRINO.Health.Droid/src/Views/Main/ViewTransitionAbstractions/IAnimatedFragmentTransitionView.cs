/*
 * A fragment view returns a transition animator for the destination view-model type.
 */
using System;

namespace CYRINO.Health.Droid.Views.Main.ViewTransitionAbstractions
{
    public interface IAnimatedFragmentTransitionView
    {
        IFragmentTransitionAnimator GetTransitionAnimator(Type destinationModelType);
    }
}
