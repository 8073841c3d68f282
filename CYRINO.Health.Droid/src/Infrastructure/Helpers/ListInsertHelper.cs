/*
 * Adds the item only when List.Contains, using default equality, finds no equal item. Each call
 * scans the whole list.
 */
using System.Collections.Generic;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class ListInsertHelper
    {
        public static void AddOrIgnore<T>(this List<T> list, T item)
        {
            if (!list.Contains(item))
            {
                list.Add(item);
            }
        }
    }
}
