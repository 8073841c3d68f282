using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.Views.Goal
{
    /// <summary>
    /// Drawables of the goal calendar's tracking answer, looked up by name in this app's package.
    /// </summary>
    public static class AppResources
    {
        public static class Drawable
        {
            public static int DayActiveId => AppResHelper.GetImageId("day_active");
            public static int DayFailedId => AppResHelper.GetImageId("day_failed");
            public static int NoButtonNormalId => AppResHelper.GetImageId("no_button_normal");
            public static int YesButtonSelectedId => AppResHelper.GetImageId("yes_button_selected");
        }
    }
}
