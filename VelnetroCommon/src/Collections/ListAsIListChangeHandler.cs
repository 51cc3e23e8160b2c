/*
 * Exposes a non-generic IList as an IListChangeHandler, so the observer and helper code can write
 * straight into a plain list. Each method forwards to the list method of the same name.
 */
using System.Collections;
using System.Collections.Generic;

namespace Velnetro.Common.Collections
{
    public struct ListAsIListChangeHandler : IListChangeHandler
    {
        public ListAsIListChangeHandler(IList list)
        {
            this.List = list;
        }

        public IList List { get; }

        public void Insert(int index, object newItem)
        {
            this.List.Insert(index, newItem);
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
