/*
 * Forwards the CollectionChanged events of an INotifyCollectionChanged source to the abstract
 * OnCollectionChanged of a subclass. The constructor subscribes at once, and Dispose must be
 * called to detach the handler from the source again.
 */
using System;
using System.Collections.Specialized;

namespace Velnetro.Common.Collections
{
    public abstract class BaseCollectionObserver
    {
        public INotifyCollectionChanged Observed { get; }

        /// <summary>
        /// A null source throws here, before any subscription is made.
        /// </summary>
        protected BaseCollectionObserver(INotifyCollectionChanged observed)
        {
            if (observed == null)
            {
                throw new ArgumentNullException(nameof(observed));
            }

            this.Observed = observed;

            this.Observed.CollectionChanged += this.Observed_CollectionChanged;
        }

        public virtual void Dispose()
        {
            this.Observed.CollectionChanged -= this.Observed_CollectionChanged;
        }

        void Observed_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnCollectionChanged(e);
        }

        protected abstract void OnCollectionChanged(NotifyCollectionChangedEventArgs e);
    }
}
