/*
 * Holds the app-wide platform switch and static resource holders: dialog messages, layout
 * dimensions, external page titles and link templates, and a named color palette. Other code sets
 * Platform, and PlatformValue and the Invoke extensions read it, so a per-platform choice depends
 * on what Platform holds when it runs. The nested holders fill their values in static constructors
 * or property initializers, which the runtime runs before first use, and ColorGuide supplies the
 * colors the style classes in the other AppRes parts are built from.
 */
using System;
using System.ServiceModel;
using Plugin.DeviceInfo;

namespace CYRINO.Health.Core.Resources
{
    public static partial class AppRes
    {
        /// <summary>
        /// Every platform check in AppRes reads this property, and nothing here assigns it. It
        /// holds the enum's default until startup code sets it, and any value computed earlier
        /// keeps the branch chosen at that time.
        /// </summary>
        public static PlatformType Platform { get; set; }

        /// <summary>
        /// Only an exact match with PlatformType.iOS yields iosValue; any other Platform value
        /// yields androidValue. Example: PlatformValue(ColorGuide.Transparent, ColorGuide.Gray10)
        /// gives Transparent on iOS and Gray10 everywhere else.
        /// </summary>
        public static T PlatformValue<T>(T iosValue, T androidValue)
        {
            return Platform == PlatformType.iOS ? iosValue : androidValue;
        }

        /// <summary>
        /// This extension on PlatformType runs the action synchronously only when it names the
        /// current Platform, so Platform must be set first. A null action or a different platform
        /// does nothing and raises no error.
        /// </summary>
        public static void Invoke(this PlatformType platform, Action action)
        {
            if (Platform == platform && action != null)
            {
                action.Invoke();
            }
        }

        /// <summary>
        /// Async counterpart of Invoke. It awaits the delegate's task only for a matching platform
        /// and a non-null delegate. Otherwise the returned task completes without running anything,
        /// and exceptions from the awaited task reach the caller's await.
        /// </summary>
        public static async System.Threading.Tasks.Task InvokeAsync(this PlatformType platform, Func<System.Threading.Tasks.Task> action)
        {
            if (Platform == platform && action != null)
            {
                await action();
            }
        }

        /// <summary>
        /// Reads the device-info plugin on every access instead of caching, as Version below does.
        /// </summary>
        public static string Model => CrossDeviceInfo.Current.Model;

        public static string Version => CrossDeviceInfo.Current.Version;


        /// <summary>
        /// Each message property is settable. The static constructor runs before the first access
        /// of any member, setters included, so a value assigned by other code is never overwritten
        /// by these defaults.
        /// </summary>
        public static class NoAccessDialogViewModelResources
        {
            public static string NoAccessDefaultMessage { get; set; }
            public static string NoAccessToLocationServicesMessage { get; set; }
            public static string NoAccessToLocationServicesTitleIOS { get; set; }
            public static string GPSDisabledMessageAndroid { get; set; }
            public static string GPSDisabledMessageIOS { get; set; }
            public static string NoAccessToTheInternet { get; set; }

            static  NoAccessDialogViewModelResources()
            {
                NoAccessDefaultMessage = "You don't have\naccess to use this feature.";
                NoAccessToLocationServicesMessage = "To start your workout, please go to your phone’s settings and turn on Location Services.";
                NoAccessToTheInternet = "You have no internet connection.";
                GPSDisabledMessageAndroid = "Your GPS seems to be disabled, do you want to enable it?";
                GPSDisabledMessageIOS = "You don't have access to location services.";
                NoAccessToLocationServicesTitleIOS = "Location Services Disabled";
            }
        }

        public static class Dimensions
        {
            public static float TabBarSeparatorThickness { get; set; }

            public static float TabBarOffCenter { get; set; }

            public static float AttributedTextLineSpacing { get; set; }

            static Dimensions()
            {
                Init();
            }

            /// <summary>
            /// Public so the three values can be reset to these defaults after other code changes
            /// them. The static constructor calls it so they are filled before the first read.
            /// </summary>
            public static void Init()
            {
                TabBarSeparatorThickness = 2.0f;
                TabBarOffCenter = 25.0f;
                AttributedTextLineSpacing = 8.3f;
            }
        }

        /// <summary>
        /// The class can be instantiated, but every member is static, so the public constructor
        /// makes an object that holds nothing.
        /// </summary>
        public class ExternalWebAppViewModelResources
        {
            public static string LtBucksTitle => "CYRINO BUCK$";

            public static string HealthStoreTitle => String.Empty;

            public static string ExperienceLifeTitle => String.Empty;

            public static string MemberAdvantageTitle => string.Empty;

            public static string CreateAccountTitle => "Create Account";

            public static string CourtReservationsTitle => "Court Reservations";

            /// <summary>
            /// The link templates are composite format strings. {0} and, where present, {1} are
            /// slots the caller fills, for example with string.Format.
            /// </summary>
            public static string LTBucksLink => "https://rewards.crestline.example/mybucks/Home?SSOID={0}";
            public static string HealthStoreLink => "https://shop.crestline.example/?SSOID={0}&PARTYID={1}&APPS=MOBILE";
            public static string ExperienceLifeLink => "https://magazine.crestline.example/latest/";
            public static string MemberAdvantageLink => "https://shop.crestline.example/Member-Advantage/c/offers?csrfPreventionSalt=YOUR_CSRF_SALT&ssoid={0}&user={1}";
            public static string MemberAdvantageBucksLink => "https://shop.crestline.example/Member-Advantage/Gift-Cards/c/GiftCards?csrfPreventionSalt=YOUR_CSRF_SALT&ssoid={0}";
            /// <summary>
            /// Two literals joined with +. The doubled braces become single braces only when the
            /// string passes through a composite format call, which also fills the {0} slot. Used
            /// unformatted, the braces stay doubled.
            /// </summary>
            public static string ChangeClubLink => "javascript:$(\"#DropDownClubId\").val('{0}').change();"+
                                                  "$(document).ajaxStop(function() {{$.each($('.sub-menu-item a'), function(i, val) {{ $(val).attr('href', $(val).attr('href') + '#navBottom') }});}});";
            public static string LtBucksInfoLink => "https://shop.crestline.example/aboutbucks?SSOID={0}";
            /// <summary>
            /// These two forward to AppSettings on each read, so they follow its current values.
            /// </summary>
            public static string AccountLink => AppSettings.AccountLink;
            public static string ResetPasswordLink => AppSettings.ResetPasswordLink;

            public ExternalWebAppViewModelResources()
            {

            }
        }

        /// <summary>
        /// Named palette used by the style definitions. Each get-only property with an initializer
        /// is created once when ColorGuide is first used, and every read returns that same
        /// instance. The arguments are red, green and blue; a fourth argument fills the slot that
        /// CalculateClickableColor fills from Alpha.
        /// </summary>
        public static class ColorGuide
        {
            public static XColor GreenDark { get; } = new XColor(59, 96, 16);

            public static XColor GreenMid { get; } = new XColor(67, 116, 11);

            public static XColor Green { get; } = new XColor(83, 131, 27);

            public static XColor BrandSuccess { get; } = new XColor(118, 189, 35);

            public static XColor GoalActive { get; } = new XColor(182, 220, 140);

            public static XColor Yellow { get; } = new XColor(255, 204, 0);

            public static XColor Gray4 { get; } = new XColor(68, 68, 68);

            public static XColor Gray5 { get; } = new XColor(112, 112, 112);

            public static XColor Gray7 { get; } = new XColor(153, 153, 153);

            public static XColor Gray8 { get; } = new XColor(170, 170, 170);

            public static XColor Gray9 { get; } = new XColor(204, 204, 204);

            public static XColor Gray10 { get; } = new XColor(221, 221, 221);

            public static XColor Gray11 { get; } = new XColor(232, 232, 232);

            public static XColor GrayTabs { get; } = new XColor(240, 240, 240);

            public static XColor Gray12 { get; } = new XColor(244, 244, 244);

            public static XColor White { get; } = new XColor(255, 255, 255);

            public static XColor CompleteBg { get; } = new XColor(244, 250, 238);

            public static XColor InstructorTagBg { get; } = new XColor(237, 250, 243);

            public static XColor FocusTagBg { get; } = new XColor(233, 246, 255);

            public static XColor CategoryTagBg { get; } = new XColor(250, 244, 239);

            public static XColor IncompleteBg { get; } = new XColor(254, 247, 247);

            public static XColor BrandDanger { get; } = new XColor(201, 51, 37);

            public static XColor NotificationBg { get; } = new XColor(223, 90, 79);

            public static XColor DarkRed { get; } = new XColor(143, 35, 20);

            public static XColor Transparent { get; } = new XColor(0, 0, 0, 0);

            public static XColor Transparent30 { get; } = new XColor(0, 0, 0, 76);

            public static XColor Transparent50 { get; } = new XColor(0, 0, 0, 127);

            public static XColor LogoGreen { get; } = new XColor(158, 194, 45);

            public static XColor GreenLight { get; } = new XColor(116, 191, 1);

            public static XColor Black { get; } = new XColor(0, 0, 0);

            public static XColor Gray1 { get; } = new XColor(21, 21, 21);

            public static XColor Gray2 { get; } = new XColor(34, 34, 34);

            public static XColor Gray2Alpha { get; } = new XColor(34, 34, 34, 20);

            public static XColor Gray14 { get; } = new XColor(182, 182, 182);

            public static XColor Gray15 { get; } = new XColor(245, 245, 245);

            public static XColor Gray16 { get; } = new XColor(250, 250, 250);

            public static XColor Zone1 { get; } = new XColor(134, 174, 0);

            public static XColor Zone2 { get; } = new XColor(251, 236, 97);

            public static XColor Zone3 { get; } = new XColor(244, 186, 16);

            public static XColor Zone4 { get; } = new XColor(255, 148, 0);

            public static XColor Zone5 { get; } = new XColor(189, 0, 0);

            public static XColor Zone2Text { get; } = new XColor(239, 210, 37);

            public static XColor GrayAction { get; } = new XColor(68, 68, 68, 222);

            public static XColor GrayActionDisabled { get; } = new XColor(68, 68, 68, 66);

            public static XColor GreenAlfa { get; } = new XColor(83, 131, 27, 77);

            public static XColor BlackTransparent54 { get; } = new XColor(0, 0, 0, 138);

            public static XColor White2 { get; } = new XColor(255, 255, 255, 77);

            public static XColor White3 { get; } = new XColor(255, 255, 255, 171);
        }
    }
}
