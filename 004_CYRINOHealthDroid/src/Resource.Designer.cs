#pragma warning disable 1591

namespace CYRINO.Health.Droid
{
    public partial class Resource
    {

        public partial class Drawable
        {

            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }
        }

        public class Font
        {

            static Font()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Font()
            {
            }

            // aapt resource value: 0x7f030000
            public const int roboto_black = 2130903040;

            // aapt resource value: 0x7f030001
            public const int roboto_bold = 2130903041;

            // aapt resource value: 0x7f030002
            public const int roboto_light = 2130903042;

            // aapt resource value: 0x7f030003
            public const int roboto_regular = 2130903043;

            // aapt resource value: 0x7f030004
            public const int robotoslab_bold = 2130903044;

            // aapt resource value: 0x7f030005
            public const int robotoslab_light = 2130903045;

            // aapt resource value: 0x7f030006
            public const int robotoslab_regular = 2130903046;

            // aapt resource value: 0x7f030007
            public const int robotoslab_thin = 2130903047;
        }
    }
}
#pragma warning restore 1591
