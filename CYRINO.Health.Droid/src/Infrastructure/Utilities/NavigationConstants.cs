/*
 * Holds two string keys: a view-model request key and a tab bar type key.
 */
namespace CYRINO.Health.Droid.Infrastructure.Utilities
{
    public static class NavigationConstants
    {
        public static string ViewModelRequest { get; } = "__mvxViewModelRequest";

        public static string TabBarType { get; } = "tabbarType";
    }
}
