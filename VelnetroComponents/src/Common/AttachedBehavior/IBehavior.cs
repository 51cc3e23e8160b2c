using System.Windows;

namespace Velnetro.Components.Common.AttachedBehavior {
    /// <summary>
    /// A behaviour that AttachedBehavior.Behavior attaches to an element and detaches from it.
    /// </summary>
    public interface IBehavior {
        void Attach(DependencyObject dependencyObject);
        void Detach(DependencyObject dependencyObject);
    }
}
