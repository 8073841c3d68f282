/*
 * Training data states: not loaded, expired, up to date or canceled.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum TrainingDataStateInfo
    {
        NotLoaded,
        Expired,
        UpToDate,
        Canceled
    }
}
