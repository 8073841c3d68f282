/*
 * Builds state-aware view backgrounds from an XStyle: rounded corners, borders, and pressed,
 * disabled and default colours. ApplyBackgroundFromStyles converts radii to pixels. On API 21 and
 * later, when a distinct pressed colour exists, it wraps a state list in a RippleDrawable masked
 * to the same rounded shape; otherwise it sets a plain StateListDrawable. When one ripple replaces
 * another during a press, the hotspot moves to the last touch point.
 */
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using System;
using static Android.Graphics.Drawables.Drawable;
using static Android.OS.Build;

namespace CYRINO.Health.Droid.Infrastructure.Extensions
{
    [Obsolete("Use ViewBackgroundHelper")]
    public static class BackgroundExtension
    {
        /// <summary>
        /// Does nothing for a null view or style; an optional radius array holds eight dp values,
        /// and borderless uses the theme ripple without shape or border.
        /// </summary>
        public static void ApplyBackgroundFromStyles(this View view, XStyle style, float[] radius = null, bool borderless = false)
        {
            if (view == null || style == null)
                return;

            radius = RadiusOrStyleRadius(radius, view, style);
            // Border width is scaled by ScaledDensity and truncated, so a width of 1 at density
            // 2.75 becomes 2 pixels.
            int borderWidthPix = (int)(style.BorderWidth * view.Context.Resources.DisplayMetrics.ScaledDensity);

            // Ripples are used only above KitkatWatch, meaning API 21 and later, and only when the
            // pressed colour differs from the normal one.
            if ((int)VERSION.SdkInt > (int)BuildVersionCodes.KitkatWatch && style.Background_Pressed != style.Background)
            {
                ApplyRippleBackground(view, style, radius, borderless, borderWidthPix);
            }
            else
            {
                using (var drawable = CreateStateBackgroundDrawable(style, radius, borderWidthPix))
                {
                    view.VersionDependentBackground(drawable);
                }
            }
        }

        /// <summary>
        /// Returns pixel radii for eight corner values: either the caller's array, or the style's
        /// single border radius repeated.
        /// </summary>
        private static float[] RadiusOrStyleRadius(float[] radius, View view, XStyle style)
        {
            if (radius != null)
            {
                // Overwrites the caller's array in place, so it must hold dp values on every call.
                for (int radiusIndex = 0; radiusIndex < radius.Length; radiusIndex++)
                    radius[radiusIndex] = DimensionHelper.DpToPixels(view.Context, radius[radiusIndex]);

                return radius;
            }
            else
            {
                float borderRadiusPix = DimensionHelper.DpToPixels(view.Context, style.BorderRadius);
                // Eight values because each corner takes an x and y radius: top-left, top-right,
                // bottom-right, bottom-left.
                return new float[] { borderRadiusPix, borderRadiusPix, borderRadiusPix, borderRadiusPix, borderRadiusPix, borderRadiusPix, borderRadiusPix, borderRadiusPix };
            }
        }

        /// <summary>
        /// Carries over the touch hotspot before installing the new background, because that step
        /// must inspect the old background.
        /// </summary>
        private static void ApplyRippleBackground(View view, XStyle style, float[] radius, bool borderless, int borderWidthPix)
        {
            using (var newBackground = borderless ? CreateBorderlessRippleBackgroundDrawableForApi21AndPlus(view.Context, style) : CreateRippleBackgroundDrawableForApi21AndPlus(style, radius, borderWidthPix))
            {
                view.ContinueRippleAnimationOnNewBackground(newBackground);
                view.Background = newBackground;
            }
        }

        /// <summary>
        /// Borderless variant: takes the theme's selectableItemBackground ripple and recolours it
        /// with the pressed colour, ignoring radius and borders.
        /// </summary>
        public static RippleDrawable CreateBorderlessRippleBackgroundDrawableForApi21AndPlus(Android.Content.Context context, XStyle style)
        {
            var outValue = new TypedValue();
            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, outValue, true);

            // The resolved attribute must be a RippleDrawable, or the cast yields null and
            // SetColor fails.
            RippleDrawable background = ContextCompat.GetDrawable(context, outValue.ResourceId) as RippleDrawable;
            // A single empty state set matches every state, so the ripple always uses the pressed
            // colour.
            int[][] states = new int[][] { (new int[] { }) };
            int[] colors = new int[] { style.Background_Pressed.ToAndroidColor() };
            ColorStateList csl = new ColorStateList(states, colors);
            background.SetColor(csl);

            return background;
        }

        /// <summary>
        /// Bordered variant: a ripple over a state list of rounded shapes, with a mask clipping the
        /// ripple to the same rounded rectangle.
        /// </summary>
        public static RippleDrawable CreateRippleBackgroundDrawableForApi21AndPlus(XStyle style, float[] radius, int borderWidthPix)
        {
            using (var drawableMask = new ShapeDrawable(new Android.Graphics.Drawables.Shapes.RoundRectShape(radius, null, null)))
            using (var drawableContent = GetRippleContentDrawable(style, radius, borderWidthPix))
            {
                int[][] states = new int[][] { (new int[] { }) };
                int[] colors = new int[] { style.Background_Pressed.ToAndroidColor() };
                ColorStateList csl = new ColorStateList(states, colors);

                return new RippleDrawable(csl, drawableContent, drawableMask);
            }
        }

        /// <summary>
        /// Content under the ripple: the pressed layer keeps the normal background colour because
        /// the ripple supplies the pressed colour; only the border changes.
        /// </summary>
        private static Drawable GetRippleContentDrawable(XStyle style, float[] radius, int borderWidthPix)
        {
            StateListDrawable states = new StateListDrawable();

            using (var drawablePressed = new GradientDrawable())
            {
                drawablePressed.SetColor(style.Background.ToAndroidColor());
                drawablePressed.SetCornerRadii(radius);
                drawablePressed.SetDrawableBorder(borderWidthPix, style.BorderColor_Pressed);
                states.AddState(new int[] { Android.Resource.Attribute.StatePressed }, drawablePressed);
            }

            using (var drawableDisabled = new GradientDrawable())
            {
                drawableDisabled.SetColor(style.Background_Disabled.ToAndroidColor());
                drawableDisabled.SetCornerRadii(radius);
                drawableDisabled.SetDrawableBorder(borderWidthPix, style.BorderColor_Disabled);
                // A negative state id means that state is absent, so this entry applies to
                // disabled views.
                states.AddState(new int[] { -Android.Resource.Attribute.StateEnabled }, drawableDisabled);
            }

            using (var drawableDefault = new GradientDrawable())
            {
                drawableDefault.SetColor(style.Background.ToAndroidColor());
                drawableDefault.SetCornerRadii(radius);
                drawableDefault.SetDrawableBorder(borderWidthPix, style.BorderColor);
                // The empty state set matches anything, and StateListDrawable takes the first
                // match, so this default must stay last.
                states.AddState(new int[] { }, drawableDefault);
            }

            return states;
        }

        /// <summary>
        /// Only when the old background is a ripple, the view is pressed and it records touches
        /// does the new ripple's hotspot move to the last touch point.
        /// </summary>
        private static void ContinueRippleAnimationOnNewBackground(this View view, RippleDrawable newBackground)
        {
            ILastTouchCoordinates touchCoordinateView = view as ILastTouchCoordinates;

            if (view.Background is RippleDrawable && touchCoordinateView != null && view.Pressed)
                newBackground.SetHotspot(touchCoordinateView.LastTouchX, touchCoordinateView.LastTouchY);
        }

        /// <summary>
        /// Fallback without ripple: pressed, enabled and disabled entries are tried in that order,
        /// so pressed wins, and every view matches either enabled or not enabled.
        /// </summary>
        private static Drawable CreateStateBackgroundDrawable(XStyle style, float[] radius, int borderWidthPix)
        {
            StateListDrawable states = new StateListDrawable();

            using (var drawablePressed = new GradientDrawable())
            {
                drawablePressed.SetColor(style.Background_Pressed.ToAndroidColor());
                drawablePressed.SetCornerRadii(radius);
                drawablePressed.SetDrawableBorder(borderWidthPix, style.BorderColor_Pressed);
                states.AddState(new int[] { Android.Resource.Attribute.StatePressed }, drawablePressed);
            }

            using (var drawableEnabled = new GradientDrawable())
            {
                drawableEnabled.SetColor(style.Background.ToAndroidColor());
                drawableEnabled.SetCornerRadii(radius);
                drawableEnabled.SetDrawableBorder(borderWidthPix, style.BorderColor);
                states.AddState(new int[] { Android.Resource.Attribute.StateEnabled }, drawableEnabled);
            }

            using (var drawableDisabled = new GradientDrawable())
            {
                drawableDisabled.SetColor(style.Background_Disabled.ToAndroidColor());
                drawableDisabled.SetCornerRadii(radius);
                drawableDisabled.SetDrawableBorder(borderWidthPix, style.BorderColor);
                states.AddState(new int[] { -Android.Resource.Attribute.StateEnabled }, drawableDisabled);
            }

            return states;
        }

        /// <summary>
        /// Above JellyBean, meaning API 17 and later, the Background property is used; older
        /// versions use SetBackgroundDrawable.
        /// </summary>
        public static void VersionDependentBackground(this View view, Drawable drawable)
        {
            if ((int)VERSION.SdkInt > (int)BuildVersionCodes.JellyBean)
                view.Background = drawable;
            else
                view.SetBackgroundDrawable(drawable);
        }

        /// <summary>
        /// Skips the stroke when the width is under one pixel or no colour is given, leaving the
        /// shape borderless.
        /// </summary>
        private static void SetDrawableBorder(this GradientDrawable drawable, int width, XColor color)
        {
            if (width < 1 || color == null)
                return;

            drawable.SetStroke(width, color.ToAndroidColor());
        }
    }
}
