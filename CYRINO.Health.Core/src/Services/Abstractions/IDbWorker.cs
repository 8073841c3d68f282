/*
 * Declares a synchronous SQLite data-access contract plus a separate transaction builder. Reads
 * and writes are generic over the entity type T. The WithChildren variants also load or save
 * related objects, and go further down the object graph when recursive is true. Multi-step writes
 * are built on the ITransaction returned by CreateTransaction and end with Commit.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SQLite;

namespace CYRINO.Health.Core.Services.Abstractions
{
    public interface IDbWorker
    {
        T Get<T>(object primaryKey) where T : class, new();
        T GetWithChildren<T>(object primaryKey, bool recursive = false) where T : class, new();
        /// <summary>
        /// The class and new() constraints let an implementation create a T to map each row into.
        /// </summary>
        T Find<T>(Expression<Func<T, bool>> filter) where T : class, new();
        T Find<T>(object primaryKey) where T : class, new();
        Int32 Count<T>(Expression<Func<T, bool>> filter) where T : class, new();
        T FindWithChildren<T>(object primaryKey, bool recursive = false) where T : class, new();
        /// <summary>
        /// Returns nothing: the member of parent picked by the expression is filled in place.
        /// </summary>
        void GetChild<T>(T parent, Expression<Func<T, object>> filter, bool recursive = false) where T : class, new();
        List<T> GetAll<T>(Expression<Func<T, bool>> filter = null) where T : class, new();
        List<T> GetAllWithChildren<T>(Expression<Func<T, bool>> filter = null, bool recursive = false) where T : class, new();
        void Insert<T>(T data);
        void InsertAll<T>(IEnumerable<T> elements);
        void InsertOrReplace<T>(T data);
        void InsertOrReplaceWithChildren<T>(T element, bool recursive = false);
        void InsertOrReplaceAll<T>(IEnumerable<T> elements);
        void InsertOrReplaceAllWithChildren<T>(IEnumerable<T> elements, bool recursive = false);
        void Update<T>(T data);
        void UpdateAll<T>(List<T> data, bool runInTransaction);
        void Delete<T>(T data);
        void DeleteAll<T>();
        void DeleteAll<T>(Expression<Func<T, bool>> filter) where T : class, new();
        void Delete<T>(object primaryKey);
        void CreateTable<T>();
        void DropTable<T>();
        int Execute(string query, params object[] args);
        /// <summary>
        /// T only needs a parameterless constructor here, with no class constraint, so the row type
        /// may be a struct.
        /// </summary>
        List<T> Query<T>(string query, params object[] args) where T : new();
        Task<List<T>> GetAllWithChildrenAsync<T>(bool recursive = false) where T : class, new();
        ITransaction CreateTransaction();
        /// <summary>
        /// Takes the table by name rather than by entity type, and returns the column metadata type
        /// from sqlite-net.
        /// </summary>
        List<SQLiteConnection.ColumnInfo> GetTableInfo(string table);
        void UpdateWithChildren<T>(T data);
    }

    /// <summary>
    /// Every method except Commit returns ITransaction, so the steps are written as one fluent
    /// chain that ends in Commit.
    /// </summary>
    public interface ITransaction
    {
        ITransaction Insert<T>(T toInsert);
        ITransaction InsertOrUpdate<T>(T toInsert);
        ITransaction InsertOrUpdateAll<T>(List<T> toInsert);

        ITransaction CreateTable<T>();
        void Commit();
        ITransaction Execute(string query, params object[] args);
        ITransaction Update<T>(T data);
        ITransaction Delete<T>(T data);
    }
}
