/*
 * Lets a XAML element carry one IBehavior through an attached property. Assigning a new value
 * detaches the previous behavior from the element and attaches the new one. DoubleBehavior
 * combines two behaviors into one value, so both work on the same element.
 */
using System.Windows;

namespace Velnetro.Components.Common.AttachedBehavior {
    public static class AttachedBehavior {
        public static readonly DependencyProperty BehaviorProperty =
            DependencyProperty.RegisterAttached(
                "Behavior", typeof (IBehavior), typeof (AttachedBehavior),
                new PropertyMetadata(null, OnBehaviorChangedCallback));

        public static void SetBehavior(DependencyObject element, IBehavior value) {
            element.SetValue(BehaviorProperty, value);
        }

        public static IBehavior GetBehavior(DependencyObject element) {
            return (IBehavior)element.GetValue(BehaviorProperty);
        }
        
        /// <summary>
        /// Detach runs before Attach, so the old behavior is unhooked before the new one hooks in.
        /// Setting the value to null only detaches.
        /// </summary>
        static void OnBehaviorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            (e.OldValue as IBehavior)?.Detach(d);
            GetBehavior(d)?.Attach(d);
        }
    }

    public class DoubleBehavior : IBehavior {
        /// <summary>
        /// Both attach and detach go first then second, and a null slot is skipped.
        /// </summary>
        void IBehavior.Attach(DependencyObject dependencyObject) {
            FirstBehavior?.Attach(dependencyObject);
            SecondBehavior?.Attach(dependencyObject);
        }

        void IBehavior.Detach(DependencyObject dependencyObject) {
            FirstBehavior?.Detach(dependencyObject);
            SecondBehavior?.Detach(dependencyObject);
        }

        public IBehavior FirstBehavior { get; set; }
        public IBehavior SecondBehavior { get; set; }
    }
}
