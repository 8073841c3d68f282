/*
 * Screen kinds; NotForSave is the zero default, followed by three named screens.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum ScreenName
    {
        NotForSave,
        WorkoutVideo,
        ProgramPreview,
        ProgramTask
    }
}
