namespace CYRINO.Health.Core.Localization.I18n
{
    /// <summary>
    /// Localized strings of the video filters.
    /// </summary>
    public static class I18nStrings
    {
        public static string DurationMore60Minutes => "60+ Minutes";
    }
}
