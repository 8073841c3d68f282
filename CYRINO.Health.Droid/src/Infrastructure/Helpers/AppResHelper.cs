/*
 * Looks up a drawable resource id by name in the application's own package; GetIdentifier returns
 * 0 when no drawable has that name.
 */
using Android.App;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class AppResHelper
    {
        public static int GetImageId(string drawableName)
        {
            return Application.Context.Resources.GetIdentifier(drawableName, "drawable", Application.Context.PackageName);
        }
    }
}
