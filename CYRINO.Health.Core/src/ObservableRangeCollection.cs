/*
 * Extends ObservableCollection<T> with batch edits. Each edit changes the inner Items list
 * directly and then raises its own CollectionChanged events, so listeners get one event per range
 * or per pair rather than one per element. Every event, including those from the base class's Add,
 * Insert and Remove, goes through the overridden OnCollectionChanged. ReplaceRange shapes its
 * events by AppRes.Platform. AddRangeRemoveRange swaps items pairwise and hands the leftovers to
 * RemoveRange and then InsertRange or AddRange. The hiding IndexOf and Remove find items by
 * Equals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using CYRINO.Health.Core.Resources;


namespace CYRINO.Health.Core
{
    public class ObservableRangeCollection<T> : ObservableCollection<T> where T : class
    {
        /// <summary>
        /// Overriding the event moves its storage here. OnCollectionChanged below raises only this
        /// event, so handlers added to it receive every notification.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                using (BlockReentrancy())
                {
                    CollectionChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Overwrites the slots that hold the old items with the new ones, then inserts or removes
        /// the difference. Because the overwrite is by position, the old items must sit together
        /// from startIndex in the given order. Example: Items [A,B,C,D], remove [B,C], insert
        /// [X,Y,Z], no anchor: startIndex is 1, slots 1 and 2 become X and Y, maxIndex ends at 2,
        /// and Z is inserted at 3, giving [A,X,Y,Z,D].
        /// </summary>
        public void ReplaceRange(IEnumerable<T> collectionToRemove, IEnumerable<T> collectionToInsert, T insertAfter = null)
        {
            var startIndex = 0;

            var toInsert = collectionToInsert.ToList();
            var toDelete = collectionToRemove.ToList();

            if (insertAfter != null)
            {
                // A missing anchor makes IndexOf return -1, so startIndex becomes 0, which the
                // check below reads as "anchor missing".
                startIndex = IndexOf(insertAfter) + 1;
            }
            else
            {
                // Without an anchor, the position of the first old item in collection order
                // becomes startIndex. It stays 0 if no old item is found or nothing is to be
                // deleted.
                foreach (var item in Items)
                {
                    if (toDelete.Contains(item))
                    {
                        startIndex = IndexOf(item);
                        break;
                    }
                }
            }
            // Nothing is done when the anchor is missing, or when there are items to delete but
            // none of them is in the collection.
            if (insertAfter != null ? startIndex == 0 : toDelete.Count > 0 && !Items.Any(toDelete.Contains))
            {
                return;
            }

            // Step 1. Use batch update for first collection
            var maxIndex = 0;
            // When this loop ends, maxIndex equals the smaller of the two counts, which is the
            // number of slots overwritten in place.
            for (maxIndex = 0; maxIndex < toInsert.Count; maxIndex++)
            {
                if (toDelete.Count <= maxIndex)
                {
                    break;
                }
                Items[maxIndex + startIndex] = toInsert[maxIndex];
            }

            switch (AppRes.Platform)
            {
                // Step 2.1 Iphone - One remove or insert on the end of collection
                case PlatformType.iOS:
                    if (toInsert.Count > maxIndex)
                    {
                        InsertRange(startIndex + maxIndex, toInsert.Skip(maxIndex), true);
                    }
                    else if (toDelete.Count > maxIndex)
                    {
                        RemoveRange(toDelete.Skip(maxIndex), true);
                    }

                    // iOS gets a single Replace event carrying the full old and new lists at
                    // startIndex, raised after the silent insert or remove; in the example above
                    // that is [X,Y,Z] for [B,C] at 1.
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, collectionToInsert.ToList(), collectionToRemove.ToList(), startIndex));
                    break;

                // Step 2.2 Android - Simple Replace for rest items
                case PlatformType.Android:
                    // Android gets a Replace event for only the overwritten pairs ([X,Y] for [B,C]
                    // at 1 in the example), followed by a separate Add or Remove event for the
                    // rest.
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, collectionToInsert.Take(maxIndex).ToList(), collectionToRemove.Take(maxIndex).ToList(), startIndex));

                    if (toInsert.Count > maxIndex)
                    {
                        InsertRange(startIndex + maxIndex, toInsert.Skip(maxIndex), false);
                    }
                    else if (toDelete.Count > maxIndex)
                    {
                        RemoveRange(toDelete.Skip(maxIndex), false);
                    }
                    break;
            }
        }

        public int InsertRange(T elem, IEnumerable<T> collection)
        {
            // An anchor that isn't found gives index 0, so the items go to the front.
            return InsertRange(IndexOf(elem) + 1, collection, false);
        }

        /// <summary>
        /// Inserts the items at consecutive positions from startIndex and raises one Add event
        /// covering all of them. Returns the index just after the last inserted item, or startIndex
        /// when the sequence is empty.
        /// </summary>
        public int InsertRange(int startIndex, IEnumerable<T> collection, bool skipEvent = false)
        {
            var toInsert = collection.ToList();
            if (toInsert.Any())
            {
                for (int i = startIndex; i < toInsert.Count + startIndex; i++)
                {
                    Items.Insert(i, toInsert[i - startIndex]);
                }

                if (!skipEvent)
                {
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, toInsert, startIndex));
                }
            }
            return startIndex + toInsert.Count;
        }

        /// <summary>
        /// The sequence is enumerated up to three times, so it must yield the same items each time.
        /// The single Add event carries no index.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection.Any())
            {

                foreach (var item in collection)
                {
                    Items.Add(item);
                }

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, collection.ToList()));
            }
        }

        public void RemoveRange(IEnumerable<T> collection, bool skipEvent = false)
        {
            var toRemove = collection.ToList();
            if (toRemove.Any())
            {
                // Each removed item raises its own Remove event with its own index.
                foreach (var item in toRemove)
                {
                    // Each item removes only its first equal match, and an item that isn't present
                    // is skipped. Each index is read from the list as already shrunk by earlier
                    // removals.
                    var index = Items.IndexOf(item);
                    if (index < 0)
                    {
                        continue;
                    }
                    Items.RemoveAt(index);

                    if (!skipEvent)
                    {
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
                    }
                }
            }
        }

        /// <summary>
        /// Applies the changes as insert/remove pairs, at most maxSyncCount of them. It then
        /// removes and inserts the leftovers as ranges and finally runs completionAction on the
        /// same thread. With the default maxSyncCount of 0, no pairs are made.
        /// </summary>
        public void AddRangeRemoveRange(IEnumerable<T> collectionToAdd, IEnumerable<T> collectionToRemove, T itemToInsertAfter, Action completionAction = null, int maxSyncCount = 0)
        {
            // Captured on the calling thread.
            SynchronizationContext context = SynchronizationContext.Current;

            List<T> toInsert = collectionToAdd.ToList();
            List<T> toDelete = collectionToRemove.ToList();
            List<T> itemsToAdd = null;
            List<T> itemsToRemove = null;
            bool isAdding = false;

            // The two branches swap roles so that itemsToAdd always holds the first items of the
            // shorter list. The loop runs over its count, which keeps both indexes in range, and
            // either branch still passes the new item first and the old one second to action.
            if (toInsert.Count > toDelete.Count)
            {
                itemsToAdd = toDelete.Take(maxSyncCount).ToList();
                itemsToRemove = toInsert.Take(maxSyncCount).ToList();
            }
            else
            {
                itemsToAdd = toInsert.Take(maxSyncCount).ToList();
                itemsToRemove = toDelete.Take(maxSyncCount).ToList();
                isAdding = true;
            }

            int i = 0;
            object state = new object();

            var action = new Action<T, T>((item, removedItem) =>
            {
                int insertedIndex = -1;
                if (itemToInsertAfter != null)
                {
                    insertedIndex = IndexOf(itemToInsertAfter) + 1;
                    Items.Insert(insertedIndex, item);
                    // Moving the anchor to the item just inserted keeps later inserts in the order
                    // they were given.
                    itemToInsertAfter = item;

                }
                else
                {
                    Items.Add(item);
                }

                // The removed item's index is read after the insert, so a listener that applies
                // the Add and then the Remove lands on the same positions.
                var removedIndex = IndexOf(removedItem);
                Items.Remove(removedItem);

                // The collection is changed and its events are raised at once, in order.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new List<T> { item }, insertedIndex));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new List<T> { removedItem }, removedIndex));
            });

            for (i = 0; i < itemsToAdd.Count; i++)
            {

                if (isAdding)
                {
                    action.Invoke(itemsToAdd[i], itemsToRemove[i]);
                }
                else
                {

                    action.Invoke(itemsToRemove[i], itemsToAdd[i]);
                }

            }

            // Leftovers come from re-enumerating the original sequences past the i paired items.
            // Example: Items [A,B,C], add [X,Y,Z], remove [B,C], anchor A, maxSyncCount 5: the
            // pairs (X,B) and (Y,C) give [A,X,Y], then Z is inserted after Y, giving [A,X,Y,Z].
            var remainingToAdd = collectionToAdd.Skip(i).ToList();
            var remainingToRemove = collectionToRemove.Skip(i).ToList();

            RemoveRange(remainingToRemove);
            // Without an anchor, the leftovers are appended when at least one pair ran. When none
            // ran, InsertRange with a null anchor gets -1 from IndexOf (unless a null item is
            // present) and inserts them at the front.
            if (itemToInsertAfter == null && i > 0)
            {
                AddRange(remainingToAdd);
            }
            else
            {
                InsertRange(itemToInsertAfter, remainingToAdd);
            }
             if (completionAction != null)
            {
                completionAction();
            }
        }

        /// <summary>
        /// Hides the base Remove so the match uses this class's IndexOf. The base RemoveAt still
        /// raises the Remove event through the override.
        /// </summary>
        public bool Remove(T item)
        {
            int index = IndexOf(item);
            if (index >= 0)
                RemoveAt(index);
            return index != -1;
        }

        /// <summary>
        /// Scans for the first element equal to item by Equals, with null matching only null, and
        /// returns -1 when none is found.
        /// </summary>
        public int IndexOf(T item)
        {
            if (Items == null)
            {
                return -1;
            }
            var e = Items.GetEnumerator();
            int i = 0;
            while (e.MoveNext())
            {
                if (e.Current == null)
                {
                    if (item == null)
                    {
                        return i;
                    }
                }
                else if (e.Current.Equals(item))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Runs the same scan as above over the given list instead of the collection's own items.
        /// </summary>
        public int IndexOf(List<T> items, T item)
        {
            if (items == null)
            {
                return -1;
            }
            var e = items.GetEnumerator();
            int i = 0;
            while (e.MoveNext())
            {
                if (e.Current == null)
                {
                    if (item == null)
                    {
                        return i;
                    }
                }
                else if (e.Current.Equals(item))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        public ObservableRangeCollection() : base()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
