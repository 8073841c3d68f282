/*
 * Builds view backgrounds from an XStyle. Corner radii are first converted from dp to pixels.
 * Without a ripple, the background is a StateListDrawable of pressed, disabled and default
 * GradientDrawables. With a ripple on Lollipop or later, a RippleDrawable in the pressed color
 * wraps such a list plus a mask. In that list the pressed entry reuses the background color, after
 * CorrectColors has pushed the two colors apart.
 */
using System;
using System.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.CustomUI.Helpers
{
    public static class ViewBackgroundHelper
    {
        /// <summary>
        /// RippleDrawable exists only from API 21, so older devices always get the plain state list
        /// even when a ripple is requested.
        /// </summary>
        private static bool IsMaterialAvailable => Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop;

        public static void SetupBackground(this View view, XStyle style, float[] radiiDp = null, bool needRipple = false)
        {
            var radii = GetRadii(style, radiiDp);
            using (var background = needRipple && IsMaterialAvailable
                                        ? CreateRippleStateDrawable(style, radii)
                                        : CreateStateDrawable(style, radii))
            {
                view.Background = background;
            }
        }

        /// <summary>
        /// Creates RippleDrawble object with ColorStateList states for pressed, disabled and ripple mask, 
        /// Used only for Android material design framework and API Level bigger or equal to 21 (Android_5_0_Lollipop) otherwise throws exceptioon. 
        /// Ref: https://developer.android.com/training/material/compatibility.html
        /// </summary>
        /// <param name="style"></param>
        /// <param name="radii"></param>
        /// <returns></returns>
        private static RippleDrawable CreateRippleStateDrawable(XStyle style, float[] radii)
        {
            // New XColor values are built here so that CorrectColors adjusts these locals rather
            // than the style's own colors.
            var background = new XColor(style.Background);
            var pressed = new XColor(style.Background_Pressed);
            CorrectColors(ref background, ref pressed);

            // The inner list's pressed entry gets the corrected background color, so pressing does
            // not change the shape underneath and the ripple alone shows the press.
            var pressedStyle = new XStyle(style) { Background_Pressed = background };
            using (var backgroundDrawable = CreateStateDrawable(pressedStyle, radii))
            {
                using (var rippleMask = CreateRippleMaskDrawable(style, radii))
                {
                    // The ripple is drawn in the corrected pressed color, and the mask limits
                    // where it may appear.
                    return new RippleDrawable(ColorStateList.ValueOf(pressed.ToAndroidColor()), backgroundDrawable, rippleMask);
                }
            }
        }

        private static Drawable CreateStateDrawable(XStyle style, float[] radii)
        {
            var states = new StateListDrawable();

            using (var pressedDrawable = CreateDrawable(style.Background_Pressed, style.BorderWidth, style.BorderColor_Pressed, radii))
            {
                using (var disableDrawable = CreateDrawable(style.Background_Disabled, style.BorderWidth, style.BorderColor_Disabled, radii))
                {
                    using (var defaultDrawable = CreateDrawable(style.Background, style.BorderWidth, style.BorderColor, radii))
                    {
                        // Entries are matched in insertion order; Default matches every enabled
                        // view, so it must come after Pressed. No focused entry is added, so a
                        // focused view falls through to Default.
                        states.AddState(State.Pressed, pressedDrawable);
                        states.AddState(State.Disabled, disableDrawable);
                        states.AddState(State.Default, defaultDrawable);
                    }
                }
            }

            return states;
        }
        
        private static Drawable CreateRippleMaskDrawable(XStyle style, float[] radii)
        {
            // The mask is white with a transparent stroke twice the border width, and its corner
            // radii are shrunk by the border through CalculateInnerRadius.
            var borderWidthPx = DimensionHelper.DpToPixels(style.BorderWidth);
            var innerRadii = radii.Select(r => CalculateInnerRadius(r, borderWidthPx)).ToArray();
            return CreateGradientDrawable(Color.White, (int)(borderWidthPx * 2), Color.Transparent, innerRadii);
        }

        private static Drawable CreateDrawable(XColor backgroundColor, float borderWidthDp, XColor borderColor, float[] radii)
        {
            var borderWidthPx = DimensionHelper.DpToPixels(borderWidthDp);
            // The int cast truncates the border width, for example 1.5 px becomes 1.
            return CreateGradientDrawable(backgroundColor.ToAndroidColor(), (int) borderWidthPx, borderColor.ToAndroidColor(), radii);
        }

        private static GradientDrawable CreateGradientDrawable(Color backgroundColor, int borderWidthPx, Color borderColor, float[] radii)
        {
            var gradient = new GradientDrawable();
            gradient.SetColor(backgroundColor);
            gradient.SetCornerRadii(radii);
            gradient.SetStroke(borderWidthPx, borderColor);

            return gradient;
        }

        private static float[] GetRadii(XStyle style, float[] cornersRadiusDp = null)
        {
            // Eight values, an x and a y radius per corner, as SetCornerRadii expects. Only when
            // no style is given does the caller's array decide the count.
            var countRadii = style == null && cornersRadiusDp != null ? cornersRadiusDp.Length : 8;
            var radii = new float[countRadii];

            for (var i = 0; i < radii.Length; i++)
            {
                // A radius from the style is used for every entry. Otherwise each entry comes from
                // cornersRadiusDp, or is 0 when that is null. Example: BorderRadius 4 gives eight
                // copies of DpToPixels(4).
                var radiusDp = style?.BorderRadius ?? (cornersRadiusDp != null ? cornersRadiusDp[i] : 0);
                radii[i] = DimensionHelper.DpToPixels(radiusDp);
            }

            return radii;
        }

        private static float CalculateInnerRadius(float radiusPx, float borderWidthPx)
        {
            var innerRadiusPx = 0.0f;
            var completeRadius = 2 * radiusPx;
            if (radiusPx > 0 && borderWidthPx < completeRadius)
            {
                // Shrinks the radius by the share of the border in the corner's diameter. Example:
                // radius 10 px and border 4 px give (1 - 4/20) * 10 = 8. A radius of 0 or less, or
                // a border of at least twice the radius, gives 0.
                innerRadiusPx = (1 - borderWidthPx / completeRadius) * radiusPx;
            }
            return innerRadiusPx;
        }

        /// <summary>
        /// Ripple drawable is drawn semi-transparent over the background color, 
        /// so we should make the background color a little bit more opaque if it's transparent.
        /// </summary>
        private static void CorrectColors(ref XColor background, ref XColor pressed)
        {
            // Colors are changed only when both have some opacity; a fully transparent color
            // leaves both untouched.
            if (background.Alpha > 0 && pressed.Alpha > 0)
            {
                var redTuple = GetCorrectedColorComponent(background.Red, pressed.Red);
                var greenTuple = GetCorrectedColorComponent(background.Green, pressed.Green);
                var blueTuple = GetCorrectedColorComponent(background.Blue, pressed.Blue);

                background.Red = redTuple.Item1;
                pressed.Red = redTuple.Item2;

                background.Green = greenTuple.Item1;
                pressed.Green = greenTuple.Item2;

                background.Blue = blueTuple.Item1;
                pressed.Blue = blueTuple.Item2;
            }
        }

        private static Tuple<int, int> GetCorrectedColorComponent(int background, int pressed)
        {
            var coef = 0;
            // Pushes pressed a third further away from background, with integer division
            // truncating toward zero. If that leaves 0..255, the excess is taken off pressed and
            // three times it is moved onto background. Example: background 100 and pressed 10 give
            // value -30 and pressedResult -20. Then delta is 20, value becomes -10 and coef -60,
            // so the result is (40, 0). Without overflow, 90 and 120 give (90, 130).
            var value = (pressed - background) / 3;
            var pressedResult = pressed + value;
            if (pressedResult < 0)
            {
                var delta = -pressedResult;
                value += delta;
                coef = -3 * delta;
            }
            else if (pressedResult > 255)
            {
                var delta = pressedResult - 255;
                value -= delta;
                coef = 3 * delta;
            }
            return new Tuple<int, int>(background + coef, pressed + value);
        }
    }
}
