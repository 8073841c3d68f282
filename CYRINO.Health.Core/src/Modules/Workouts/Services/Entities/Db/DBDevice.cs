/*
 * Stored device row keyed by its Address and built from a DeviceModel.
 */
using CYRINO.Health.Core.Modules.Workouts.Models;
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBDevice
    {
        [PrimaryKey]
        public string Address { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool ShouldNotConnect { get; set; }

        public DBDevice() { }

        /// <summary>
        /// Copies only the name, description and address, so ShouldNotConnect keeps its default of
        /// false.
        /// </summary>
        public DBDevice(DeviceModel model)
        {
            Name = model.Name;
            Description = model.Description;
            Address = model.Address;
        }
    }
}
