/*
 * Reads one DBSetting by name and saves a setting, inserting or updating it.
 */
using CYRINO.Health.Core.Entity.DB;
namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface ISettingsDbService
    {
        DBSetting GetSetting(string settingName);
        void SaveOrUpdateSetting(DBSetting currentSetting);
    }
}
