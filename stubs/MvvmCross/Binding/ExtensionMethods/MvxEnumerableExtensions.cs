// Stands in for MvvmCross.Binding.ExtensionMethods.MvxEnumerableExtensions: Count, ElementAt and
// GetPosition on a non-generic IEnumerable (lists are indexed directly; a source not bound yet counts 0).
using System;
using System.Collections;

namespace MvvmCross.Binding.ExtensionMethods
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable source)
        {
            if (source == null)
            {
                return 0;
            }

            if (source is ICollection collection)
            {
                return collection.Count;
            }

            var count = 0;
            var enumerator = source.GetEnumerator();
            while (enumerator.MoveNext())
            {
                count++;
            }

            return count;
        }

        public static object ElementAt(this IEnumerable source, int position)
        {
            if (source is IList list)
            {
                return list[position];
            }

            var index = 0;
            foreach (var item in source)
            {
                if (index++ == position)
                {
                    return item;
                }
            }

            throw new ArgumentOutOfRangeException(nameof(position));
        }

        /// <summary>
        /// -1 when the item is not there.
        /// </summary>
        public static int GetPosition(this IEnumerable items, object item)
        {
            if (items is IList list)
            {
                return list.IndexOf(item);
            }

            var index = 0;
            foreach (var candidate in items)
            {
                if (Equals(candidate, item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }
    }
}
