/*
 * Counts outstanding edits: each AddRef must be matched by one End. The End that brings the count
 * back to zero runs the onEnd callback first and then raises Completed.
 */
using System;

namespace Velnetro.Common.Collections.Selection
{
    public class BeginEditArgs
    {
        private int _count;
        private readonly Action _onEnd;

        internal BeginEditArgs(Action onEnd)
        {
            this._onEnd = onEnd;
        }

        public event Action Completed;

        internal void AddRef()
        {
            this._count++;
        }

        internal void End()
        {
            this._count--;
            if (this._count == 0)
            {
                this._onEnd();
                this.Completed?.Invoke();
            }
        }
    }
}
