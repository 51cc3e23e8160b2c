/*
 * Turns NotifyCollectionChangedEventArgs into per-element steps on a target list, a change handler
 * or callbacks, so that a mirror keeps the source's order. Adds insert the new items one after
 * another from NewStartingIndex. Removals delete from the last affected index down to
 * OldStartingIndex. Moves shift one element at a time through MoveRange, and resets clear the
 * target and rebuild it from the whole source. Every method reads its indexes from the event
 * arguments and assumes the target held the same items at the same positions before the change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Velnetro.Common.Collections
{
    public static class CollectionObserverHelper
    {
        /// <summary>
        /// Called as move(from, to): take the element at from out and put it at to, with to counted
        /// after the removal.
        /// </summary>
        public delegate void MoveOneElementHandler(int from, int to);

        /// <summary>
        /// Moves the half-open block [start, end) so that it begins at newStart. A forward move
        /// walks from the block's last element, so each step leaves the elements not yet moved at
        /// their old indexes. For example, start 2, end 4, newStart 5 calls move(3, 6) and then
        /// move(2, 5). A backward move, or one that stays in place, walks from the front: start 4,
        /// end 6, newStart 1 calls move(4, 1) and then move(5, 2).
        /// </summary>
        public static void MoveRange(int start, int end, int newStart, MoveOneElementHandler move)
        {
            if (newStart > start)
            {
                int newEnd = newStart + (end - start);
                end--;
                newEnd--;
                while (end >= start)
                {
                    move(end, newEnd);

                    end--;
                    newEnd--;
                }
                return;
            }

            while (start < end)
            {
                move(start, newStart);

                start++;
                newStart++;
            }
        }

        public static void OnMove(NotifyCollectionChangedEventArgs e, MoveOneElementHandler move)
        {
            MoveRange(e.OldStartingIndex, e.OldStartingIndex + e.OldItems.Count, e.NewStartingIndex, move);
        }

        public static void OnMove(NotifyCollectionChangedEventArgs e, IListChangeHandler changeHandler)
        {
            MoveRange(e.OldStartingIndex, e.OldStartingIndex + e.OldItems.Count, e.NewStartingIndex, (int from, int to) =>
            {
                // MoveRange may visit the block back to front, so the item is looked up by its
                // offset from OldStartingIndex and not by the order of the calls.
                var item = e.OldItems[from - e.OldStartingIndex];
                changeHandler.RemoveAt(from);
                changeHandler.Insert(to, item);
            });
        }

        public static void OnMove(NotifyCollectionChangedEventArgs e, IMoveChangeHandler changeHandler)
        {
            MoveRange(e.OldStartingIndex, e.OldStartingIndex + e.OldItems.Count, e.NewStartingIndex, changeHandler.Move);
        }

        public static void OnMove(NotifyCollectionChangedEventArgs e, IList changed)
        {
            MoveRange(e.OldStartingIndex, e.OldStartingIndex + e.OldItems.Count, e.NewStartingIndex, (int from, int to) =>
            {
                var item = e.OldItems[from - e.OldStartingIndex];
                changed.RemoveAt(from);
                changed.Insert(to, item);
            });
        }

        public static void OnAdd<TIn, TOut>(NotifyCollectionChangedEventArgs e, Func<TIn, TOut> mapFunc, IList<TOut> result)
        {
            int index = e.NewStartingIndex;
            for (int i = 0; i < e.NewItems.Count; i++)
            {
                // Each new item is cast to TIn and mapped before it is inserted, so an item of
                // another type makes the cast throw.
                TOut newValueOut = mapFunc((TIn)e.NewItems[i]);
                result.Insert(index, newValueOut);
                index++;
            }
        }

        public static void OnAdd(NotifyCollectionChangedEventArgs e, Action<int, object> insert)
        {
            int index = e.NewStartingIndex;
            for (int i = 0; i < e.NewItems.Count; i++)
            {
                insert(index, e.NewItems[i]);
                index++;
            }
        }

        public static void OnAdd<T>(NotifyCollectionChangedEventArgs e, Action<int, T> insert)
        {
            int index = e.NewStartingIndex;
            for (int i = 0; i < e.NewItems.Count; i++)
            {
                insert(index, (T)e.NewItems[i]);
                index++;
            }
        }

        public static void OnAdd<T>(NotifyCollectionChangedEventArgs e, IListChangeHandler<T> changeHandler)
        {
            int index = e.NewStartingIndex;
            for (int i = 0; i < e.NewItems.Count; i++)
            {
                changeHandler.Insert(index, (T)e.NewItems[i]);
                index++;
            }
        }

        public static void OnAdd(NotifyCollectionChangedEventArgs e, IListChangeHandler changeHandler)
        {
            int index = e.NewStartingIndex;
            for (int i = 0; i < e.NewItems.Count; i++)
            {
                changeHandler.Insert(index, e.NewItems[i]);
                index++;
            }
        }

        /// <summary>
        /// Rebuilds from scratch: the handler is cleared, then every item is inserted at positions
        /// 0, 1, 2 and so on, in enumeration order.
        /// </summary>
        public static void OnReset<T>(IEnumerable<T> observed, IListChangeHandler<T> changeHandler)
        {
            changeHandler.Clear();
            int id = 0;
            foreach (var item in observed)
            {
                changeHandler.Insert(id++, item);
            }
        }

        public static void OnReset(IEnumerable observed, IListChangeHandler changeHandler)
        {
            changeHandler.Clear();
            int id = 0;
            foreach (var item in observed)
            {
                changeHandler.Insert(id++, item);
            }
        }

        /// <summary>
        /// The mapping function runs again for every source item on each reset.
        /// </summary>
        public static void OnReset<TIn, TOut>(IEnumerable<TIn> source, Func<TIn, TOut> mapFunc, IList<TOut> result)
        {
            result.Clear();
            foreach (var item in source)
            {
                result.Add(mapFunc(item));
            }
        }

        public static void OnRemove(NotifyCollectionChangedEventArgs e, IList result)
        {
            // Starts at the block's last index, because removing from the end keeps the lower
            // indexes valid. For example, OldStartingIndex 2 with three old items removes at 4,
            // then 3, then 2.
            int i = e.OldStartingIndex + e.OldItems.Count - 1;
            for (int j = e.OldItems.Count - 1; j >= 0; j--)
            {
                result.RemoveAt(i);
                i--;
            }
        }

        public static void OnRemove(NotifyCollectionChangedEventArgs e, Action<int> removeAt)
        {
            int i = e.OldStartingIndex + e.OldItems.Count - 1;
            for (int j = e.OldItems.Count - 1; j >= 0; j--)
            {
                removeAt(i);
                i--;
            }
        }

        public static void OnRemove<T>(NotifyCollectionChangedEventArgs e, Action<int, T> removeAt)
        {
            int i = e.OldStartingIndex + e.OldItems.Count - 1;
            for (int j = e.OldItems.Count - 1; j >= 0; j--)
            {
                // i and j fall together, so OldItems[j] is the item that stood at index i.
                removeAt(i, (T)e.OldItems[j]);
                i--;
            }
        }

        public static void OnRemove(NotifyCollectionChangedEventArgs e, IListChangeHandler changeHandler)
        {
            int i = e.OldStartingIndex + e.OldItems.Count - 1;
            for (int j = e.OldItems.Count - 1; j >= 0; j--)
            {
                changeHandler.RemoveAt(i);
                i--;
            }
        }

        /// <summary>
        /// Removes positions [begin, end) from the highest down. When begin equals end nothing is
        /// removed, and when begin is above end an ArgumentException is thrown.
        /// </summary>
        public static void RemoveRange(int begin, int end, IListChangeHandler changeHandler)
        {
            if (begin < end)
            {
                end--;
                while (end >= begin)
                {
                    changeHandler.RemoveAt(end--);
                }
            }
            else if (begin > end)
            {
                throw new ArgumentException($"Error: begin > end");
            }
        }
    }
}
