/*
 * Shows or hides this frame control through the SlidingVisibility property. It animates the change
 * only when the same ItemPosition was already in place at the previous assignment; otherwise it
 * switches Visibility directly. The ViewExpanded event is raised only after an animated expand.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Core;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using Android.Widget;
using Android.Views;
using System;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.ConfirmationSlidingPopup")]
    public class ConfirmationSlidingPopup: MvxFrameControl
    {
        public event EventHandler ViewExpanded;

        public int ItemPosition { get; set; }
        /// <summary>
        /// Holds the ItemPosition from the last SlidingVisibility assignment. Its initial −1 means
        /// the first assignment sets visibility directly unless ItemPosition is also −1.
        /// </summary>
        int AnimatedForItemPosition { get; set; } = -1;

        public ConfirmationSlidingPopup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ConfirmationSlidingPopup(int templateId, Context context, IAttributeSet attrs) : base(templateId, context, attrs) { }
        public ConfirmationSlidingPopup(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }

        bool _slidingVisibility;
        public bool SlidingVisibility {
            get {
                return _slidingVisibility;
            }
            set {
                // On the animated path, assigning the current value again does nothing. After a
                // position change, the new value is applied at once without animation and without
                // raising ViewExpanded.
                if (ItemPosition == AnimatedForItemPosition) // If animated for this view...
                {
                    if (_slidingVisibility != value) {
                        if (!value) {
                            AnimationHelper.Collapse(this, 150);
                        } else {
                            AnimationHelper.Expand(this, 150);
                            ViewExpanded.Raise(this);
                        }
                    }
                } else {
                    Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
                // Both fields are updated on every path, so the next assignment for the same
                // position animates.
                _slidingVisibility = value;
                AnimatedForItemPosition = ItemPosition;
            }
        }
    }
}
