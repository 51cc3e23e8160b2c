/*
 * Visual-tree and UI-timing helpers used by the other helpers. There are upward searches for an
 * element or a data context of a given type, and a breadth-first search over descendants. Waiters
 * postpone work until an element is loaded or visible, or until a timer elapses. Each waiter's
 * local handler unsubscribes itself on first use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using TextBox = System.Windows.Controls.TextBox;

namespace Velnetro.Components.Common {
    public static class XamlHelper {
        /// <summary>
        /// Checks the starting element first, so an element that is already a T is returned.
        /// Otherwise it follows visual parents and returns null past the root.
        /// </summary>
        public static T GetParent<T>(DependencyObject visual) where T : DependencyObject {
            while (visual != null) {
                if (visual is T)
                    return (T)visual;

                visual = VisualTreeHelper.GetParent(visual);
            }
            return null;
        }

        public static T GetParentData<T>(DependencyObject visual) {
            return GetParentData<T>(ref visual);
        }

        /// <summary>
        /// Through ref, visual is left on the first FrameworkElement whose DataContext is a T, or
        /// null when none matched, in which case default(T) is returned.
        /// </summary>
        public static T GetParentData<T>(ref DependencyObject visual) {
            while (visual != null) {
                if (visual is FrameworkElement) {
                    var dataContext = (visual as FrameworkElement).DataContext;
                    if (dataContext is T)
                        return (T)dataContext;
                }

                visual = VisualTreeHelper.GetParent(visual);
            }
            return default(T);
        }

        /// <summary>
        /// Breadth-first, starting with the element itself. The list grows while it is indexed, so
        /// each node's children queue behind it. As an iterator, it searches lazily and stops when
        /// the caller stops enumerating.
        /// </summary>
        public static IEnumerable<T> GetChildren<T>(DependencyObject visual) {
            if (visual == null)
                yield break;

            var queue = new List<DependencyObject>();
            queue.Add(visual);

            for (var i = 0; i < queue.Count; i++) {
                visual = queue[i];
                if (visual is T)
                    yield return (T)(object)visual;

                var max = VisualTreeHelper.GetChildrenCount(visual);
                for (var j = 0; j < max; j++) {
                    var child = VisualTreeHelper.GetChild(visual, j);
                    queue.Add(child);
                }
            }
        }

        /// <summary>
        /// On focus loss, the combo text is reset to the selected item's string, so typed text is
        /// replaced by the current selection. With no selection, the text stays.
        /// </summary>
        public static void MakeSearchable(this ComboBox comboBox, string textPath, Func<object, string> itemToString = null) {
            comboBox.IsEditable = true;
            comboBox.IsTextSearchEnabled = true;
            TextSearch.SetTextPath(comboBox, textPath);

            comboBox.LostFocus += (sender, args) => {
                var item = comboBox.SelectedItem;
                if (item != null)
                    comboBox.Text = itemToString == null ? item.ToString() : itemToString(item);
            };
        }

        public static Visibility ToVisibility(this bool visible) {
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Returns at once when already loaded; otherwise the task completes on the first Loaded
        /// event.
        /// </summary>
        public static async Task LoadWait(this FrameworkElement fe) {
            if (fe.IsLoaded)
                return;

            var taskWaiter = new TaskCompletionSource<object>();
            fe.Loaded += OnLoaded;
            await taskWaiter.Task;

            void OnLoaded(object sender, RoutedEventArgs args) {
                fe.Loaded -= OnLoaded;
                taskWaiter.SetResult(null);
            }
        }

        /// <summary>
        /// For a hidden element, only the first IsVisibleChanged is watched, and onIsVisible runs
        /// only if that change made it visible.
        /// </summary>
        public static void IsVisibleWait(this UIElement ui, Action onIsVisible) {
            if (onIsVisible == null)
                throw new ArgumentNullException(nameof(onIsVisible));

            if (ui.IsVisible) {
                onIsVisible();
                return;
            }

            ui.IsVisibleChanged += OnIsVisibleChanged;

            void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args) {
                ui.IsVisibleChanged -= OnIsVisibleChanged;
                
                if (ui.IsVisible)
                    onIsVisible();
            }
        }

        /// <summary>
        /// The timer stops itself before calling action, so the action fires at most once. The
        /// returned Action stops the timer and cancels a call that has not yet fired.
        /// </summary>
        public static Action StartDelayed(Action action, int delayMsec = 200) {
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(delayMsec) };
            timer.Tick += (o, args) => {
                timer.Stop();
                action();
            };
            timer.Start();
            return () => timer.Stop();
        }

        public static void FocusAsync(this FrameworkElement ui, Action onCompete = null) {
            if (ui == null)
                return;

            if (!ui.IsLoaded) {
                ui.Loaded += OnLoaded;
            }
            else {
                FocusAsyncNow();
            }

            void OnLoaded(object sender, RoutedEventArgs eventArgs) {
                ui.Loaded -= OnLoaded;
                FocusAsyncNow();
            }

            // If the element refuses focus, descendants are tried breadth-first until one accepts.
            // onCompete runs whether or not anything got focus.
            void FocusAsyncNow() {
                var focusOk = ui.Focus();
                if (!focusOk) {
                    foreach (var ui2 in GetChildren<UIElement>(ui)) {
                        if (ui2.Focus())
                            break;
                    }
                }

                onCompete?.Invoke();
            }
        }

        /// <summary>
        /// Right and bottom edges are exclusive: with X=10 and Width=5, x values 10 to 14 are
        /// inside and 15 is not.
        /// </summary>
        public static bool Contains(this Int32Rect rect, int x, int y) {
            if (rect.IsEmpty)
                return false;

            return x >= rect.X && x < rect.X + rect.Width && y >= rect.Y && y < rect.Y + rect.Height;
        }
    }
}
