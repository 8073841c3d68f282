/*
 * Result record of a workout: its ids, user, sync and custom flags, type, dates, start and
 * completion flags, comments, rating, result text, name, duration text and a TrackRoute flag.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout
{
    public class WorkoutResults
    {
        public WorkoutResults() { }


        public int WorkoutId { get; set; }
        /// <summary>
        /// Written and read as "Key" in JSON.
        /// </summary>
        [JsonProperty("Key")]
        public string ResultKey { get; set; }
        public string UserLogin { get; set; }
        public bool IsSynced { get; set; }
        public string Type { get; set; }
        public int PartyId { get; set; }
        public bool IsCustom { get; set; }
        public int WorkoutHistoryId { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateStarted { get; set; }
        public DateTime DateEnded { get; set; }
        public bool IsStarted { get; set; }
        public bool Completed { get; set; }
        public string Comments { get; set; }
        public int Rating { get; set; }
        public string WorkoutResult { get; set; }
        public string WorkoutName { get; set; }
        public string Duration { get; set; }
        public bool TrackRoute { get; set; }
    }
}
