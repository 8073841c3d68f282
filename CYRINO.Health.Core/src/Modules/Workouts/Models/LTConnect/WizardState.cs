/*
 * Lists four wizard states, from DetailedHeartRateZoneQuetion (0) to Experience (3).
 */
namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
   public enum WizardState
    {
        DetailedHeartRateZoneQuetion,
        AnaerobicThresholdQuestion,
        PerceivedAT,
        Experience,
    }
}
