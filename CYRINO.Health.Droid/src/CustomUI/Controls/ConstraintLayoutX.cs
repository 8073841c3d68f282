/*
 * A ConstraintLayout that can take an XStyle background from XML attributes or from its Style
 * property. Init reads a corner-radius string and a style from the attributes and applies them
 * through ViewBackgroundHelper. Assigning Style later re-applies the background only when the new
 * value differs from the stored one.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Util;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Helpers;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.ConstraintLayoutX")]
    public class ConstraintLayoutX : ConstraintLayout, IStyled
    {
        XStyle _style;

        protected ConstraintLayoutX(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ConstraintLayoutX(Context context) : base(context) { }

        public ConstraintLayoutX(Context context, IAttributeSet attrs) : base(context, attrs)  {

            Init(attrs);
        }

        public ConstraintLayoutX(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {
            
            Init(attrs);
        }

        void Init(IAttributeSet attrs) {
            // Returns before any attribute or style work when running in a layout editor preview.
            if (IsInEditMode) {
                return;
            }

            var typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.LayoutX);
            try {

                var xmlCornerRadii = typedArray.GetString(Resource.Styleable.LayoutX_xCornerRadii);

                if (XStyleHelper.TryObtainXStyleFromXmlAttr(Context, attrs, out XStyle style)) {


                    // The corner radii come only from the XML attribute. A style applied later
                    // through the Style property gets no corners passed.
                    var corners = LayoutHelper.GetCornerRadii(xmlCornerRadii, 2);
                    ApplyStyle(style, corners);
                }
            } finally {
                // Recycled in finally so the TypedArray is released even if style lookup or
                // background setup throws.
                typedArray.Recycle();
            }
        }

        void ApplyStyle(XStyle style, float[] xmlCorners = null) {
            // A null style leaves the current background in place.
            if (style == null) {
                return;
            }
            ViewBackgroundHelper.SetupBackground(this, style, xmlCorners, true);
        }

        public XStyle Style {
            get {
                return _style;
            }
            set {
                // object.Equals handles nulls, so assigning null or an equal style skips
                // ApplyStyle, but the new value is still stored.
                if (!object.Equals(value, _style)) {
                    ApplyStyle(value);
                }
                _style = value;
            }
        }
    }
}
