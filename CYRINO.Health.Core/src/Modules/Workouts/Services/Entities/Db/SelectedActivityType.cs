/*
 * SQLite row mapped to the columns "id" and "type", storing a selected activity type as an
 * integer.
 */
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db {
    public class SelectedActivityType {
        #region Properties

        [PrimaryKey]
        [Column("id")]
        public int Id { get; set; }

        [Column("type")]
        public int Type { get; set; }
        #endregion
    }
}
