/*
 * Presents an untyped IListChangeHandler as IListChangeHandler<T> as well, passing every call
 * through unchanged.
 */
namespace Velnetro.Common.Collections
{
    /// <summary>
    /// All members are explicit interface implementations, so they can be reached only through one
    /// of the two interface types. A typed Insert reaches the inner handler as an object.
    /// </summary>
    public struct TypedListChangeHandler<T> : IListChangeHandler<T>, IListChangeHandler
    {
        public TypedListChangeHandler(IListChangeHandler changeHandler)
        {
            this.ChangeHandler = changeHandler;
        }

        public IListChangeHandler ChangeHandler { get; }

        void IListChangeHandler<T>.Insert(int index, T newItem)
        {
            this.ChangeHandler.Insert(index, newItem);
        }

        void IListChangeHandler.Insert(int index, object newItem)
        {
            this.ChangeHandler.Insert(index, newItem);
        }

        void IListChangeHandler.RemoveAt(int index)
        {
            this.ChangeHandler.RemoveAt(index);
        }

        void IListChangeHandler.Clear()
        {
            this.ChangeHandler.Clear();
        }
    }
}
