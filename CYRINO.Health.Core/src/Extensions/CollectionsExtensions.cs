using System;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Extensions
{
    public static class CollectionsExtensions
    {
        /// <summary>
        /// Converts <see cref="IEnumerable{T}"/> to <see cref="List{T}"/> and creates a new empty list if collection is null.
        /// </summary>
        /// <typeparam name="T">The type of the enumerable.</typeparam>
        /// <param name="collection">The not nullable collection.</param>
        /// <returns>If <paramref name="collection"/> is not null, it returns the same collection converted to list. If <paramref name="collection"/> is null return an empty collection.</returns>
        public static List<T> ToListNotNull<T>(this IEnumerable<T> collection)
        {
            var list = collection?.ToList() ?? new List<T>();

            return list;
        }

        /// <summary>
        /// Runs eagerly, and a null collection throws. On a List&lt;T&gt;, the List's own ForEach
        /// method is called instead of this one.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> collection, Action<T> apply)
        {
            foreach (var item in collection)
            {
                apply(item);
            }
        }

        /// <summary>
        /// The index starts at 0 and goes up by one for each item.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> ie, Action<T, int> action)
        {
            var i = 0;

            foreach (var e in ie)
            {
                action(e, i++);
            }
        }

        public static bool IsEmpty<T>(this IEnumerable<T> collection)
        {
            // Null counts as empty.
            return collection == null || !collection.Any();
        }

        /// <summary>
        /// Picks a random element from the given source.
        /// If the source is empty, default value is returned.
        /// </summary>
        public static T PickRandom<T>(this IEnumerable<T> source)
        {
            return source.PickRandom(1).FirstOrDefault();
        }

        /// <summary>
        /// Picks a single random element from the given source,
        /// except for the excluded element.
        /// If the source is empty, default value is returned. If
        /// the source contains a single element, that element
        /// is returned.
        /// </summary>
        public static T PickRandom<T>(this IEnumerable<T> source, T except)
        {
            // The source is read into a list once, so Count and the pick see the same items.
            var collection = source as IList<T> ?? source.ToList();
            
            // With one element the exclusion becomes default(T), so that element is still returned
            // unless it equals default(T).
            var exceptions = collection.Count == 1
                ? new List<T>(1) {default(T)}
                : new List<T>(1) {except};

            return collection.PickRandom(1, exceptions).FirstOrDefault();
        }

        /// <summary>
        /// Picks a fixed number of random elements from the given
        /// source, excluding the given elements.
        /// If there are fewer than the desired number of elements
        /// left to give, all remaining elements are returned.
        /// </summary>
        public static IEnumerable<T> PickRandom<T>(this IEnumerable<T> source, int count, IEnumerable<T> excluding)
        {
            // Except also merges duplicates, so the result holds distinct items compared with the
            // default equality.
            return source.Except(excluding).PickRandom(count);
        }

        /// <summary>
        /// Picks a fixed number of random elements from the given
        /// source. If the source does not contain at least the
        /// desired number of elements, all elements from the source
        /// are returned.
        /// </summary>
        public static IEnumerable<T> PickRandom<T>(this IEnumerable<T> source, int count)
        {
            // A count above the size returns everything; zero or a negative count returns nothing.
            return source.Shuffle().Take(count);
        }

        /// <summary>
        /// Returns a new collection with the elements of the given
        /// source in a random order.
        /// </summary>
        public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
        {
            // Ordering is deferred, so each enumeration draws new GUIDs and gives a new order.
            return source.OrderBy(x => Guid.NewGuid());
        }

        public static Stack<T> Clone<T>(this Stack<T> stack)
        {
            // A stack enumerates from the top, and the constructor pushes in order. Reversing
            // first keeps the same top: C,B,A becomes A,B,C pushed, leaving C on top.
            return new Stack<T>(stack.Reverse());
        }
    }
}
