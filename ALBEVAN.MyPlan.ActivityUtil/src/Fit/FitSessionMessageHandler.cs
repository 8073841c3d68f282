using System;
using System.Linq;
using System.Text;
using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Extensions;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    public class FitSessionMessageHandler : IFitMessageHandler
    {
        public void OnMessage(Mesg rawMessage, Activity activity)
        {
            var sessionMesg = new SessionMesg(rawMessage);

            // Despite its name, this holds the session start time converted to local time.
            var endDateTime = sessionMesg.GetStartTime().GetDateTime().ToLocalTime(); /* Local time */
            var totalElapsedTime = sessionMesg.GetTotalElapsedTime() ?? 0f; /* In seconds */
            activity.StartTime = endDateTime;
            // End time is start plus total elapsed seconds. A missing elapsed time gives an end
            // time equal to the start time.
            activity.EndTime = endDateTime.AddSeconds(totalElapsedTime);
            activity.TimerSeconds = sessionMesg.GetTotalTimerTime() ?? 0f;

            // A missing sub-sport is passed as 0.
            activity.Type = (sessionMesg.GetSport().HasValue)
                ? ActivityType.FromFitSportAndSubSport((byte) sessionMesg.GetSport().Value, (byte) (sessionMesg.GetSubSport() ?? 0))
                : ActivityType.Unknown;

            // store distance info for calorie calcs 
            if (sessionMesg.GetTotalDistance() != null)
            {
                var distanceDetail = activity.GetDetails<DistanceDetail>();
                if (distanceDetail == null)
                {
                    distanceDetail = new DistanceDetail();
                    activity.Details["distance"] = distanceDetail;
                }
                // The total distance is given in meters; it is converted to miles and rounded
                // to 6 decimals.
                distanceDetail.DistanceInMiles = System.Math.Round((double)sessionMesg.GetTotalDistance() / 1609.344, 6);
            }

            // Requires a "heart-rate" detail created by earlier hr_zone messages. If the key is
            // absent, the indexer throws.
            if (sessionMesg.GetTimeInHrZone(0) != null)
            {
                var hrDetail = (activity.Details["heart-rate"] as HeartRateDetail);
                if (hrDetail.Zones.Count == 0)
                {
                    throw new Exception("Session message with heart rate zone info found, but no zone messages found above it");
                }

                int zoneNumber = 1;
                foreach (var zone in hrDetail.Zones)
                {
                    // Heart-rate time-in-zone is indexed from 1, so zone list entry n takes index
                    // n. Casting a null value to float throws.
                    zone.TimeInZone = (float) sessionMesg.GetTimeInHrZone(zoneNumber++);
                }
            }

            // Power zone times are applied only when the message has at least 5 entries.
            if (sessionMesg.GetNumTimeInPowerZone() >= 5)
            {
                var bikeData = (activity.Details["bike-data"] as BikeDataDetail);
                if (bikeData.PowerZones.Count == 0)
                {
                    throw new Exception("Session message with power zone info found, but no zone messages found above it");
                }

                int zoneNumber = 0;
                foreach (var zone in bikeData.PowerZones)
                {
                    // Power time-in-zone is indexed from 0, unlike heart rate, and follows the
                    // list order built by the power zone handler.
                    zone.TimeInZone = (float) sessionMesg.GetTimeInPowerZone(zoneNumber++);
                }
            }

            // The bike-data detail is created when any cadence or power summary exists. All of its
            // fields are then overwritten, including with nulls.
            if (sessionMesg.GetAvgCadence() != null || sessionMesg.GetMaxCadence() != null || 
                sessionMesg.GetAvgPower() != null || sessionMesg.GetMaxPower() != null)
            {
                BikeDataDetail detail;
                if (activity.Details.ContainsKey("bike-data"))
                {
                    detail = activity.Details["bike-data"] as BikeDataDetail;
                }
                else
                {
                    detail = new BikeDataDetail(activity);
                    activity.Details["bike-data"] = detail;
                }

                detail.AvgCadence = sessionMesg.GetAvgCadence();
                detail.MaxCadence = sessionMesg.GetMaxCadence();
                detail.AvgPower = sessionMesg.GetAvgPower();
                detail.MaxPower = sessionMesg.GetMaxPower();
                detail.ThresholdPower = sessionMesg.GetThresholdPower();
                detail.AvgSpeed = sessionMesg.GetAvgSpeed();
                detail.MaxSpeed = sessionMesg.GetMaxSpeed();
                detail.Distance = sessionMesg.GetTotalDistance() / 1609.344;
            }


            activity.InstructorId = ReadInstructorId(sessionMesg);
            activity.InstructorName = ReadInstructorName(sessionMesg);
        }

        /// <summary>
        /// Reads the instructor id from a session message.
        /// 
        /// The instructor id is stored in the instructor_id developer field.
        /// This method converts the byte array that we get from the fit
        /// development fields into an integer.
        /// </summary>
        private static int? ReadInstructorId(SessionMesg msg)
        {
            // The developer field holds the id as UTF-8 text. Text that does not parse as a number
            // gives null.
            var value = GetCustomFieldValue(msg, "instructor_id") as byte[];
            if (value == null || value.Length == 0)
            {
                return null;
            }

            var asString = Encoding.UTF8.GetString(value, 0, value.Length);
            return asString?.ParseInt32();
        }

        private static string ReadInstructorName(SessionMesg msg)
        {
            var value = GetCustomFieldValue(msg, "instructor_name") as byte[];
            if (value == null || value.Length == 0)
            {
                return null;
            }

            // Trailing NUL padding is trimmed from the decoded name.
            return Encoding.UTF8.GetString(value, 0, value.Length)?.TrimEnd('\0');
        }

        /// <summary>
        /// Pulls a custom field named <paramref name="fieldName"/> out of a session
        /// message.  Returns null if a field with the specified name cannot be found.
        /// </summary>
        /// <param name="msg">The session message</param>
        /// <param name="fieldName">The name of the field to look for</param>
        /// <returns>
        /// The value of the field, or null if no field with the specified
        /// name was found.
        /// </returns>
        private static object GetCustomFieldValue(SessionMesg msg, string fieldName)
        {
            var field = msg.DeveloperFields.FirstOrDefault(f => f.Name == fieldName);

            return field?.GetValue();
        }
    }
}
