using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Calculators;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    public class FitWorkoutStepMessageHandler : IFitMessageHandler
    {
        /// <summary>
        /// Running offset in seconds across steps. This state lives per handler instance, so one
        /// instance must serve only one file.
        /// </summary>
        private uint _nextOffset;
        public void OnMessage(Mesg rawMessage, Activity activity)
        {
            var workoutStepMesg = new WorkoutStepMesg(rawMessage);

            // the only step target type we track is heart rate, ignore everything else
            if (workoutStepMesg.GetTargetType() == WktStepTarget.HeartRate)
            {
                // Only heart-rate target steps with a duration get a zone event. Every step with a
                // time duration advances the offset below.
                if (workoutStepMesg.GetDurationValue() != null)
                {
                    Activity.Channel target;
                    if (!activity.Channels.TryGetValue("heart-rate-zone-target", out target))
                    {
                        target = new Activity.Channel();
                        activity.Channels["heart-rate-zone-target"] = target;
                    }

                    target.Events.Add(new HeartRateZoneTargetChannelEvent
                    {
                        Offset = _nextOffset,
                        Zone = (HeartRateZoneEnum)workoutStepMesg.GetTargetValue()
                    });
                }
            }

            // Duration is in milliseconds and integer-divided, so 300000 gives 300 and
            // 1500 gives 1.
            if (workoutStepMesg.GetDurationType() == WktStepDuration.Time && workoutStepMesg.GetDurationValue() != null)
            {
                _nextOffset += ((uint)workoutStepMesg.GetDurationValue() / 1000);
            }
        }
    }
}
