namespace CYRINO.Health.Droid.Views.Programs.Converters
{
    /// <summary>
    /// Content kinds that ContentTypeIconConverter gives an icon for.
    /// </summary>
    public enum ContentType
    {
        COACH,
        ASSESS,
        ASSESSMENT,
        PICTURE,
        AUDIO,
        SUMMARY,
        STRETCH,
        WARMUP,
        SONG,
        SONGLIST,
        COOLDOWN,
        RUN,
        LIST,
        MEASURE,
        PICTURESET,
        INTRO,
        OUTTRO,
        RACE,
        RECIPE,
        VIDEO
    }
}
