/*
 * Keeps a read-only, observable, duplicate-free selection whose only writer is the private
 * Modifier, handed out by the public constructor or by CreateModifier. An Add, Remove or Clear
 * that would change the selection raises Changing, updates the HashSet and the visible list
 * together, then raises the args' Completed and then Changed. BeginEdit separately groups nested
 * edit scopes under one shared BeginEditArgs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Velnetro.Common.Collections.Selection
{
    public class SelectedCollection<T> : ReadOnlyObservableCollection<T>
    {
        private BeginEditArgs _editArgs;

        /// <summary>
        /// The out parameter is how outside callers get write access, since the collection itself
        /// exposes only reads.
        /// </summary>
        public SelectedCollection(out ISelectionModifier<T> modifier)
            : base(new ObservableCollection<T>())
        {
            modifier = new Modifier(this);
        }

        protected SelectedCollection()
            : base(new ObservableCollection<T>())
        {
        }

        public event Action<SelectionChangingArgs<T>> Changing;
        public event Action<SelectionChangingArgs<T>> Changed;

        public event Action<BeginEditArgs> EditStarted;

        protected ISelectionModifier<T> CreateModifier()
        {
            return new Modifier(this);
        }

        /// <summary>
        /// Base Items is the ObservableCollection passed to the base constructor, so the cast
        /// holds; it gives the writes the read-only base hides.
        /// </summary>
        private ObservableCollection<T> Items => (ObservableCollection<T>)base.Items;

        public bool Contains(T element)
        {
            return _hash.Contains(element);
        }

        public Action BeginEdit()
        {
            // With no EditStarted subscriber there is nothing to notify, so the caller gets null
            // instead of an end action.
            if (EditStarted == null)
                return null;

            var args = _editArgs;
            // A call made while an edit is open reuses the same args and calls AddRef without
            // raising EditStarted again; the lambda resets _editArgs so a later call can start a
            // fresh edit.
            if (args == null)
            {
                _editArgs = args = new BeginEditArgs(() => _editArgs = null);
                args.AddRef();
                EditStarted(args);
            }
            else
                args.AddRef();

            return args.End;
        }

        private bool OnAdd(T element)
        {
            // A duplicate returns false before any event is raised.
            if (Contains(element))
                return false;

            var completeAction = BeginChanging(new SelectionChangingArgs<T>(element, SelectionChangingOperation.Add));
            try
            {
                if (_hash.Add(element))
                {
                    Items.Add(element);
                    return true;
                }
                return false;
            }
            finally
            {
                // The finally block runs the completion even if the update throws, so each raised
                // Changing is followed by Completed and Changed.
                completeAction();
            }
        }

        private bool OnRemove(T element)
        {
            if (!Contains(element))
                return false;

            var completeAction = BeginChanging(new SelectionChangingArgs<T>(element, SelectionChangingOperation.Remove));
            try
            {
                return _hash.Remove(element) && Items.Remove(element);
            }
            finally
            {
                completeAction();
            }
        }

        private bool OnClear()
        {
            if (Items.Count == 0)
                return false;

            // Clear carries default(T) as its element, since no single item is involved.
            var completeAction = BeginChanging(new SelectionChangingArgs<T>(default(T), SelectionChangingOperation.Clear));
            try
            {
                _hash.Clear();
                Items.Clear();
                return true;
            }
            finally
            {
                completeAction();
            }
        }

        private Action BeginChanging(SelectionChangingArgs<T> args)
        {
            Changing?.Invoke(args);

            return () =>
            {
                args.RaiseCompleted();
                Changed?.Invoke(args);
            };
        }

        private class Modifier : ISelectionModifier<T>
        {
            public Modifier(SelectedCollection<T> collection)
            {
                this.Collection = collection;
            }

            private SelectedCollection<T> Collection { get; }

            public bool Add(T element)
            {
                return Collection.OnAdd(element);
            }

            public bool Remove(T element)
            {
                return Collection.OnRemove(element);
            }

            public bool Clear()
            {
                return Collection.OnClear();
            }
        }

        /// <summary>
        /// Mirrors Items so that Contains is a hash lookup, and both are updated in the same steps.
        /// </summary>
        private readonly HashSet<T> _hash = new HashSet<T>();
    }
}
