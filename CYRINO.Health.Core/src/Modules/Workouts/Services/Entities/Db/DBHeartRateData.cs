/*
 * SQLite row holding one heart rate sample. Each new instance gets a fresh GUID string as its
 * primary key, and DBWorkoutSessionKey links the sample to its session.
 */
using System;
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db {
    public class DBHeartRateData {
        public DBHeartRateData() {
            Key = Guid.NewGuid().ToString();
        }

        #region Properties
        [PrimaryKey]
        public string Key { get; set; }

        public string DBWorkoutSessionKey { get; set; }

        public int Rate { get; set; }

        public DateTime Time { get; set; }

        public uint Delta { get; set; }
        #endregion
    }
}
