/*
 * A switch that, when inflated from XML, reads an XStyle from its attributes and takes background,
 * text color states, text size, line and letter spacing and font from it. The Style property lets
 * code re-apply a different look later. A style applied from XML is not stored in the backing
 * field, so Style reads null until code sets it.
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
    [Register("common.SwitchCompatX")]
    public class SwitchCompatX : SwitchCompat, IStyled
    {
        ///////////////////////////////////////////////////////////
        // https://developer.android.com/reference/android/widget/Switch
        ///////////////////////////////////////////////////////////
        public SwitchCompatX(Context context) : base(context) { } // Empty constructor super() is implicit constructor once overrided

        /// <summary>
        /// Only the XML constructor reads attributes; the context-only constructor keeps the
        /// default switch look.
        /// </summary>
        public SwitchCompatX(Context context, IAttributeSet attrs) : base(context, attrs) => Init(attrs);

        private void Init(IAttributeSet attrs)
        {
            // In the layout designer the style lookup is skipped, so previews show the plain
            // switch.
            if (IsInEditMode) return;
            if (XStyleHelper.TryObtainXStyleFromXmlAttr(Context, attrs, out XStyle style))
                ApplyStyle(style);
        }

        /// <summary>
        /// Each helper sets one aspect of the look from the same style, and the font is mapped to a
        /// Typeface last; a null style returns before anything changes.
        /// </summary>
        private void ApplyStyle(XStyle style)
        {
            if (style == null) return;

            ViewBackgroundHelper.SetupBackground(this, style, null, false);
            XStyleHelper.SetupTextColorStates(this, style);
            XStyleHelper.SetupTextSize(this, style);
            XStyleHelper.SetupLineSpacing(this, style);
            XStyleHelper.SetupLetterSpacing(this, style);
            Typeface = TypefaceHelper.GetTypeface(style.Font);
        }

        private XStyle _style;
        public XStyle Style
        {
            get => _style;
            set
            {
                // Setting null leaves the look as it is; setting an equal style skips the
                // re-apply but still stores it.
                if (!Equals(value, _style))
                    ApplyStyle(value);
                _style = value;
            }
        }
    }
}
