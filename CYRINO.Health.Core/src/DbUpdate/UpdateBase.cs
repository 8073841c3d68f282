/*
 * Applies one numbered schema or data step to an SQLite database. A subclass gives the step's
 * number through Version and its body through ExecuteUpdate, which hands that body to
 * ExecuteUpdateBase. The version check, the step and the version write then run in one
 * transaction.
 */
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using System;
using SQLite;

namespace CYRINO.Health.Core.DbUpdate
{
    public abstract class UpdateBase
    {
        public abstract int Version();
        public abstract void ExecuteUpdate(SQLiteConnection connection);

        public void ExecuteUpdateBase(SQLiteConnection connection, Action<SQLiteConnection> action)
        {
            connection.RunInTransaction(() =>
            {
                try
                {
                    // The check is made inside the transaction, so a step whose number is already
                    // stored is skipped, and a lower stored number lets it run once.
                    if (GetDbVersion(connection) < Version())
                    {
                        action(connection);
                        SetVersion(connection);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are logged at trace level and rethrown, so the transaction
                    // rolls back a failed step.
                    Logger.Debug(e.Message, LogLevel.Trace);
                    throw;
                }
            });

        }

        public void SetVersion(SQLiteConnection connection)
        {
            // DBVersion is kept as a single row: all rows are removed before the new number is
            // stored as text.
            connection.DeleteAll<DBVersion>();
            connection.Insert(new DBVersion { Version = Version().ToString() });

        }

        public int GetDbVersion(SQLiteConnection connection)
        {
            int verDb = 0;
            DBVersion dbVersion = connection.Find<DBVersion>(x => true);
            if (dbVersion != null)
            {

                // A missing row or text that does not parse leaves 0, so a step with any positive
                // version runs on a fresh database.
                int.TryParse(dbVersion.Version, out verDb);
            }

            return verDb;
        }


    }
}
