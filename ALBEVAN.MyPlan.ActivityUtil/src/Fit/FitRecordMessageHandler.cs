/*
 * Turns each FIT record message into timestamped events on up to three activity channels: heart
 * rate, location and bike data. A channel is created the first time a record carries a usable
 * value for it, so an absent channel means no record had such data. The calorie factory picks the
 * bike power calculator just from the bike-data channel existing. Every event's offset is the
 * record's raw FIT timestamp.
 */
using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Calculators;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    public class FitRecordMessageHandler : IFitMessageHandler
    {
        public void OnMessage(Mesg rawMessage, Activity activity)
        {
            var recordMesg = new RecordMesg(rawMessage);

            // A zero or missing heart rate adds no event.
            if (recordMesg.GetHeartRate() != null && (int)recordMesg.GetHeartRate() > 0)
            {
                Activity.Channel heartRateChannel;
                if (!activity.Channels.TryGetValue("heart-rate", out heartRateChannel))
                {
                    heartRateChannel = new Activity.Channel();
                    activity.Channels["heart-rate"] = heartRateChannel;
                }

                heartRateChannel.Events.Add(new HeartRateChannelEvent
                {
                    Offset = recordMesg.GetTimestamp().GetTimeStamp(),
                    BeatsPerMinute = (int)recordMesg.GetHeartRate()
                });
            }

            // Both coordinates must pass IsValid, so a fix with either one at zero or at an int
            // limit is dropped.
            if (IsValid(recordMesg.GetPositionLat()) && IsValid(recordMesg.GetPositionLong()))
            {
                Activity.Channel locationChannel;
                if (!activity.Channels.TryGetValue("location", out locationChannel))
                {
                    locationChannel = new Activity.Channel();
                    activity.Channels["location"] = locationChannel;
                }

                // Semicircles become degrees as value / 2^31 * 180, so 2^30 becomes 90.0 and -2^30
                // becomes -90.0. Distance, altitude and speed are stored as the record gives them.
                locationChannel.Events.Add(new LocationChannelEvent
                {
                    Offset = recordMesg.GetTimestamp().GetTimeStamp(),
                    // Outputs as semicircles; conver to decimal representation
                    Latitude = recordMesg.GetPositionLat().Value/System.Math.Pow(2,31)*(180.0),
                    Longitude = recordMesg.GetPositionLong().Value/System.Math.Pow(2,31)*(180.0),
                    Distance = recordMesg.GetDistance(),
                    Altitude = recordMesg.GetAltitude(),
                    Speed = recordMesg.GetSpeed()
                });
            }


            // An event is added when either power or cadence is positive, so it can hold a null or
            // zero power, and BikePowerCalorieCalculator skips null powers. Unlike the location
            // channel, speed here is converted to miles per hour.
            if ((recordMesg.GetPower() != null && (int)recordMesg.GetPower() > 0) || (recordMesg.GetCadence() != null && (int)recordMesg.GetCadence() > 0))
            {
                Activity.Channel bikeDataChannel;
                if (!activity.Channels.TryGetValue("bike-data", out bikeDataChannel))
                {
                    bikeDataChannel = new Activity.Channel();
                    activity.Channels["bike-data"] = bikeDataChannel;
                }

                bikeDataChannel.Events.Add(new BikeDataChannelEvent
                {
                    Offset = recordMesg.GetTimestamp().GetTimeStamp(),
                    Cadence = recordMesg.GetCadence(),
                    Power = recordMesg.GetPower(),
                    Speed = recordMesg.GetSpeed() != null
                        ? (double?) UnitConverter.MetersPerSecondToMilesPerHour(recordMesg.GetSpeed().Value)
                        : null
                });
            }
        }



        private static bool IsValid(int? intVal)
        {
            if (intVal.HasValue && intVal != 0 && intVal > int.MinValue && intVal < int.MaxValue)
            {
                return true;
            }
            return false;
        }
    }
}
