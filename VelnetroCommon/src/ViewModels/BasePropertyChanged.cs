/*
 * Base for view models that raise PropertyChanged, with the property name defaulting to the
 * caller's member name. Set assigns only on a real change under EqualityComparer<T>.Default, then
 * raises PropertyChangedWithOldArgs<T> carrying the previous value and returns true. Equal values
 * leave the field alone, raise nothing and return false.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Velnetro.Common.ViewModels
{
    public abstract class BasePropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(T oldValue, [CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedWithOldArgs<T>(propertyName, oldValue));
        }

        protected bool Set<T>(ref T value, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (!EqualityComparer<T>.Default.Equals(value, newValue))
            {
                var old = value;
                value = newValue;
                OnPropertyChanged(old, propertyName);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Subscribers can cast the event args to this type to read the value from before the change.
    /// </summary>
    public class PropertyChangedWithOldArgs<T> : PropertyChangedEventArgs
    {
        public PropertyChangedWithOldArgs(string propertyName, T oldValue)
            : base(propertyName)
        {
            OldValue = oldValue;
        }

        public T OldValue { get; }
    }
}
