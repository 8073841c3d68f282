/*
 * Sets up the transition for a fragment inside a fragment transaction, using its MvvmCross
 * fragment presentation attribute.
 */
using Android.Support.V4.App;
using MvvmCross.Droid.Views.Attributes;

namespace CYRINO.Health.Droid.Views.Main.ViewTransitionAbstractions
{
    public interface IFragmentTransitionAnimator
    {
        void SetupTransition(Fragment fragment, FragmentTransaction transaction,
            MvxFragmentPresentationAttribute attribute);
    }
}
