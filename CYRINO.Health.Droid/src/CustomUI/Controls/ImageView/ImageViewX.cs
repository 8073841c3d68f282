/*
 * Android ImageView registered under a Java name that carries an XStyle. Assigning Style passes
 * the new style to ViewBackgroundHelper.SetupBackground, which builds the view's background.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Helpers;

namespace CYRINO.Health.Droid.CustomUI.Controls.ImageView
{
    [Register("common.ImageViewX")]
    public class ImageViewX : global::Android.Widget.ImageView, IStyled
    {
        private XStyle _style;

        public ImageViewX(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }

        public ImageViewX(Context context)
            : base(context) { }
        public ImageViewX(Context context, IAttributeSet attrs)
            : base(context, attrs) { }

        public ImageViewX(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle) { }

        public ImageViewX(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes) { }

        public XStyle Style
        {
            get => _style;
            set
            {
                // The style is reapplied only when it differs by Equals, so assigning an equal
                // style again does no work. The field is stored either way.
                if (!Equals(value, _style))
                {
                    ApplyStyle(value);
                }

                _style = value;
            }
        }

        private void ApplyStyle(XStyle style, float[] xmlCorners = null)
        {
            // A null style is still stored by the setter, but it leaves the previously applied
            // background in place.
            if (style == null)
            {
                // For cases when setter is invoked
                return;
            }

            ViewBackgroundHelper.SetupBackground(this, style, xmlCorners, true);
        }
    }
}
