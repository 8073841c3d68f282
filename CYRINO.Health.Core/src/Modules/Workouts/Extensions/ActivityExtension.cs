/*
 * Turns stored workout records into serialized activity payloads, and parses such payloads back
 * into models. A cardio record becomes an Activity with a heart-rate channel, an optional location
 * channel and per-zone details. That Activity is thinned by SkipActivityData, serialized with the
 * compressed JSON transformer and placed into a WorkoutActivityModel, whose string form is
 * returned. A strength record becomes a single exercise event. ToWorkoutActivityModel reads the
 * Detail and Channels properties back out, and SafeActivityFromJson falls back to the plain JSON
 * transformer when the compressed one throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Util;
using ALBEVAN.MyPlan.ActivityUtil.JSON;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CYRINO.Health.Core.Modules.Workouts.Extensions
{
    public static class ActivityExtension
    {
        /// <summary>
        /// Replaces the record's WorkoutId in the result when the cardio record is a trainer
        /// workout.
        /// </summary>
        private const Int32 CustomWorkoutId = 260;
        /// <summary>
        /// Cardio records with this id also get distance and speed details.
        /// </summary>
        public const Int32 ManualWorkoutId = 261;

        /// <summary>
        /// Has no fallback, unlike SafeActivityFromJson, so transformer errors reach the caller.
        /// </summary>
        public static Activity ActivityFromData(this Byte[] data)
        {
            var ms = new MemoryStream(data) { Position = 0 };

            return new CompressedJsonActivityTransformer().Deserialize(ms);
        }

        public static Activity ActivityFromJson(this String json) => new CompressedJsonActivityTransformer().Deserialize(json);

        /// <summary>
        /// If the compressed transformer throws, the plain JSON transformer is tried. The original
        /// error is logged only when that fallback returns null, and a successful fallback logs a
        /// warning instead. An exception from the fallback itself propagates.
        /// </summary>
        public static Activity SafeActivityFromJson(this String json)
        {
            Activity result = null;
            try
            {
                result = new CompressedJsonActivityTransformer().Deserialize(json);
            }
            catch (Exception e)
            {
                result = new JSONActivityTransformer().Deserialize(json);

                if (result == null)
                {
                    Logger.Error($"ActivityFromJson.Deserialize(): {e.Message}");
                }
                else
                {
                    Logger.Warn("FIXED CORRUPTED CARDIO WORKOUT");
                }
            }
            return result;
        }

        /// <summary>
        /// Serializes into memory and reads the bytes back as UTF-8 text.
        /// </summary>
        public static String JsonFromActivity(Activity activity)
        {
            using (var ms = new MemoryStream())
            {
                new CompressedJsonActivityTransformer().Serialize(activity, ms);
                // Rewinds after writing; reading from the end position would return an empty
                // string.
                ms.Position = 0;
                return new StreamReader(ms, Encoding.UTF8).ReadToEnd();
            }
        }

        /// <summary>
        /// Expects a JSON object with Detail and Channels properties. Any failure is logged and
        /// yields an empty model, so callers cannot tell bad input from an empty workout.
        /// </summary>
        public static WorkoutActivityModel ToWorkoutActivityModel(this String json)
        {
            try
            {
                var obj = JObject.Parse(json);
                Logger.Debug(json, CYRINO.Mobile.Logging.LogLevel.Debug);

                var detail = JsonConvert.DeserializeObject<Detail>(obj.Property("Detail").Value.ToString());

                // The Channels value is turned back into text and parsed with the fallback-capable
                // reader. A null result makes the next line throw, which lands in the catch below.
                var channelActivity = obj.Property("Channels").Value.ToString().SafeActivityFromJson();

                // Speed fields are derived from the channel data here, because cardio records only
                // attach an empty SpeedDetail. The cast assumes the "speed" entry is a
                // SpeedDetail.
                if (channelActivity.Details.ContainsKey("speed"))
                {
                    ((SpeedDetail) channelActivity.Details["speed"]).CalculateFields(channelActivity);
                }

                return new WorkoutActivityModel(detail, channelActivity);
            }
            catch (Exception e)
            {
                Logger.Error($"ToWorkoutActivityModel: {e.Message}");
                Logger.Error(e.StackTrace);

                return new WorkoutActivityModel();
            }
        }

        /// <summary>
        /// Keeps every step-th element, where step is Count / desiredLength using integer division.
        /// Example: 1000 points with a desired 300 gives step 3, indices 0, 3, 6 and so on, so 334
        /// items remain, more than desired. A desired length of 0, or a step of 0 or 1 (for example
        /// 500 points wanting 300), returns the list unchanged.
        /// </summary>
        private static List<T> SkipData<T>(List<T> list, Int32 desiredLength)
        {
            if (desiredLength != 0)
            {
                Int32 step = list.Count/desiredLength;
                if (step > 1)
                {
                    list = list.Where((t, i) => i%step == 0).Select(r => r).ToList();
                }
            }

            return list;
        }


        /// <summary>
        /// Splits events into windows of step. For each zone it keeps the lowest and highest
        /// reading inside the half-open range [Low, High). It does the same for readings below the
        /// lowest Low or at or above the highest High. Each window contributes at most 2 × (zones +
        /// 1) events, and an empty zones list makes Min throw.
        /// </summary>
        private static List<HeartRateChannelEvent> SkipHrData(List<HeartRateChannelEvent> events, List<HeartRateZone> zones, Int32 step)
        {
            List<HeartRateChannelEvent> result = new List<HeartRateChannelEvent>();
            Int32 i = 0;
            Int32 minZoneValue = zones.Min(r => r.LowHeartRate);
            Int32 maxZoneValue = zones.Max(r => r.HighHeartRate);

            // Loops while Count > (i − 1) × step. Example: with 65 events and step 30, i runs from
            // 0 to 3, covering windows 0–29, 30–59 and 60–64. The final pass skips 90 items and
            // sees an empty window.
            for (; events.Count > (i - 1)*step; ++i)
            {
                var currentSet = events.Skip(step*i).Take(step);

                foreach (var zone in zones)
                {
                    var eventsByZone = currentSet.Where(r => zone.LowHeartRate <= r.BeatsPerMinute && zone.HighHeartRate > r.BeatsPerMinute).OrderBy(r => r.BeatsPerMinute).ToList();

                    if (eventsByZone.Any())
                    {
                        // After ordering by BPM, the first item is the zone minimum. The Count > 1
                        // check below keeps a lone event from being added twice as both minimum
                        // and maximum.
                        result.Add(eventsByZone.FirstOrDefault());
                    }

                    if (eventsByZone.Count > 1)
                    {
                        result.Add(eventsByZone.LastOrDefault());
                    }
                }

                var outLimit =
                    currentSet.Where(x => minZoneValue > x.BeatsPerMinute || !(x.BeatsPerMinute < maxZoneValue))
                        .OrderBy(r => r.BeatsPerMinute)
                        .ToList();

                if (outLimit.Any())
                {
                    result.Add(outLimit.FirstOrDefault());
                }

                if (outLimit.Count > 1)
                {
                    result.Add(outLimit.LastOrDefault());
                }
            }

            // Picks were collected zone by zone, so they are reordered by time offset to restore
            // channel order.
            return result.OrderBy(r => r.Offset).ToList();
        }

        /// <summary>
        /// Only zones with recorded time take part. The window size is fixed at 30 whatever
        /// desiredLength is; desiredLength only decides whether thinning happens. The method
        /// assumes a HeartRateDetail exists under "heart-rate".
        /// </summary>
        private static void SkipHrData(Activity activity, Int32 desiredLength)
        {
            List<HeartRateChannelEvent> events = activity.Channels["heart-rate"].Events.Cast<HeartRateChannelEvent>().ToList();
            List<HeartRateZone> zones = ((HeartRateDetail) activity.Details["heart-rate"]).Zones.Where(r => r.TimeInZone > 0).ToList();

            if (desiredLength != 0 && events.Count > desiredLength)
            {
                Int32 step = 30;
                var result = SkipHrData(events, zones, step);
                activity.Channels["heart-rate"].Events = result.Cast<Activity.Channel.Event>().ToList();
            }
        }

        /// <summary>
        /// Each channel is thinned only if present. With the default lengths of 0, both helpers
        /// leave the data untouched.
        /// </summary>
        public static void SkipActivityData(this Activity activity, Int32 hrDataDesiredLength = 0, Int32 locDataDesiredLength = 0)
        {
            if (activity.Channels.Keys.Any(r => r == "heart-rate"))
            {
                SkipHrData(activity, hrDataDesiredLength);
            }

            if (activity.Channels.Keys.Any(r => r == "location"))
            {
                activity.Channels["location"].Events = SkipData(activity.Channels["location"].Events, locDataDesiredLength);
            }
        }

        /// <summary>
        /// Seconds between the two times minus the accumulated pause delta, truncated to whole
        /// seconds. Example: a sample 90.7 s after start with delta 10 gives 80.
        /// </summary>
        private static UInt32 GetOffset(DateTime time1, DateTime time2, UInt32 delta)
        {
            return (UInt32) (TimeSpan.FromTicks(time1.Ticks - time2.Ticks).TotalSeconds - delta);
        }

        private static UInt32 GetOffset(Int64 time1, DateTime time2)
        {
            return (UInt32) TimeSpan.FromTicks(time1 - time2.Ticks).TotalSeconds;
        }

        /// <summary>
        /// Builds a cardio Activity. The nickname is the first name, a space, and the initial of
        /// the last name, or nothing after the space when the last name is empty.
        /// </summary>
        public static String ToActivityData(this DBZoneUserWorkout data, IMember user, Action callBack = null)
        {
            var activity = new Activity
            {
                StartTime = data.DateStarted,
                EndTime = data.DateEnded,
                Description = data.ExerciseType,
                TimerSeconds = data.Duration,
                Performer = new ActivityPerformer
                {
                    FirstName = user.MemberFirstName,
                    LastName = user.MemberLastName,
                    Nickname = $"{user.MemberFirstName} {(String.IsNullOrEmpty(user.MemberLastName) ? String.Empty : user.MemberLastName.Substring(0, 1))}"
                }
            };

            // Zones come from the metabolic profile, ordered by GetZoneOrder. Without a monitor,
            // four fixed bands are used: 40–100, 100–120, 120–140 and 140–180.
            List<ProfileZone> zones = new List<ProfileZone>();
            if (!data.WithoutCardioMonitor)
            {
                zones = data.MethabolicProfile.GetNetModel().Zones.OrderBy(r => r.GetZoneOrder()).ToList();
            }
            else
            {
                zones.Add(new ProfileZone() { Name = "", HeartRate = new HeartRate() { Max = 100, Min = 40 } });
                zones.Add(new ProfileZone() { Name = "", HeartRate = new HeartRate() { Max = 120, Min = 100 } });
                zones.Add(new ProfileZone() { Name = "", HeartRate = new HeartRate() { Max = 140, Min = 120 } });
                zones.Add(new ProfileZone() { Name = "", HeartRate = new HeartRate() { Max = 180, Min = 140 } });
            }

            var hrData = data.HeartRateData.ToList();

            // A workout with no samples gets one synthetic reading at the start time. It uses the
            // lowest zone minimum, or MINIMUM_HEART_RATE when that is 0, so the channel is never
            // empty and zone time is computed from that single reading.
            if (hrData.Count == 0)
            {
                var minHr = zones.Min(x => x.HeartRate.Min);
                if (minHr == 0)
                {
                    minHr = Constants.MINIMUM_HEART_RATE;
                }
                hrData.Add(new DBHeartRateData { DBWorkoutSessionKey = data.Key, Time = data.DateStarted, Rate = minHr });
            }


            var sortedHrd = hrData.OrderBy(hrd => hrd.Time);
            UInt32 lastOffset = 0, delta = 0;
            var heartRateEvents = new List<HeartRateChannelEvent>();
            foreach (var hrd in sortedHrd)
            {
                // Deltas accumulate across samples, so each offset subtracts every delta seen so
                // far, not just its own.
                delta += hrd.Delta;
                var offset = GetOffset(hrd.Time, data.DateStarted, delta);
                // Samples whose offset would go backwards are dropped, which keeps channel offsets
                // non-decreasing; equal offsets are kept.
                if (offset >= lastOffset)
                {
                    var eventArg = new HeartRateChannelEvent
                    {
                        BeatsPerMinute = hrd.Rate,
                        Offset = offset
                    };

                    heartRateEvents.Add(eventArg);
                    lastOffset = offset;
                }
            }

            activity.Channels.Add("heart-rate", new Activity.Channel
            {
                Events = heartRateEvents.Cast<Activity.Channel.Event>().ToList()
            });

            // The location channel exists only for tracked routes. An empty route gets one default
            // event so the channel still has data.
            if (data.TrackRoute)
            {
                var locationEvents = data.RouteData.Select(r => r.GetNetModel()).OrderBy(le => le.TimeStamp)
                    .Select(le => new LocationChannelEvent
                    {
                        Altitude = (Single) le.Altitude,
                        Latitude = le.Latitude,
                        Longitude = le.Longitude,
                        Speed = (Single) le.Speed,
                        Distance = le.Distance,
                        Offset = GetOffset(le.TimeStamp.Ticks, data.DateStarted)
                    }).ToList();

                if (locationEvents.Count == 0)
                {
                    locationEvents.Add(new LocationChannelEvent());
                }

                activity.Channels.Add("location", new Activity.Channel
                {
                    Events = locationEvents.Cast<Activity.Channel.Event>().ToList()
                });
            }

            var heartRateDetail = new HeartRateDetail();

            // Zone time is the duration times the share of samples in the zone. Example: 50 of 200
            // samples with a Duration of 1800 gives 450. The first zone also takes readings below
            // its minimum, and a zone with Max 0, or the fifth zone, has no upper bound. Both
            // bounds are inclusive, so a reading of 100 counts in both 40–100 and 100–120. Zone
            // keys are the index plus 1.
            for (Int32 i = 0; i < zones.Count; i++)
            {
                var items = hrData.Where(o => (o.Rate >= zones[i].HeartRate.Min || (i == 0 && o.Rate <= zones[i].HeartRate.Min))
                                              && (o.Rate <= zones[i].HeartRate.Max || zones[i].HeartRate.Max == 0 || i == 4))
                    .ToList();

                Single timeInZone = hrData.Count == 0 ? 0 : data.Duration*((Single) items.Count/hrData.Count);

                heartRateDetail.Zones.Add(new HeartRateZone
                {
                    HighHeartRate = zones[i].HeartRate.Max,
                    LowHeartRate = zones[i].HeartRate.Min,
                    Key = (HeartRateZoneEnum) (i + 1),
                    TimeInZone = timeInZone
                });
            }

            activity.Details.Add("heart-rate", heartRateDetail);
            // The SpeedDetail is left empty here; its fields are calculated when the payload is
            // read back.
            if (data.WorkoutId == ManualWorkoutId)
            {
                var distanceDetail = new DistanceDetail() { DistanceInMiles = data.Distance };
                var speedDetail = new SpeedDetail();
                activity.Details.Add("distance", distanceDetail);
                activity.Details.Add("speed", speedDetail);
            }

            // Thinning runs after zone times are computed, so those times reflect every sample.
            // SkipHrData then relies on those times to filter zones.
            SkipActivityData(activity, hrDataDesiredLength: Constants.WorkoutDetailsDesiredHrDataSize, locDataDesiredLength: Constants.WorkoutDetailsDesiredLocDataSize);

            // The type defaults to heart-rate zone targeting and is overridden below for workouts
            // without a monitor.
            var result = new WorkoutActivityModel(data)
                         {
                             Detail =
                             {
                                 WorkoutId = data.IsTrainerWorkout? CustomWorkoutId : data.WorkoutId,
                                 Type = "heart-rate-zone-target"
                             }
                         };

            if (data.WithoutCardioMonitor)
            {
                result.Detail.Type = "withouthr";
            }

            // Here the callback runs before serialization; the strength variant calls it
            // afterwards.
            callBack?.Invoke();

            result.Detail.IsCustom = data.IsTrainerWorkout;
            Activity activityParam = activity;
            String resultChannel = JsonFromActivity(activityParam);
            result.Channels = resultChannel;

            return result.ToString();
        }

        /// <summary>
        /// Builds a strength Activity with a single exercise event holding every exercise, its sets
        /// and the tags. The workout id is stored in a "strength-workout" detail.
        /// </summary>
        public static String ToActivityData(this DBUserWorkout data, IMember user, Action callBack = null)
        {
            var activity = new Activity
            {
                StartTime = data.DateStarted,
                EndTime = data.DateEnded,
                Description = string.Empty,
                Performer = new ActivityPerformer
                {
                    FirstName = user.MemberFirstName,
                    LastName = user.MemberLastName,
                    Nickname = $"{user.MemberFirstName} {(String.IsNullOrEmpty(user.MemberLastName) ? String.Empty : user.MemberLastName.Substring(0, 1))}"
                }
            };

            var workoutDetail = new WorkoutDetail { WorkoutId = data.WorkoutId };
            activity.Details.Add("strength-workout", workoutDetail);

            var workoutChannelEvent = new ExerciseChannelEvent
            {
                Exercises = data.Exercises.Select(e => new Exercise
                {
                    DidComplete = e.DidComplete,
                    Id = e.ExerciseId,
                    Sets = e.Sets.Select(s => new ExerciseSet { Reps = s.Reps, Rest = s.Rest, Weight = s.Weight, IsCompleted = s.IsCompleted, ExerciseId = s.ExerciseId }).ToList()
                }).ToList(),
                Tags = data.Tags.Select(t => new Tag { Type = t.Type, Value = t.Value }).ToList()
            };

            var channelEvents = new List<ExerciseChannelEvent>();
            channelEvents.Add(workoutChannelEvent);
            activity.Channels.Add("strength-workout", new Activity.Channel
            {
                Events = channelEvents.Cast<Activity.Channel.Event>().ToList()
            });

            var result = new WorkoutActivityModel(data) { Detail = { WorkoutId = data.WorkoutId, Type = "strength-workout" } };
            var resultChannel = JsonFromActivity(activity);
            result.Channels = resultChannel;
            var resultJson = result.ToString();

            callBack?.Invoke();

            return resultJson;
        }

        /// <summary>
        /// Walks items in list order. Data 0 marks a pause and any other value a resume, and each
        /// pause-to-resume span adds its seconds. Example: a pause at 60 s and a resume at 180 s
        /// adds 120. A second pause overwrites an open one, a resume with no open pause is ignored,
        /// and an open pause runs to dateEnded. A null list gives 0.
        /// </summary>
        private static Double GetTotalPauseResumeTime(List<DBPauseResumeData> data, DateTime dateEnded)
        {
            Double result = 0;
            if (data != null)
            {
                DateTime? startTime = null;
                foreach (DBPauseResumeData item in data)
                {
                    if (item.Data == 0)
                    {
                        startTime = item.Time;
                    }
                    else
                    {
                        if (startTime != null)
                        {
                            result += (item.Time - startTime.Value).TotalSeconds;
                            startTime = null;
                        }
                    }
                }

                if (startTime != null)
                {
                    result += (dateEnded - startTime.Value).TotalSeconds;
                }
            }

            return result;
        }
    }
}
