/*
 * Applies an XStyle to a TextView. The style is looked up by a name given in an XML attribute. It
 * sets text and hint colors per state, text size in sp, extra line spacing and letter spacing.
 * Colors are built into a ColorStateList whose colors pair by position with
 * State.OrderedUsingStates.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Helpers;
using CYRINO.Health.Droid.Infrastructure.Extensions;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class XStyleHelper
    {
        public static bool TryObtainXStyleFromXmlAttr(Context context, IAttributeSet attrs, out XStyle style)
        {
            style = null;

            // Reads the XStyled styleable. Index 0 is its first attribute, which holds the style
            // name.
            var styleAttrs = context.ObtainStyledAttributes(attrs, Resource.Styleable.XStyled);
            try
            {
                var attr = styleAttrs.GetString(0);
                if (string.IsNullOrEmpty(attr))
                {
                    return false;
                }

                // Any non-empty name returns true together with whatever the lookup returns.
                style = AppRes.Styles.GetStyle(attr);

                return true;
            }
            finally
            {
                // Recycle runs in finally, so the TypedArray is returned to the system even if the
                // lookup throws. It must not be used after this.
                styleAttrs.Recycle();
            }
        }

        public static void SetupTextColorStates(this TextView view, XStyle style)
        {
            var defaultColor = style.Text;
            var pressedColor = style.Text_Pressed;
            var disabledColor = style.Text_Disabled;
            var focusedColor = style.Text_Focused;

            // Only the managed wrapper is disposed here, after SetTextColor has handed the list to
            // the view.
            using (var colorStateList = CreateColorStateList(defaultColor, pressedColor, disabledColor, focusedColor))
            {
                view.SetTextColor(colorStateList);
            }
        }

        public static void SetupTextHintColorStates(this TextView view, XStyle style)
        {
            var defaultColor = style.Text_Hint;
            var pressedColor = style.Text_Hint_Pressed;
            var disabledColor = style.Text_Hint_Disabled;
            // A focused hint uses the same color as the normal hint.
            var focusedColor = style.Text_Hint;

            using (var colorStateList = CreateColorStateList(defaultColor, pressedColor, disabledColor, focusedColor))
            {
                view.SetHintTextColor(colorStateList);
            }
        }

        public static void SetupTextSize(this TextView view, XStyle style)
        {
            // The cast truncates, so any size between -1 and 1, for example 0.5, leaves the view's
            // current size in place.
            if ((int)style.Size != 0)
            {
                view.SetTextSize(ComplexUnitType.Sp, style.Size);
            }
        }

        public static void SetupLineSpacing(this TextView view, XStyle style)
        {
            // Line height beyond the font size becomes added spacing. For example, height 20 at
            // size 16 adds 4sp converted to pixels, with a multiplier of 1.
            if (style.LineHeight > 0 && style.LineHeight > style.Size)
            {
                var extra = DimensionHelper.SpToPixels(view.Context.Resources, (style.LineHeight - style.Size));

                view.SetLineSpacing(extra, 1.0f);
            }
        }

        public static void SetupLetterSpacing(this TextView view, XStyle style)
        {
            // LetterSpacing needs API 21 and is measured in ems, so the style value is divided by
            // the size. For example, 1.6 at size 16 gives 0.1em.
            if ((int)Build.VERSION.SdkInt >= 21 && style.LetterSpacing > 0 && style.Size > 0)
            {
                var spacing = style.LetterSpacing / style.Size;

                view.LetterSpacing = spacing;
            }
        }

        public static ColorStateList CreateColorStateList(XColor normal, XColor pressed, XColor disabled, XColor focused)
        {
            return CreateColorStateList(normal.ToAndroidColor(), pressed.ToAndroidColor(), disabled.ToAndroidColor(), focused.ToAndroidColor());
        }

        public static ColorStateList CreateColorStateList(Color defaultColor, Color pressedColor, Color disabledColor, Color focusedColor)
        {
            // A ColorStateList uses the first entry whose states match, so pressed must come
            // before normal. Each color pairs with the state array at the same index.
            var colors = new int[]
            {
                pressedColor, //pressed
                defaultColor, //normal
                disabledColor, //disabled
                focusedColor //focused
            };

            return new ColorStateList(State.OrderedUsingStates, colors);
        }
    }
}
