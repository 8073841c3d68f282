/*
 * Holds the Android state-attribute sets used as StateListDrawable keys. A negative attribute id
 * means the state must be absent, so Disabled matches any view that is not enabled.
 * StateListDrawable uses the first entry whose set matches, which is why the order in which
 * callers add these sets matters.
 */
namespace CYRINO.Health.Droid.CustomUI.Helpers
{
    public static class State
    {
        /// <summary>
        /// State for Android StateListDrawable in the order: Pressed, Default, Disabled, Focused
        /// </summary>
        public static int[][] OrderedUsingStates
        {
            get
            {
                // A new outer array is built on each read, so a caller may reorder it without
                // affecting other callers; the inner arrays are the shared static instances.
                return new[]
                       {
                           Pressed, // pressed state
                           Default, // default state
                           Disabled, // disabled state
                           Focused  // focused state
                       };
            }
        }

        public static int[] Default { get; } =
        {
            global::Android.Resource.Attribute.StateEnabled// default enabled state
        };

        /// <summary>
        /// Lists both pressed and enabled, so a disabled view that is pressed does not match it.
        /// </summary>
        public static int[] Pressed { get; } =
        {
            global::Android.Resource.Attribute.StatePressed,
            global::Android.Resource.Attribute.StateEnabled
        };

        /// <summary>
        /// The negated pressed id keeps this set from matching while the view is pressed.
        /// </summary>
        public static int[] Focused { get; } =
        {
            global::Android.Resource.Attribute.StateEnabled,
            global::Android.Resource.Attribute.StateFocused,
            -global::Android.Resource.Attribute.StatePressed
        };

        public static int[] Disabled { get; } =
        {
            -global::Android.Resource.Attribute.StateEnabled
        };
    }
}
