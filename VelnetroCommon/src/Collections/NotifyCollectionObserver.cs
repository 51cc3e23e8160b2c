/*
 * Keeps an IListChangeHandler in step with an observable collection, in a generic form and an
 * untyped form that share the same logic. The constructor casts the source to
 * INotifyCollectionChanged, which throws for a source that does not implement it. It then
 * subscribes through BaseCollectionObserver and loads every current item into the handler by a
 * reset. Each later event is replayed through CollectionObserverHelper: adds and removals by
 * index, moves either natively or as remove-and-insert pairs, and any other action by clearing the
 * handler and reloading the whole collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Velnetro.Common.Collections
{
    public class NotifyCollectionObserver<T> : BaseCollectionObserver
    {
        public NotifyCollectionObserver(IEnumerable<T> observed, IListChangeHandler<T> changeHandler) : base((INotifyCollectionChanged)observed)
        {
            this.ChangeHandler = changeHandler;

            CollectionObserverHelper.OnReset<T>(this.Observed, this.ChangeHandler);
        }

        public new IEnumerable<T> Observed { get { return (IEnumerable<T>)base.Observed; } }

        public IListChangeHandler<T> ChangeHandler { get; }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    CollectionObserverHelper.OnAdd(e, this.ChangeHandler);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    CollectionObserverHelper.OnRemove(e, this.ChangeHandler);
                    break;

                case NotifyCollectionChangedAction.Move:
                    // A handler that also implements IMoveChangeHandler receives each element move
                    // directly. Otherwise every step becomes a RemoveAt followed by an Insert of
                    // the same item.
                    if (this.ChangeHandler is IMoveChangeHandler moveChangeHandler)
                    {
                        CollectionObserverHelper.OnMove(e, moveChangeHandler);
                    }
                    else
                    {
                        CollectionObserverHelper.OnMove(e, this.ChangeHandler);
                    }
                    break;

                // Replace and Reset both land here, so a replaced item is handled by rebuilding
                // the whole handler instead of by a single change.
                default:
                    CollectionObserverHelper.OnReset(this.Observed, this.ChangeHandler);
                    break;
            }
        }
    }

    public class NotifyCollectionObserver : BaseCollectionObserver
    {
        public NotifyCollectionObserver(IEnumerable observed, IListChangeHandler changeHandler) : base((INotifyCollectionChanged)observed)
        {
            this.ChangeHandler = changeHandler;

            CollectionObserverHelper.OnReset(this.Observed, this.ChangeHandler);
        }

        public new IEnumerable Observed { get { return (IEnumerable)base.Observed; } }

        public IListChangeHandler ChangeHandler { get; }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    CollectionObserverHelper.OnAdd(e, this.ChangeHandler);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    CollectionObserverHelper.OnRemove(e, this.ChangeHandler);
                    break;

                case NotifyCollectionChangedAction.Move:
                    if (this.ChangeHandler is IMoveChangeHandler moveChangeHandler)
                    {
                        CollectionObserverHelper.OnMove(e, moveChangeHandler);
                    }
                    else
                    {
                        CollectionObserverHelper.OnMove(e, this.ChangeHandler);
                    }
                    break;

                // As in the generic observer, Replace and Reset both re-enumerate the observed
                // collection.
                default:
                    CollectionObserverHelper.OnReset(this.Observed, this.ChangeHandler);
                    break;
            }
        }
    }
}
