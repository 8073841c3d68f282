/*
 * Applies a font to every item of a menu by replacing each title with text formatted by
 * TypefaceHelper, using HelveticaNeueRegular unless another font is given.
 */
using Android.Views;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using Java.Lang;

namespace CYRINO.Health.Droid.Infrastructure.Extensions
{
    public static class MenuExtension
    {
        public static void ApplyFont(this IMenu menu, FontType fontType = FontType.HelveticaNeueRegular)
        {
            var size = menu.Size();
            for (var i = 0; i < size; i++)
            {
                var menuItem = menu.GetItem(i);
                // Items without a title keep a null title.
                var text = menuItem.TitleFormatted?.ToString();
                var formattedText = text == null ? null : TypefaceHelper.GetTextFormated(text, fontType);

                menuItem.SetTitle(formattedText);
            }
        }
    }
}
