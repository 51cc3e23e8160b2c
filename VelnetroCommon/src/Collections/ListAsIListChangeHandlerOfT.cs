/*
 * Exposes an IList<T> as both the typed and the untyped IListChangeHandler, forwarding each call
 * to the list.
 */
using System.Collections.Generic;

namespace Velnetro.Common.Collections
{
    public struct ListAsIListChangeHandler<T> : IListChangeHandler<T>, IListChangeHandler
    {
        public ListAsIListChangeHandler(IList<T> list)
        {
            this.List = list;
        }

        public IList<T> List { get; }

        public void Insert(int index, T newItem)
        {
            this.List.Insert(index, newItem);
        }

        void IListChangeHandler.Insert(int index, object newItem)
        {
            // The untyped path casts the item to T, so an item of another type throws here and
            // never reaches the list.
            this.List.Insert(index, (T)newItem);
        }

        public void RemoveAt(int index)
        {
            this.List.RemoveAt(index);
        }

        public void Clear()
        {
            this.List.Clear();
        }
    }
}
