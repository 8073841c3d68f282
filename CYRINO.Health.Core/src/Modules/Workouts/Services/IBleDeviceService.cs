using CYRINO.Health.Core.Modules.Workouts.Models;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
	/// <summary>
	/// Uses the same four method names as IBleDeviceDbService, but works with DeviceModel instead
	/// of the DBDevice entity.
	/// </summary>
	public interface IBleDeviceService
	{
		#region Public Methods

		void DeleteBleDevice();

		DeviceModel GetBleDevice();

		void RemoveBleDevice();

		void SaveBleDevice(DeviceModel model);

		#endregion Public Methods
	}
}
