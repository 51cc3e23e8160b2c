/*
 * Interfaces for receiving list mutations by index (insert, remove, clear), plus a typed insert
 * overload and a separate move callback.
 */
namespace Velnetro.Common.Collections
{
    public interface IListChangeHandler
    {
        void Insert(int index, object newItem);
        void RemoveAt(int index);
        void Clear();
    }

    public interface IListChangeHandler<T> : IListChangeHandler
    {
        void Insert(int index, T newItem);
    }

    public interface IMoveChangeHandler
    {
        void Move(int from, int to);
    }
}
