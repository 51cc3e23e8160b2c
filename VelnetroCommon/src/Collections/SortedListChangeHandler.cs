/*
 * Receives changes in source order and applies them to an inner handler at sorted positions.
 * _indexMap records where each source item landed, so a later removal by source index finds the
 * right target slot.
 */
using System;
using System.Collections.Generic;

namespace Velnetro.Common.Collections
{
    /// <summary>
    /// Keeps the target ordered by Comparer while items arrive in source order. _indexMap holds,
    /// for each source index, the target position its item stands at now.
    /// </summary>
    public class SortedListChangeHandler<T> : IListChangeHandler<T>, IListChangeHandler
    {
        private readonly List<int> _indexMap = new List<int>();

        public SortedListChangeHandler(IListChangeHandler<T> changeHandler, Comparison<T> comparer, Func<int, T> getItem)
        {
            this.ChangeHandler = changeHandler;
            this.Comparer = comparer;
            this.GetItem = getItem;
        }

        public IListChangeHandler<T> ChangeHandler { get; }

        public Comparison<T> Comparer { get; }

        public Func<int, T> GetItem { get; }

        public void Insert(int index, T newItem)
        {
            // Binary search over the target's current positions. GetItem must return the item now
            // at a given target position, and those items must be in Comparer order, or the search
            // picks the wrong slot.
            var newIndex = SortHelper.FindOrderPosition(0, this._indexMap.Count - 1, (int i) => this.Comparer(this.GetItem(i), newItem));
            this.ChangeHandler.Insert(newIndex, newItem);
            // The shift runs before the new entry is added, so the new item's own position is not
            // bumped. Example: the map is [0, 1] for source items a and c. Inserting b at source
            // index 0 lands it at target 1, the shift turns the map into [0, 2], and the map
            // insert gives [1, 0, 2].
            this.ShiftFrom(newIndex, 1);
            this._indexMap.Insert(index, newIndex);
        }

        void IListChangeHandler.Insert(int index, object newItem)
        {
            this.Insert(index, (T)newItem);
        }

        public void RemoveAt(int index)
        {
            var target = this._indexMap[index];
            this.ChangeHandler.RemoveAt(target);
            this._indexMap.RemoveAt(index);
            // Entries above the removed slot move down by one. For example, map [1, 0, 2] with
            // RemoveAt(0) removes target 1, leaving [0, 2] and then [0, 1].
            this.ShiftFrom(target + 1, -1);
        }

        /// <summary>
        /// Moves every kept target position at or past position by delta, so the map follows an
        /// insert into or a removal from the target.
        /// </summary>
        private void ShiftFrom(int position, int delta)
        {
            for (int i = 0; i < this._indexMap.Count; i++)
            {
                if (this._indexMap[i] >= position)
                {
                    this._indexMap[i] += delta;
                }
            }
        }

        public void Clear()
        {
            this.ChangeHandler.Clear();
            this._indexMap.Clear();
        }
    }

    public static class SortHelper
    {
        /// <summary>
        /// Binary search on the inclusive range [start, end], where a comparer(i) result below zero
        /// means the element at i sorts before the sought value. It returns the index of an equal
        /// element if the search probes one, otherwise the insertion point. For example, values 1,
        /// 3, 5 with 4 sought probe index 1, then index 2, and return 2. An empty range returns
        /// start.
        /// </summary>
        public static int FindOrderPosition(int start, int end, Func<int, int> comparer)
        {
            while (start <= end)
            {
                int mid = (start + end) / 2;
                int cmp = comparer(mid);
                if (cmp == 0)
                {
                    return mid;
                }
                if (cmp < 0)
                {
                    start = mid + 1;
                }
                else
                {
                    end = mid - 1;
                }
            }
            return start;
        }

        public static int Insert<T>(this IList<T> collection, T item, Comparison<T> comparer)
        {
            if (collection.Count == 0)
            {
                collection.Add(item);
                return 0;
            }

            var index = SortHelper.FindOrderPosition(0, collection.Count - 1, (int i) => comparer(collection[i], item));
            collection.Insert(index, item);
            return index;
        }

        public static void Sort<T>(this IList<T> collection, Comparison<T> comparer)
        {
            if (collection.Count <= 1)
            {
                return;
            }
            var items = new T[collection.Count];
            collection.CopyTo(items, 0);
            // Array.Sort is not stable, so equal items can change order. The sorted values are
            // then written back through the indexer one position at a time.
            Array.Sort(items, comparer);
            for (int i = 0; i < items.Length; i++)
            {
                collection[i] = items[i];
            }
        }
    }
}
