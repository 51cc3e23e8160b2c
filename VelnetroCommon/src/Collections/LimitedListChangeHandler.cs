/*
 * Passes list changes on to an inner change handler while holding at most Limit items, which are
 * the leading positions of the source. GetRange(begin, end) reads source items by position. It
 * refills the tail after a removal and extends the held range when Limit grows. Count tracks how
 * many items the inner handler holds and raises CountChanged whenever that number changes. The
 * constructor stores limit as given and fills nothing, so the held items arrive through Insert
 * calls.
 */
using System;
using System.Collections;

namespace Velnetro.Common.Collections
{
    public class LimitedListChangeHandler : IListChangeHandler
    {
        public delegate IEnumerable GetRangeHandler(int begin, int end);

        private int _limit;
        private int _count;

        public LimitedListChangeHandler(IListChangeHandler changeHandler, GetRangeHandler getRange, int limit = int.MaxValue)
        {
            this.ChangeHandler = changeHandler;
            this.GetRange = getRange;

            this._limit = limit;
        }

        public event EventHandler CountChanged;

        public IListChangeHandler ChangeHandler { get; }

        public GetRangeHandler GetRange { get; }

        public int Limit
        {
            get
            {
                return this._limit;
            }
            set
            {
                if (this._limit == value)
                {
                    return;
                }

                if (value < 0)
                {
                    value = 0;
                }
                this._limit = value;

                if (this._limit == this.Count)
                {
                    return;
                }

                // Shrinking drops the tail from the highest position down, and a limit of 0 clears
                // the inner handler instead. For example, Count 5 with a new limit of 2 removes
                // positions 4, 3 and 2 and sets Count to 2.
                if (this._limit < this.Count)
                {
                    if (_limit == 0)
                    {
                        this.ChangeHandler.Clear();
                        this.Count = 0;
                    }
                    else
                    {
                        CollectionObserverHelper.RemoveRange(_limit, this.Count, this.ChangeHandler);
                        this.Count = _limit;
                    }
                }
                else
                {
                    // Growing asks the source for positions Count up to the new limit and appends
                    // them in order. It stops at the limit even if the range yields more, and a
                    // null range leaves Count unchanged.
                    var range = this.GetRange(this.Count, this._limit);
                    if (range != null)
                    {
                        foreach (var item in range)
                        {
                            if (this.Count >= this._limit)
                            {
                                break;
                            }
                            this.ChangeHandler.Insert(this.Count, item);
                            this.Count++;
                        }
                    }
                }
            }
        }

        public int Count
        {
            get
            {
                return this._count;
            }
            private set
            {
                if (this._count != value)
                {
                    this._count = value;
                    this.CountChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        void IListChangeHandler.Insert(int index, object newItem)
        {
            // Inserts at or past the limit are dropped; one below it pushes the last held item out
            // once Count reaches Limit.
            if (index >= this.Limit)
            {
                return;
            }
            this.ChangeHandler.Insert(index, newItem);
            // Example: with Limit 3 and Count 3, Insert(1, x) leaves four inner items. The item
            // now at position 3 is removed and Count stays 3.
            if (this.Count >= this.Limit)
            {
                this.ChangeHandler.RemoveAt(this.Limit);
                return;
            }
            this.Count++;
        }

        void IListChangeHandler.RemoveAt(int index)
        {
            // Positions at or past Limit are not held, so removing there leaves the inner handler
            // untouched.
            if (index >= this.Limit)
            {
                return;
            }
            this.ChangeHandler.RemoveAt(index);
            // The source item that moved up to the last held position refills the freed slot.
            var range = this.GetRange(this.Count - 1, this.Count);
            if (range != null)
            {
                foreach (var item in range)
                {
                    // One refill item keeps Count unchanged, so Count falls only when GetRange
                    // returns null or nothing for that position.
                    this.ChangeHandler.Insert(this.Count - 1, item);
                    return;
                }
            }
            this.Count--;
        }

        void IListChangeHandler.Clear()
        {
            this.ChangeHandler.Clear();
            this.Count = 0;
        }
    }
}
