/*
 * A clickable text span that hands clicks to a delegate and paints its range with an XStyle's
 * font, text color and background. With no style it uses the regular font, green text and a
 * transparent background.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using System;

namespace CYRINO.Health.Droid.CustomUI.Controls.TextView
{
    public class PartialClickableSpan : ClickableSpan
    {
        public Action<Android.Views.View> Click { get; set; }

        public XStyle Style { get; set; }

        public bool Underlined { get; set; }

        /// <summary>
        /// With no delegate set, a click does nothing.
        /// </summary>
        public override void OnClick(View widget) => Click?.Invoke(widget);

        public override void UpdateDrawState(TextPaint ds)
        {
            FontType fontType;
            XColor fontColor;
            XColor fontBackground;
            if (Style != null)
            {
                fontType = Style.Font;
                fontColor = Style.Text;
                fontBackground = Style.Background;
            }
            else
            {
                fontType = FontType.Regular;
                fontColor = AppRes.ColorGuide.Green;
                fontBackground = AppRes.ColorGuide.Transparent;
            }

            ds.SetTypeface(fontType.GetTypeface());
            // Underlining follows the flag alone, whether or not a style is set.
            ds.UnderlineText = Underlined;
            ds.Color = fontColor.ToAndroidColor();
            // TextPaint.BgColor takes a packed ARGB int, so the Android Color is cast.
            ds.BgColor = (int)fontBackground.ToAndroidColor();
        }

        protected override void Dispose(bool disposing)
        {
            // Dropping the delegate releases whatever it captured before the base disposes the
            // span.
            Click = null;
            base.Dispose(true);
        }
    }
}
