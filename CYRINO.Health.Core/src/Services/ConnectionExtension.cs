using System.Collections.Generic;
using SQLite;

namespace CYRINO.Health.Core.Services
{
    public static class ConnectionExtension
    {
        public static void InsertOrReplaceAll<T>(this SQLiteConnection connection, IEnumerable<T> objects, object lockObject)
        {
            // The lock is taken whenever a lock object is given, so a transaction open on another
            // thread is waited for; the same thread may take it again inside its own transaction.
            if(lockObject != null)
                lock (lockObject){
                    InsertOrReplaceAll(connection, objects);
                }
            else
                InsertOrReplaceAll(connection, objects);
        }

        private static void InsertOrReplaceAll<T>(this SQLiteConnection connection, IEnumerable<T> objects)
        {
            // All rows are written in one transaction, so a failing row rolls back the whole
            // batch. An empty sequence commits nothing.
            connection.RunInTransaction(() => {
                foreach (var item in objects)
                {
                    connection.InsertOrReplace(item);
                }
            });
        }
    }
}
