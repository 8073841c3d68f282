/*
 * Wraps sqlite-net for the rest of the app. One synchronous SQLiteConnection, opened with a full
 * mutex, serves nearly every call, and a second asynchronous connection to the same path serves
 * only GetAllWithChildrenAsync. Most synchronous reads go through GetWithRetries and most writes
 * through ExecWithRetries; both repeat the call when SQLite reports Busy or Locked. Multi-step
 * writes are queued on a Transaction object and run together by the private Commit, which holds
 * _transactionLockObject for the whole begin-to-commit span. The WithChildren writes take the same
 * lock, and InsertOrReplaceAll passes that lock object to its helper.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Services.Abstractions;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using SQLite;
using SQLiteNetExtensions.Extensions;
using SQLiteNetExtensionsAsync.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Services
{
    public class DbWorker : IDbWorker
    {
        /// <summary>
        /// One lock per DbWorker, so it only orders work done through this instance's Connection:
        /// Commit holds it from BeginTransaction to Commit or Rollback, and the WithChildren writes
        /// hold it around their own calls.
        /// </summary>
        private readonly object _transactionLockObject = new object();

        /// <summary>
        /// Execute Action that does not return reults with retries in the case of SQLiteException.
        /// </summary>
        /// <param name="action">Action to execute</param>
        /// <param name="retryCount">Number of retries, 500ms apart.</param>
        public void ExecWithRetries(Action action, int retryCount = 5)
        {
            try
            {
                action();
            }
            catch (SQLiteException e)
            {
                // Only Busy and Locked count as transient; any other SQLite result goes straight
                // back to the caller, and this catch does not see exceptions of other types. With
                // the default 5 the call runs up to six times: the attempts with counts 5, 4, 3, 2
                // and 1 each wait 500 ms and recurse, and the attempt at 0 rethrows, so there is
                // about 2.5 s of waiting in all.
                if ((e.Result == SQLite3.Result.Busy || e.Result == SQLite3.Result.Locked) && retryCount != 0)
                {
                    Logger.Error($"DB LOCK -- Database is locked {e.TraceMessage()} !!!!!!!!!!!!!!!!!");

                    AnalyticsEx.TrackException(e, false, "DB LOCK -- Database is locked after single connection rework.");
                    // Nothing ever sets this event, so WaitOne simply blocks the calling thread
                    // for the full 500 ms, a UI thread included.
                    new ManualResetEvent(false).WaitOne(500);
                    // Each retry is a nested call made from inside this catch block, so the last
                    // rethrow passes back out through every earlier frame to the first caller.
                    ExecWithRetries(action, --retryCount);
                }
                else
                {
                    Logger.Error($"!!!!!!!!!!!!!!! ExecWithRetries Failed in method {action} {e.Message} {e.TraceMessage()}!!!!!!!!!!!!!!!!!");
                    // A bare throw keeps the original stack trace of the SQLiteException.
                    throw;
                }
            }
        }

        /// <summary>
        /// Execute Func that returns results with retries in the case of SQLiteException.
        /// </summary>
        /// <param name="action">Func to execute</param>
        /// <param name="retryCount">Number of retries, 250ms apart.</param>
        protected T GetWithRetries<T>(Func<T> action, int retryCount = 5)
        {
            try
            {
                return action();
            }
            catch (SQLiteException e)
            {
                // Same rule as ExecWithRetries but with 250 ms waits, so the default 5 gives six
                // attempts and about 1.25 s of waiting; this path rethrows other errors without
                // logging them.
                if ((e.Result == SQLite3.Result.Busy || e.Result == SQLite3.Result.Locked) && retryCount != 0)
                {
                    Logger.Error($"Database is locked in method {action}. {e.TraceMessage()} !!!!!!!!!!!!!!!!!");

                    AnalyticsEx.TrackException(e, false, "DB LOCK -- Database is locked after single connection rework.");
                    new ManualResetEvent(false).WaitOne(250);
                    return GetWithRetries(action, --retryCount);
                }

                throw;
            }
        }

        /// <summary>
        /// This is a second, separate connection to the same file, opened without FullMutex. A
        /// write on one connection can leave the file locked for the other, which is the situation
        /// in which SQLite reports Busy or Locked.
        /// </summary>
        protected SQLiteAsyncConnection ConnectionAsync { get; }
        public SQLiteConnection Connection { get; }

        /// <summary>
        /// Both connections open here, and both use the Create flag, so the database file exists as
        /// soon as a DbWorker is constructed.
        /// </summary>
        public DbWorker(string path)
        {   
            Connection = CreateConnection(path);
            ConnectionAsync = CreateAsyncConnection(path);
        }

        protected SQLiteConnection CreateConnection(string path)
        {
			// SQLiteConnectionWithLock with FullMutex lets several threads share this one
			// connection. storeDateTimeAsTicks is true here and on the async connection, so both
			// store DateTime values in the same tick format.
			return new SQLiteConnectionWithLock(new SQLiteConnectionString(path, SQLiteOpenFlags.FullMutex | SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite, true));
        }

        protected SQLiteAsyncConnection CreateAsyncConnection(string path)
        {
            return new SQLiteAsyncConnection($"{path}", SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, storeDateTimeAsTicks: true);
        }

        #region IDbWorker

        public virtual T Get<T>(object primaryKey) where T : class, new()
        {
            // sqlite-net Get throws when no row has this key, while Find below returns null, so
            // choose by whether a missing row is an error.
            return GetWithRetries(() => Connection.Get<T>(primaryKey));
        }


        public virtual T GetWithChildren<T>(object primaryKey, bool recursive = false) where T : class, new()
        {
            return GetWithRetries(() => Connection.GetWithChildren<T>(primaryKey, recursive));
        }

        public virtual T Find<T>(Expression<Func<T, bool>> filter) where T : class, new()
        {
            return GetWithRetries(() => Connection.Find(filter));
        }

        public virtual T Find<T>(object primaryKey) where T : class, new()
        {
            return GetWithRetries(() => Connection.Find<T>(primaryKey));
        }

        public virtual int Count<T>(Expression<Func<T, bool>> filter) where T : class, new()
        {
            // The filter becomes the WHERE clause of a SQL COUNT, so no rows are loaded into
            // memory.
            return GetWithRetries(() => Connection.Table<T>().Count(filter));
        }

        public virtual T FindWithChildren<T>(object primaryKey, bool recursive = false) where T : class, new()
        {
            return GetWithRetries(() => Connection.FindWithChildren<T>(primaryKey, recursive));
        }

        public virtual void GetChild<T>(T parent, Expression<Func<T, object>> filter, bool recursive = false) where T : class, new()
        {
            // Fills, on parent itself, the navigation property chosen by filter; nothing is
            // returned.
            ExecWithRetries(() => Connection.GetChild(parent, filter, recursive));
        }

        public virtual List<T> GetAll<T>(Expression<Func<T, bool>> filter = null) where T : class, new()
        {
            return GetWithRetries(() =>
            {
                var query = Connection.Table<T>();

                // A null filter means no WHERE clause, so every row of T is returned; an empty
                // table gives an empty list.
                if (filter != null)
                {
                    query = query.Where(filter);
                }

                return query.ToList();
            });
        }

        public virtual List<T> GetAllWithChildren<T>(Expression<Func<T, bool>> filter = null, bool recursive = false) where T : class, new()
        {
            return GetWithRetries(() => Connection.GetAllWithChildren(filter, recursive));
        }

        public virtual void Insert<T>(T data)
        {
            ExecWithRetries(() => Connection.Insert(data));
        }

        public virtual void InsertAll<T>(IEnumerable<T> elements)
        {
            // The true argument makes sqlite-net wrap the batch in its own transaction; this call
            // does not take _transactionLockObject.
            ExecWithRetries(() => Connection.InsertAll(elements, true));
        }

        public virtual void InsertOrReplace<T>(T data)
        {
            ExecWithRetries(() => Connection.InsertOrReplace(data));
        }

        public virtual void InsertOrReplaceWithChildren<T>(T element, bool recursive = false)
        {
            // The WithChildren writes open transactions on the shared connection too, so they take
            // the transaction lock as Commit and InsertOrReplaceAll do.
            ExecWithRetries(() => { lock (_transactionLockObject) Connection.InsertOrReplaceWithChildren(element, recursive); });
        }

        public virtual void InsertOrReplaceAll<T>(IEnumerable<T> elements)
        {
            ExecWithRetries(() => ConnectionExtension.InsertOrReplaceAll(Connection, elements, _transactionLockObject));
        }

        public virtual void InsertOrReplaceAllWithChildren<T>(IEnumerable<T> elements, bool recursive = false)
        {
            ExecWithRetries(() => { lock (_transactionLockObject) Connection.InsertOrReplaceAllWithChildren(elements, recursive); });
        }

        public virtual void Update<T>(T data)
        {
            ExecWithRetries(() => Connection.Update(data));
        }

        public void UpdateWithChildren<T>(T data)
        {
            ExecWithRetries(() => { lock (_transactionLockObject) Connection.UpdateWithChildren(data); });
        }

        public virtual void UpdateAll<T>(List<T> data, bool runInTransaction)
        {
            ExecWithRetries(() => Connection.UpdateAll(data, runInTransaction));
        }

        public virtual void Delete<T>(T data)
        {
            ExecWithRetries(() => Connection.Delete(data));
        }

        public virtual void DeleteAll<T>(Expression<Func<T, bool>> filter) where T : class, new()
        {
            // A null filter deletes nothing, unlike the parameterless DeleteAll<T>(), which
            // empties the table.
            if (filter == null)
            {
                return;
            }

            ExecWithRetries(() =>
            {
                // GetAll has its own retries, and the outer ExecWithRetries retries the whole
                // read-then-delete. A Busy error during the commit therefore reruns the query and
                // deletes whatever matches at that moment.
                var elems = GetAll(filter);
                // When nothing matches, no transaction is opened.
                if (elems.Count > 0)
                {
                    // Deleting through a Transaction makes the batch all-or-nothing: if one delete
                    // throws, Commit rolls back every delete of this call.
                    var tr = CreateTransaction();
                    foreach (var elem in elems)
                    {
                        tr.Delete(elem);
                    }
                    tr.Commit();
                }
            });
        }

        public virtual void DeleteAll<T>()
        {
            ExecWithRetries(() => Connection.DeleteAll<T>());
        }

        public virtual void Delete<T>(object primaryKey)
        {
            ExecWithRetries(() => Connection.Delete<T>(primaryKey));
        }

        public virtual void CreateTable<T>()
        {
            ExecWithRetries(() => Connection.CreateTable<T>());
        }

        public virtual void DropTable<T>()
        {
            ExecWithRetries(() => Connection.DropTable<T>());
        }

        public virtual int Execute(string query, params object[] args)
        {
            return GetWithRetries(() => Connection.Execute(query, args));
        }

        public virtual List<T> Query<T>(string query, params object[] args) where T : new()
        {
            return GetWithRetries(() => Connection.Query<T>(query, args));
        }

        /// <summary>
        /// Uses the async connection and has no retries, so a Busy or Locked error faults the
        /// returned task.
        /// </summary>
        public Task<List<T>> GetAllWithChildrenAsync<T>(bool recursive = false) where T : class, new()
        {
            return ConnectionAsync.GetAllWithChildrenAsync<T>(recursive: recursive);
        }

        public List<SQLiteConnection.ColumnInfo> GetTableInfo(string table)
        {
            // Not wrapped in retries either.
            return Connection.GetTableInfo(table);
        }

        public ITransaction CreateTransaction()
        {
            // Returns a fresh Transaction bound to this worker's Commit; nothing reaches the
            // database until that transaction's Commit is called.
            return new Transaction(Commit);
        }
        #endregion

        #region Private

        /// <summary>
        /// Runs the queued commands in order inside one SQLite transaction. If a command throws,
        /// the transaction is rolled back and the exception propagates.
        /// </summary>
        private void Commit(Transaction tr)
        {
            // The lock is held across begin, every command, and the commit or rollback. No other
            // Commit or locked WithChildren write can therefore open a second transaction on
            // Connection partway through.
            lock (_transactionLockObject)
            {
                Connection.BeginTransaction();
                try
                {
                    // Commands run in the order they were queued, and a later command sees the
                    // writes of earlier ones because they share this open transaction.
                    foreach (var command in tr.TransactionCommands)
                    {
                        command(Connection);
                    }

                    Connection.Commit();
                }
                catch
                {
                    // Undoes every command already run in this batch; the lock is released as the
                    // exception leaves the lock block.
                    Connection.Rollback();
                    throw;
                }
            }
        }

        #endregion

        #region Transaction

        /// <summary>
        /// Collects database operations as delegates and runs them only at Commit. Each method
        /// returns this, so calls chain, as in CreateTransaction().Delete(a).Delete(b).Commit().
        /// </summary>
        class Transaction : ITransaction
        {
            /// <summary>
            /// Null marks a committed transaction: every queuing method and Commit check it and
            /// throw InvalidOperationException once it is null.
            /// </summary>
            private Action<Transaction> _commitAction;

            /// <summary>
            /// DbWorker.Commit reads this list while Commit below holds the lock on it, so no
            /// command can be added halfway through a run.
            /// </summary>
            public List<Action<SQLiteConnection>> TransactionCommands { get; } = new List<Action<SQLiteConnection>>();

            public Transaction(Action<Transaction> commitAction)
            {
                _commitAction = commitAction;
            }

            public ITransaction Insert<T>(T toInsert)
            {
                if (_commitAction == null)
                {
                    throw new InvalidOperationException("Operation cannot be called after commit.");
                }

                lock (TransactionCommands)
                {
                    // The closure captures the object itself, not its values, so whatever state it
                    // has when Commit runs is what gets written.
                    TransactionCommands.Add(c => c.Insert(toInsert));
                    return this;
                }
            }

            public ITransaction InsertOrUpdate<T>(T toInsert)
            {
                if (_commitAction == null)
                {
                    throw new InvalidOperationException("Operation cannot be called after commit.");
                }

                lock (TransactionCommands)
                {
                    TransactionCommands.Add(c => c.InsertOrReplace(toInsert));
                    return this;
                }
            }

            public ITransaction InsertOrUpdateAll<T>(List<T> toInsert)
            {
                if (_commitAction == null)
                {
                    throw new InvalidOperationException("Operation cannot be called after commit.");
                }

                lock (TransactionCommands)
                {
                    // This runs inside DbWorker.Commit, which already holds _transactionLockObject
                    // and an open transaction. Here null is passed as the lock argument, whereas
                    // DbWorker.InsertOrReplaceAll passes the lock object.
                    TransactionCommands.Add(c => ConnectionExtension.InsertOrReplaceAll<T>(c, toInsert, null));
                    return this;
                }
            }

            public ITransaction Delete<T>(T data)
            {
                if (_commitAction == null)
                {
                    throw new InvalidOperationException("Operation cannot be called after commit.");
                }

                lock (TransactionCommands)
                {
                    TransactionCommands.Add(c => c.Delete(data));
                    return this;
                }
            }

            public ITransaction Execute(string query, params object[] args)
            {
                if (_commitAction == null)
                {
                    throw new InvalidOperationException("Operation cannot be called after commit.");
                }

                lock (TransactionCommands)
                {
                    TransactionCommands.Add(c => c.Execute(query, args));
                    return this;
                }
            }

            public ITransaction Update<T>(T data)
            {
                if (_commitAction == null)
                {
                    throw new InvalidOperationException("Operation cannot be called after commit.");
                }

                lock (TransactionCommands)
                {
                    TransactionCommands.Add(c => c.Update(data));
                    return this;
                }
            }

            public ITransaction CreateTable<T>()
            {
                if (_commitAction == null)
                {
                    throw new InvalidOperationException("Operation cannot be called after commit.");
                }

                lock (TransactionCommands)
                {
                    TransactionCommands.Add(c => c.CreateTable<T>());
                    return this;
                }
            } 

            public void Commit()
            {
                if (_commitAction == null)
                {
                    throw new InvalidOperationException("Operation cannot be called after commit."); 
                }

                lock (TransactionCommands)
                {
                    // If the commit delegate throws, the two lines after it are skipped. The
                    // commands stay queued and _commitAction stays set, so the same transaction
                    // can be committed again, which reruns every command.
                    _commitAction(this);
                    TransactionCommands.Clear();
                    _commitAction = null;
                }
            }
        }

        #endregion
    }
}
