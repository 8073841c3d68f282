/*
 * Holds a device's address, name, description, status, connect flag and signal strength. The
 * constructor from a stored device copies only four of these, so Status and Rssi keep their
 * default values.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class DeviceModel : SerializableModel
	{
		public string Address { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public DeviceStatus Status { get; set; }
		public bool ShouldNotConnect { get; set; }
		public int Rssi { get; set; }

		public DeviceModel()
		{
		}

		public DeviceModel(DBDevice model)
		{
			Name = model.Name;
			Description = model.Description;
			Address = model.Address;
			ShouldNotConnect = model.ShouldNotConnect;
		}
	}
}
