/*
 * Fixed catalogue of activity kinds, each with a string key, a display name and a pair of fit
 * sport and sub-sport ids. Instances come only from the private constructor, used by the static
 * fields and by Json.NET through JsonConstructor. A deserialized type is therefore a new object,
 * not one of the static instances. FromFitSportAndSubSport and FromKey map external ids or keys
 * back to catalogue entries and fall back to unknown types.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ALBEVAN.MyPlan.ActivityUtil.Model
{
    public class ActivityType
    {
        /// <summary>
        /// JsonConstructor lets Json.NET call this private constructor, matching JSON properties to
        /// these parameters by name.
        /// </summary>
        [JsonConstructor]
        private ActivityType(string key, string name, byte? fitSportId = null, byte? fitSubSportId = null)
        {
            Key = key;
            Name = name;
            FitSportId = fitSportId;
            FitSubSportId = fitSubSportId;
        }

        public string Key { get; private set; }
        public string Name { get; private set; }
        public byte? FitSportId { get; private set; }
        public byte? FitSubSportId { get; private set; }

        #region Activity Types

        public static readonly ActivityType Generic = new ActivityType("generic", "Generic", 0, 0);
        public static readonly ActivityType Running = new ActivityType("running", "Running", 1, 0);
        public static readonly ActivityType Cycling = new ActivityType("cycling", "Cycling", 2, 0);
        public static readonly ActivityType CyclingIndoor = new ActivityType("cycling_indoor", "Indoor Cycling", 2, 6);
        public static readonly ActivityType CyclingRoad = new ActivityType("cycling_road", "Road Cycling", 2, 7);
        public static readonly ActivityType CyclingMountain = new ActivityType("cycling_mountain", "Mountain Biking", 2, 8);
        public static readonly ActivityType Elliptical = new ActivityType("elliptical", "Elliptical", 4, 15);
        public static readonly ActivityType Stairs = new ActivityType("stairs", "Stairs", 4, 16);
        public static readonly ActivityType Swimming = new ActivityType("swimming", "Swimming", 5, 0);
        public static readonly ActivityType Basketball = new ActivityType("basketball", "Basketball", 6, 0);
        public static readonly ActivityType Soccer = new ActivityType("soccer", "Soccer", 7, 0);
        public static readonly ActivityType Tennis = new ActivityType("tennis", "Tennis", 8, 0);
        public static readonly ActivityType AmericanFootball = new ActivityType("football_american", "American Football", 9, 0);
        public static readonly ActivityType Training = new ActivityType("training", "Training", 10, 0);
        public static readonly ActivityType TrainingCardio = new ActivityType("training_cardio", "Cardio Training", 10, 26);
        public static readonly ActivityType TrainingFlexibility = new ActivityType("training_flexibility", "Flexibility Training", 10, 19);
        public static readonly ActivityType TrainingStrength = new ActivityType("training_strength", "Strength Training", 10, 20);
        public static readonly ActivityType Walking = new ActivityType("walking", "Walking", 11, 0);
        public static readonly ActivityType CrossCountrySkiing = new ActivityType("skiing_cross_country", "Cross Country Skiing", 12, 0);
        public static readonly ActivityType AlpineSkiing = new ActivityType("skiing_alpine", "Alpine Skiing", 13, 0);
        public static readonly ActivityType Snowboarding = new ActivityType("snowboarding", "Snowboarding", 14, 0);
        public static readonly ActivityType Rowing = new ActivityType("rowing", "Rowing", 15, 14);
        public static readonly ActivityType Mountaineering = new ActivityType("mountaineering", "Mountaineering", 16, 0);
        public static readonly ActivityType Hiking = new ActivityType("hiking", "Hiking", 17, 0);
        public static readonly ActivityType Multisport = new ActivityType("multisport", "Multisport", 18, 0);
        public static readonly ActivityType Paddling = new ActivityType("paddling", "Paddling", 19, 0);
        public static readonly ActivityType Unknown = new ActivityType("unknown", "Unknown", 255, 0);

        /// <summary>
        /// Both lookup methods search only this array, so a new static type must also be listed
        /// here to be found. Listing order matters only for ties, and every sport and sub-sport
        /// pair here is distinct.
        /// </summary>
        public static readonly IReadOnlyCollection<ActivityType> ActivityTypes = new[]
        {
            Generic, Running, Cycling, CyclingIndoor, CyclingRoad, CyclingMountain, Stairs, Elliptical, Swimming, Basketball, Soccer, Tennis, AmericanFootball, Training, TrainingCardio,
            TrainingFlexibility, TrainingStrength, Walking, CrossCountrySkiing, AlpineSkiing, Snowboarding, Rowing, Mountaineering, Hiking, Multisport, Paddling, Unknown
        };

        #endregion

        /// <summary>
        /// Tries an exact sport and sub-sport match, then the lowest sub-sport of that sport, then
        /// a fresh unknown type. Sport 2 with sub-sport 99 has no exact match and returns Cycling
        /// (sub-sport 0). Sport 4 with sub-sport 0 returns Elliptical, whose 15 is lower than the
        /// 16 of Stairs. Sport 3 has no entries and reaches the last step.
        /// </summary>
        public static ActivityType FromFitSportAndSubSport(byte fitSportId, byte fitSubSportId)
        {
            var types = ActivityTypes.Where(at => at.FitSportId == fitSportId).ToList();
            var matching = types.FirstOrDefault(at => at.FitSubSportId == fitSubSportId);

            if (matching != null)
            {
                return matching;
            }

            matching = types.OrderBy(at => at.FitSubSportId).FirstOrDefault();
            if (matching != null)
            {
                return matching;
            }

            // This object keeps the incoming ids, so it differs from the static Unknown, which has
            // sport 255 and sub-sport 0, and is not reference-equal to it.
            return new ActivityType("unknown", "Unknown", fitSportId, fitSubSportId);
        }

        public static ActivityType FromKey(string key)
        {
            // Key comparison is exact and case-sensitive; a null or unlisted key returns the
            // shared Unknown instance.
            return ActivityTypes.FirstOrDefault(at => at.Key == key) ?? Unknown;
        }
    }
}
