using CYRINO.Health.Core.Entity.DB;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Services
{
    /// <summary>
    /// Brings the database schema up to date before any service uses it.
    /// </summary>
    public static class DbVersionUpdater
    {
        /// <summary>
        /// The version table is made first, so each update step can read and stamp the stored
        /// version, and the settings table, which update 33 reads and a new database lacks; the
        /// registered IUpdater then runs the steps.
        /// </summary>
        public static bool RunVersionUpdate(DbWorker dbWorker)
        {
            dbWorker.CreateTable<DBVersion>();
            dbWorker.CreateTable<DBSetting>();
            return Mvx.Resolve<IUpdater>().ExecuteUpdate(dbWorker);
        }
    }
}
