/*
 * Gives an AppCompat button its background, text colors, size, letter spacing and typeface from an
 * XStyle. A style from the layout is applied once during construction, together with corner radii
 * read from the layout. A style set later from code goes through the same ApplyStyle but without
 * layout radii.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Helpers;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    /// <summary>
    /// A button that takes its look from an XStyle, given in the layout or through Style.
    /// </summary>
    [Register("common.ButtonX")]
    public class ButtonX : AppCompatButton, IStyled
    {
        public ButtonX(Context context, IAttributeSet attrs) : base(context, attrs) => Init(attrs);

        private void Init(IAttributeSet attrs)
        {
            // In the layout editor's preview the constructor stops here and shows a plain button.
            if (IsInEditMode) return;
            var layoutAttr = Context.ObtainStyledAttributes(attrs, Resource.Styleable.LayoutX);
            try
            {
                if (XStyleHelper.TryObtainXStyleFromXmlAttr(Context, attrs, out XStyle style))
                    ApplyStyle(style, LayoutHelper.GetCornerRadii(layoutAttr.GetString(Resource.Styleable.LayoutX_xCornerRadii), 2));
            }
            finally
            {
                // The attribute array is recycled even when reading the style throws.
                layoutAttr.Recycle();
            }
        }

        private void ApplyStyle(XStyle style, float[] xmlCorners = null)
        {
            if (style == null) return;

            ViewBackgroundHelper.SetupBackground(this, style, xmlCorners, true);
            XStyleHelper.SetupTextColorStates(this, style);
            XStyleHelper.SetupTextSize(this, style);
            XStyleHelper.SetupLetterSpacing(this, style);
            Typeface = TypefaceHelper.GetTypeface(style.Font);
        }

        private XStyle _style;
        public XStyle Style
        {
            get => _style;
            set
            {
                // Setting an equal style does nothing. A null value is stored but changes nothing,
                // because ApplyStyle returns at once. A style from the layout is never stored
                // here, so Style reads null until code sets one.
                if (!Equals(value, _style))
                    ApplyStyle(value);
                _style = value;
            }
        }
    }
}
