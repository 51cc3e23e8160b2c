/*
 * Describes one selection change and lets listeners hear when it has been applied.
 */
using System;

namespace Velnetro.Common.Collections.Selection
{
    public enum SelectionChangingOperation
    {
        Add,
        Remove,
        Clear,
    }

    public class SelectionChangingArgs<T> : EventArgs
    {
        public SelectionChangingOperation Operation;

        /// <summary>
        /// RaiseCompleted is internal, so this overload hands it out as a delegate that callers
        /// outside the assembly can use to fire Completed.
        /// </summary>
        public SelectionChangingArgs(T element, SelectionChangingOperation operation, out Action raiseCompleted)
        {
            Element = element;
            Operation = operation;
            raiseCompleted = RaiseCompleted;
        }

        public SelectionChangingArgs(T element, SelectionChangingOperation operation)
        {
            Element = element;
            Operation = operation;
        }

        public T Element { get; }

        public event Action Completed;

        internal void RaiseCompleted()
        {
            Completed?.Invoke();
        }
    }
}
