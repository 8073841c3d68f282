/*
 * Wraps IBleDeviceDbService for callers that work with DeviceModel, converting to DBDevice on save
 * and back on read. Delete and remove pass straight through.
 */
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    public class BleDeviceService : IBleDeviceService
    {   
        private readonly IBleDeviceDbService _dbService;

        public BleDeviceService(IBleDeviceDbService dbService)
        {
            _dbService = dbService;
        }

        public DeviceModel GetBleDevice()
        {
            DBDevice device = _dbService.GetBleDevice();

            // With no stored device the result is null, not an empty model.
            if (device != null)
            {
                return new DeviceModel(device);
            }

            return null;
        }

        public void SaveBleDevice(DeviceModel model)
        {
            _dbService.SaveBleDevice(new DBDevice(model));
        }

        public void DeleteBleDevice()
        {
            _dbService.DeleteBleDevice();
        }

        public void RemoveBleDevice()
        {
            _dbService.RemoveBleDevice();
        }
    }
}
