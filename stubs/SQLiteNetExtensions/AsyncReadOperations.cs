// Stands in for the async reading extension methods of SQLiteNetExtensions (SQLiteNetExtensionsAsync.Extensions):
// the synchronous read runs on the async connection's own locked connection, off the calling thread.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SQLite;
using SQLiteNetExtensions.Extensions;

namespace SQLiteNetExtensionsAsync.Extensions
{
    public static class AsyncReadOperations
    {
        public static Task<List<T>> GetAllWithChildrenAsync<T>(this SQLiteAsyncConnection connection, Expression<Func<T, bool>> filter = null, bool recursive = false) where T : new()
        {
            return Task.Run(() =>
            {
                var locked = connection.GetConnection();
                using (locked.Lock())
                {
                    return locked.GetAllWithChildren(filter, recursive);
                }
            });
        }
    }
}
