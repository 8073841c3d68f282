/*
 * Stores the paired BLE device in a local database table that the constructor creates in a
 * committed transaction. Saving replaces all rows with the given device, reading returns the first
 * row or null, and removing only flags the stored row so that it should not be connected.
 */
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Abstractions;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    public class BleDeviceDbService : BaseDbService, IBleDeviceDbService
    {
        public BleDeviceDbService(IDbWorker dbWorker): base(dbWorker)
        {
            Init();
        }

        private void Init()
        {
            ITransaction transaction = DbWorker.CreateTransaction();
            transaction.CreateTable<DBDevice>();
            transaction.Commit();
        }

        public DBDevice GetBleDevice()
        {
            return DbWorker.GetAll<DBDevice>().FirstOrDefault();
        }

        public void SaveBleDevice(DBDevice model)
        {
            // Clearing before inserting leaves only the device just saved.
            DbWorker.DeleteAll<DBDevice>();
            DbWorker.InsertOrReplace(model);
        }

        public void DeleteBleDevice()
        {
            DbWorker.DeleteAll<DBDevice>();
        }

        /// <summary>
        /// Keeps the row and sets ShouldNotConnect, unlike DeleteBleDevice; it does nothing when
        /// the table is empty.
        /// </summary>
        public void RemoveBleDevice()
        {
            var device = DbWorker.GetAll<DBDevice>().FirstOrDefault();
            if (device == null)
                return;
            device.ShouldNotConnect = true;
            DbWorker.Update(device);

        }
    }
}
