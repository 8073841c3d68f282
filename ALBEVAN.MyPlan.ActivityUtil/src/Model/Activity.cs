/*
 * Holds one recorded workout: header fields, named detail summaries and keyed channels of timed
 * events. PopulateCalculatedFields adds distance and speed details when a location channel exists,
 * then asks every detail to compute its figures from this activity. Channels should therefore be
 * filled before it is called. GetDetails and GetChannelEvents then read the results back, by
 * detail type and by channel key.
 */
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALBEVAN.MyPlan.ActivityUtil.Model
{
    public class Activity
    {
        public const int MajorVersion = 1;
        public const int MinorVersion = 0;
        public const int SyreViaManufacturerId = 276;


        public string UUID { get; set; }
        /// <summary>
        /// New activities start with the SyreVia manufacturer id and product name until a reader
        /// overwrites them.
        /// </summary>
        public int ManufacturerId { get; set; } = SyreViaManufacturerId;
        public string ProductName { get; set; } = "SyreVia";
        public string Description { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public float TimerSeconds { get; set; }
        public ActivityType Type { get; set; }
        public ActivityPerformer Performer { get; set; }
        public int? InstructorId { get; set; }
        public string InstructorName { get; set; }

        /// <summary>
        /// readonly only fixes the dictionary reference; entries can still be added and removed
        /// freely.
        /// </summary>
        public readonly Dictionary<string, IActivityDetail> Details = new Dictionary<string, IActivityDetail>();

        public readonly Dictionary<string, Channel> Channels = new Dictionary<string, Channel>();

        public void PopulateCalculatedFields()
        {
            // Both additions happen before the loop below, since adding to Details while
            // enumerating its values would throw.
            if (!Details.ContainsKey("distance") && Channels.ContainsKey(ChannelType.Location))
            {
                Details.Add("distance", new DistanceDetail());
            }

            if (!Details.ContainsKey("speed") && Channels.ContainsKey(ChannelType.Location))
            {
                Details.Add("speed", new SpeedDetail());
            }

            foreach (var detail in Details.Values)
            {
                detail.CalculateFields(this);
            }
        }

        /// <summary>
        /// Returns the first detail assignable to T in dictionary enumeration order, or default(T),
        /// null for class types, when none matches.
        /// </summary>
        public T GetDetails<T>() where T : IActivityDetail
        {
            foreach (var detail in Details.Values)
            {
                if (detail is T)
                {
                    return (T)detail;
                }
            }

            return default(T);
        }

        public IEnumerable<TEvent> GetChannelEvents<TEvent>(string channelType)
        {
            // A missing channel yields an empty sequence rather than a KeyNotFoundException;
            // OfType skips events of other types.
            if (!Channels.ContainsKey(channelType))
            {
                return Enumerable.Empty<TEvent>();
            }

            return Channels[channelType].Events.OfType<TEvent>();
        }

        #region Nested Types

        public class Channel
        {
            public Channel()
            {
                Events = new List<Event>();
            }

            public string Type { get; set; }
            public List<Event> Events { get; set; }

            /// <summary>
            /// Offset is the one value every event carries, and detail classes keep only one event
            /// per Offset.
            /// </summary>
            public abstract class Event
            {
                protected Event()
                {
                }

                public uint Offset { get; set; }
            }
        }

        /// <summary>
        /// These strings are the keys used in Channels, and detail classes pass them as their
        /// channel type.
        /// </summary>
        public static class ChannelType
        {
            public const string HeartRate = "heart-rate";
            public const string HeartRateZoneTarget = "heart-rate-zone-target";
            public const string BikeData = "bike-data";
            public const string Location = "location";
            public const string Exercise = "exercise";
			public const string StrengthWorkout = "strength-workout";
        }

        #endregion
    }
}
