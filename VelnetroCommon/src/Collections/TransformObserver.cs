/*
 * Mirrors an observable source into an ObservableCollection by passing each item through MapFunc,
 * keeping positions aligned with the source. The constructor fills Result by clearing it and
 * mapping every current item. Later events are replayed by index, and Replace and Reset rebuild
 * Result, calling MapFunc on every item again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Velnetro.Common.Collections
{
    public class TransformObserver<TIn, TOut> : BaseCollectionObserver
    {
        public TransformObserver(IEnumerable<TIn> observed, Func<TIn, TOut> mapFunc, ObservableCollection<TOut> result) : base((INotifyCollectionChanged)observed)
        {
            if (mapFunc == null)
            {
                throw new ArgumentNullException(nameof(mapFunc));
            }
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            this.MapFunc = mapFunc;
            this.Result = result;

            CollectionObserverHelper.OnReset(this.Observed, this.MapFunc, this.Result);
        }

        public new IEnumerable<TIn> Observed { get { return (IEnumerable<TIn>)base.Observed; } }

        public Func<TIn, TOut> MapFunc { get; }

        public ObservableCollection<TOut> Result { get; }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    CollectionObserverHelper.OnAdd(e, this.MapFunc, this.Result);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // Removal works on positions only, so MapFunc is not called and the mapped
                    // items are simply dropped.
                    CollectionObserverHelper.OnRemove(e, this.Result);
                    break;

                case NotifyCollectionChangedAction.Move:
                    // Each element step uses ObservableCollection.Move, so Result raises one Move
                    // notification per element.
                    CollectionObserverHelper.OnMove(e, this.Result.Move);
                    break;

                default:
                    CollectionObserverHelper.OnReset(this.Observed, this.MapFunc, this.Result);
                    break;
            }
        }
    }
}
