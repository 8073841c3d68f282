#pragma warning disable 1591

namespace CYRINO.Health.Droid {
    
    
    /// <summary>
    ///  Helper class that fetches and returns resource identifier
    /// </summary>
    public partial class Resource {
        
        public partial class Style {
            
            public const int AlertDialogTheme = 2131558400;
            public const int AppTheme_Common_AlertDialog = 2131558401;
            public const int Base_Theme_MaterialComponents_Light_Dialog_Alert = 2131558402;
            public const int CalendarDayAppearanceStyle = 2131558403;
            public const int CalendarWeekDayAppearanceStyle = 2131558404;
            public const int DialogTheme_Container = 2131558405;
            public const int HomeLanding_Popup_Menu = 2131558406;
            public const int InterrupterDialogTheme = 2131558407;
            public const int ThemeBaseDialog = 2131558408;
            public const int Theme_App_Dialog = 2131558409;
            public const int Theme_Dark_Fullscreen = 2131558410;
            public const int Theme_Dialog = 2131558411;
            public const int ZTLabelMedium_thirteenExtraBold_primarySecond_center = 2131558412;

            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }

        public partial class Xml {
            
            // aapt resource value: 0x7f080000
            public const int Empty = 2131230720;

            // aapt resource value: 0x7f080001
            public const int provider_paths = 2131230721;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
