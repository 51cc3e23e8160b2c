/*
 * Write side of a selection, where each method returns whether the selection actually changed.
 */
namespace Velnetro.Common.Collections.Selection
{
    public interface ISelectionModifier<T> : ISelectionModifier
    {
        bool Add(T element);
        bool Remove(T element);
    }

    public interface ISelectionModifier
    {
        bool Clear();
    }
}
