/*
 * Holds one heart-rate sample for a cardio recap: the beats per minute measured at a given second.
 */
namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio
{
    public class CardioRecapPointBPMItemModel
    {
        public int BeatsPerMinute { get; set; }
        public int Second { get; set; }

        public CardioRecapPointBPMItemModel(int second, int bpm)
        {
            Second = second;
            BeatsPerMinute = bpm;
        }
    }
}
