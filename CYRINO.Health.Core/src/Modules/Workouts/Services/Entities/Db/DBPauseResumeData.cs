/*
 * One pause or resume event of a workout session, with a time and an integer Data value. Each
 * instance gets a fresh GUID Key.
 */
using SQLite;
using System;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBPauseResumeData
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string DBWorkoutSessionKey { get; set; }
        public int Data { get; set; }
        public DateTime Time { get; set; }
        public DBPauseResumeData()
        {
            Key = Guid.NewGuid().ToString();
        }
    }
}
