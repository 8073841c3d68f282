using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Helpers;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    /// <summary>
    /// A linear layout whose background comes from the XStyle and corner radii given in the layout.
    /// </summary>
    [Register("common.LinearLayoutX")]
    public class LinearLayoutX : LinearLayout, IStyled
    {
        public LinearLayoutX(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (IsInEditMode) return;
            var layoutAttr = Context.ObtainStyledAttributes(attrs, Resource.Styleable.LayoutX);
            try
            {
                if (XStyleHelper.TryObtainXStyleFromXmlAttr(Context, attrs, out XStyle style) && style != null)
                    ViewBackgroundHelper.SetupBackground(this, style, LayoutHelper.GetCornerRadii(layoutAttr.GetString(Resource.Styleable.LayoutX_xCornerRadii), 2), true);
            }
            finally
            {
                layoutAttr.Recycle();
            }
        }

        /// <summary>
        /// A style set from code has no corner radii from the layout.
        /// </summary>
        public XStyle Style
        {
            set
            {
                if (value != null)
                    ViewBackgroundHelper.SetupBackground(this, value, null, true);
            }
        }
    }
}
