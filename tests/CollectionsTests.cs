/*
 * Exercises the collection-mirroring types. An observer subscribes to an ObservableCollection and
 * forwards each change to a handler, which applies it to a target list directly or after mapping,
 * limiting or sorting. Each test mutates the source step by step and compares the target with the
 * expected state, so the order of mutations matters to every later assertion. The last two tests
 * cover the sort and range helpers on their own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Velnetro.Common.Collections;
using Xunit;

namespace Velnetro.Tests
{
    public class CollectionsTests
    {
        [Fact]
        public void GenericObserverMirrorsEveryChangeUntilDisposed()
        {
            var source = new ObservableCollection<string> { "a", "b" };
            var target = new List<string> { "stale" };
            var observer = new NotifyCollectionObserver<string>(source, new ListAsIListChangeHandler<string>(target));
            // Construction replaces the target's earlier contents with a copy of the source, so
            // "stale" is gone before any change.
            Assert.Equal(new[] { "a", "b" }, target);

            source.Add("c");
            source.Insert(0, "z");
            source.RemoveAt(2);
            // Trace: a,b,c, then z,a,b,c, then z,a,c; the move gives a,c,z and the replace r,c,z.
            source.Move(0, 2);
            source[0] = "r";
            Assert.Equal(source, target);
            source.Clear();
            Assert.Empty(target);

            source.Add("x");
            observer.Dispose();
            // After Dispose the observer no longer forwards changes, so "y" never reaches the
            // target.
            source.Add("y");
            Assert.Equal(new[] { "x" }, target);
        }

        [Fact]
        public void NonGenericObserverAndTypedHandlerMirrorTheSource()
        {
            var source = new ObservableCollection<int> { 1, 2, 3 };
            var plain = new ArrayList();
            var typed = new ArrayList();
            new NotifyCollectionObserver(source, new ListAsIListChangeHandler(plain));
            // TypedListChangeHandler lets the generic observer feed a non-generic handler; both
            // lists should end as 4,7,3.
            new NotifyCollectionObserver<int>(source, new TypedListChangeHandler<int>(new ListAsIListChangeHandler(typed)));

            source.Add(4);
            source.Remove(2);
            source.Move(2, 0);
            source[1] = 7;

            Assert.Equal(source, plain.Cast<int>());
            Assert.Equal(source, typed.Cast<int>());
        }

        [Fact]
        public void ObserversRefuseANullSource()
        {
            Assert.Throws<ArgumentNullException>(() => new NotifyCollectionObserver(null, new ListAsIListChangeHandler(new ArrayList())));
            Assert.Throws<ArgumentNullException>(() => new TransformObserver<int, string>(new ObservableCollection<int>(), null, new ObservableCollection<string>()));
        }

        [Fact]
        public void TransformObserverKeepsAMappedCopy()
        {
            var source = new ObservableCollection<int> { 1, 2 };
            var result = new ObservableCollection<string> { "old" };
            int calls = 0;
            new TransformObserver<int, string>(source, i => { calls++; return "#" + i; }, result);

            source.Add(3);
            source.RemoveAt(0);
            var moved = result[0];
            source.Move(0, 1);
            // Trace: #1,#2 after construction, then #1,#2,#3, then #2,#3; the move relocates the
            // same "#2" instance instead of mapping again, so calls stays at 3: two for the
            // initial fill and one for the add.
            Assert.Same(moved, result[1]);
            Assert.Equal(3, calls);

            source[0] = 9;
            Assert.Equal(new[] { "#9", "#2" }, result);
        }

        [Fact]
        public void LimitedHandlerTrimsAndRefillsAtTheLimit()
        {
            var source = new ObservableCollection<int>(Enumerable.Range(0, 10));
            var target = new List<int>();
            // The fetch delegate yields up to e - b + 3 items from index b, yet the assertions
            // show the target never holds more than Limit of them.
            var limited = new LimitedListChangeHandler(new ListAsIListChangeHandler<int>(target), (b, e) => source.Skip(b).Take(e - b + 3), 4);
            int countChanges = 0;
            // Subscribed before the observer attaches, so any CountChanged raised by the initial
            // fill is counted too.
            limited.CountChanged += (s, e) => countChanges++;
            new NotifyCollectionObserver(source, limited);
            Assert.Equal(new[] { 0, 1, 2, 3 }, target);

            limited.Limit = 2;
            Assert.Equal(new[] { 0, 1 }, target);
            limited.Limit = 5;
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, target);
            Assert.Equal(5, limited.Count);

            // Index 7 lies beyond the five mirrored items, so the target is untouched.
            source.RemoveAt(7);
            Assert.Equal(5, limited.Count);
            source.RemoveAt(0);
            // Removing the first item shifts the window: 1..4 remain and 5 is fetched to refill to
            // the limit.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, target);
            source.Insert(1, 42);
            // An insert inside the window pushes 5 out to keep the count at the limit.
            Assert.Equal(new[] { 1, 42, 2, 3, 4 }, target);

            limited.Limit = -1;
            Assert.Empty(target);
            Assert.Equal(0, limited.Count);
            Assert.Equal(4 + 1 + 3 + 1, countChanges);
        }

        [Fact]
        public void SortedHandlerKeepsTheTargetSortedThroughRemovals()
        {
            var source = new ObservableCollection<string> { "b", "a", "c" };
            var target = new List<string>();
            // The last delegate gives the handler access to target items by index.
            var sorted = new SortedListChangeHandler<string>(new ListAsIListChangeHandler<string>(target), string.CompareOrdinal, i => target[i]);
            new NotifyCollectionObserver<string>(source, sorted);
            Assert.Equal(new[] { "a", "b", "c" }, target);

            // Source index 0 holds "b" while target index 0 holds "a"; the removal drops "b", not
            // the item at target index 0.
            source.RemoveAt(0);
            Assert.Equal(new[] { "a", "c" }, target);
            // Ordinal order puts "0" before letters: the target becomes 0,a,c, then 0,a,bb,c, then
            // 0,bb,c.
            source.Insert(1, "0");
            source.Add("bb");
            source.Remove("a");
            Assert.Equal(new[] { "0", "bb", "c" }, target);
            source.Move(0, 2);
            Assert.Equal(new[] { "0", "bb", "c" }, target);
            source.Remove("c");
            Assert.Equal(new[] { "0", "bb" }, target);
        }

        [Fact]
        public void SortHelperFindsInsertsAndSorts()
        {
            var items = new List<int> { 1, 3, 5 };
            // Searching 1,3,5 over indexes 0..2: 4 belongs at index 2 before 5, and 3 lands on
            // index 1 where the equal item sits.
            Assert.Equal(2, SortHelper.FindOrderPosition(0, 2, i => items[i].CompareTo(4)));
            Assert.Equal(1, SortHelper.FindOrderPosition(0, 2, i => items[i].CompareTo(3)));
            // End below start is an empty range: the start comes back and the comparison is never
            // called.
            Assert.Equal(0, SortHelper.FindOrderPosition(0, -1, i => throw new InvalidOperationException()));

            // Insert returns the index it used: 6 goes to the end (3), then 0 to the front.
            Assert.Equal(3, items.Insert(6, (x, y) => x.CompareTo(y)));
            Assert.Equal(0, items.Insert(0, (x, y) => x.CompareTo(y)));
            var empty = new List<int>();
            Assert.Equal(0, empty.Insert(7, (x, y) => x.CompareTo(y)));

            var unsorted = new ObservableCollection<int> { 3, 1, 2 };
            var actions = new List<string>();
            unsorted.CollectionChanged += (s, e) => actions.Add(e.Action.ToString());
            // Sorting in place raises Replace notifications and no other action.
            unsorted.Sort((x, y) => x.CompareTo(y));
            Assert.Equal(new[] { 1, 2, 3 }, unsorted);
            Assert.All(actions, a => Assert.Equal("Replace", a));
        }

        [Fact]
        public void RangeHelpersCheckTheirBounds()
        {
            var target = new ArrayList { 0, 1, 2, 3, 4 };
            var handler = new ListAsIListChangeHandler(target);
            // The second argument is an exclusive end: (2,2) removes nothing, and (1,3) removes
            // indexes 1 and 2.
            CollectionObserverHelper.RemoveRange(2, 2, handler);
            CollectionObserverHelper.RemoveRange(1, 3, handler);
            Assert.Equal(new[] { 0, 3, 4 }, target.Cast<int>());
            Assert.Throws<ArgumentException>(() => CollectionObserverHelper.RemoveRange(3, 1, handler));

            var moves = new List<string>();
            // Moving indexes 2..3 up to 5 goes last item first, and moving 5..6 down to 1 goes
            // first item first; either order keeps each pending item at its original index when
            // its turn comes.
            CollectionObserverHelper.MoveRange(2, 4, 5, (f, t) => moves.Add(f + ">" + t));
            CollectionObserverHelper.MoveRange(5, 7, 1, (f, t) => moves.Add(f + ">" + t));
            Assert.Equal(new[] { "3>6", "2>5", "5>1", "6>2" }, moves);
        }
    }
}
