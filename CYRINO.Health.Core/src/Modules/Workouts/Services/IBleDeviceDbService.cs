using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
	/// <summary>
	/// Declares storage for a BLE device as a DBDevice entity. No method takes an id, and
	/// DeleteBleDevice and RemoveBleDevice both take no arguments.
	/// </summary>
	public interface IBleDeviceDbService
	{
		void DeleteBleDevice();

		DBDevice GetBleDevice();

		void RemoveBleDevice();

		void SaveBleDevice(DBDevice model);
	}
}
