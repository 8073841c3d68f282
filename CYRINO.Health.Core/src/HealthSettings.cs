/*
 * Init runs Setup.Init first, then sets ColorSettings' primary and pressed colors to the color
 * guide's green and dark green.
 */
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core
{
    public static class HealthSettings
    {
        public static void Init()
        {
            Setup.Init();

            ColorSettings.PrimaryColor = AppRes.ColorGuide.Green;

            ColorSettings.PrimaryPressedColor = AppRes.ColorGuide.GreenDark;
        }
    }
}
