// Stands in for MvvmCross.Droid.Views.Attributes: how a view is presented. An activity is started;
// a fragment goes into the view FragmentContentId of its host (the activity showing
// ActivityHostViewModelType, started first when another is on top; or the fragment of type
// FragmentHostViewType), with animations and shared elements, optionally on the back stack; a dialog
// fragment is shown as a dialog.
using System;
using System.Collections.Generic;
using Android.Views;
using MvvmCross.Core.Views;

namespace MvvmCross.Droid.Views.Attributes
{
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }

    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        public MvxFragmentPresentationAttribute(
            Type activityHostViewModelType = null,
            int fragmentContentId = Android.Resource.Id.Content,
            bool addToBackStack = false,
            int enterAnimation = int.MinValue,
            int exitAnimation = int.MinValue,
            int popEnterAnimation = int.MinValue,
            int popExitAnimation = int.MinValue,
            int transitionStyle = int.MinValue,
            Type fragmentHostViewType = null,
            bool isCacheableFragment = false)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
            EnterAnimation = enterAnimation;
            ExitAnimation = exitAnimation;
            PopEnterAnimation = popEnterAnimation;
            PopExitAnimation = popExitAnimation;
            TransitionStyle = transitionStyle;
            FragmentHostViewType = fragmentHostViewType;
            IsCacheableFragment = isCacheableFragment;
        }

        /// <summary>
        /// The shared elements every attribute made from now on starts with.
        /// </summary>
        public static IDictionary<string, View> DefaultSharedElements { get; set; }

        public Type ActivityHostViewModelType { get; set; }

        public int FragmentContentId { get; set; }

        public bool AddToBackStack { get; set; }

        /// <summary>
        /// int.MinValue stands for none.
        /// </summary>
        public int EnterAnimation { get; set; }

        public int ExitAnimation { get; set; }

        public int PopEnterAnimation { get; set; }

        public int PopExitAnimation { get; set; }

        public int TransitionStyle { get; set; }

        public Type FragmentHostViewType { get; set; }

        public bool IsCacheableFragment { get; set; }

        public IDictionary<string, View> SharedElements { get; set; } = DefaultSharedElements;
    }

    public class MvxDialogFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public MvxDialogFragmentPresentationAttribute(bool cancelable = true, Type activityHostViewModelType = null, bool addToBackStack = false)
            : base(activityHostViewModelType, addToBackStack: addToBackStack)
        {
            Cancelable = cancelable;
        }

        public bool Cancelable { get; set; }
    }
}
