/*
 * Fragment presentation attribute that defaults to the content_frame container, the back stack and
 * fade animations for all four transitions. A host view model given as an interface is resolved to
 * a concrete type.
 */
using System;
using System.Linq;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main;
using MvvmCross.Droid.Views.Attributes;

namespace CYRINO.Health.Droid.Infrastructure
{
    public class MvxFragmentXAttribute : MvxFragmentPresentationAttribute
    {
        public MvxFragmentXAttribute(
            Type activityHostViewModelType = null,
            int fragmentContentId = Resource.Id.content_frame,
            bool addToBackStack = true,
            int enterAnimation = Resource.Animation.anim_fade_in,
            int exitAnimation = Resource.Animation.anim_fade_out,
            int popEnterAnimation = Resource.Animation.anim_fade_in,
            int popExitAnimation = Resource.Animation.anim_fade_out,
            int transitionStyle = int.MinValue,
            Type fragmentHostViewType = null,
            bool isCacheableFragment = false)
            : base(activityHostViewModelType, fragmentContentId, addToBackStack, enterAnimation, exitAnimation,
                popEnterAnimation, popExitAnimation, transitionStyle, fragmentHostViewType, isCacheableFragment)
        {
            // Turns an interface into the first concrete type the helper returns, then overwrites
            // the host type the base constructor stored. First() throws if the helper returns no
            // types.
            if (activityHostViewModelType != null && activityHostViewModelType.IsInterface)
            {
                activityHostViewModelType =
                    ViewModelTypeHelper.ResolveInterfaceTypes(activityHostViewModelType).First();
            }

            ActivityHostViewModelType = activityHostViewModelType;
        }
    }
}
