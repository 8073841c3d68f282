/*
 * Stores named settings in the DBSetting table, which the constructor ensures exists through a
 * one-command transaction before any read or write.
 */
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Services.Abstractions;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Services
{
    public class SettingsDbService : BaseDbService, ISettingsDbService
    {
        public SettingsDbService(IDbWorker dbWorker)
            : base(dbWorker)
        {
            Init();
        }

        private void Init()
        {
            var transaction = DbWorker.CreateTransaction();
            transaction.CreateTable<DBSetting>();
            transaction.Commit();
        }

        public DBSetting GetSetting(string settingName)
        {
            var setting = DbWorker.Find<DBSetting>(x => x.Name == settingName);
            if (setting == null)
            {
                // A missing setting comes back as a new, unsaved object holding only the name;
                // nothing is written until it is passed to SaveOrUpdateSetting.
                setting = new DBSetting {Name = settingName};
            }

            return setting;
        }

        public void SaveOrUpdateSetting(DBSetting currentSetting)
        {
            DbWorker.InsertOrReplace(currentSetting);
        }
    }
}
