/*
 * Text box helpers: focus and select the first TextBox under an element, and auto-select all text
 * when a box gains keyboard focus or is double-clicked. An OnlyDigits attached property filters
 * key presses. Subscribe and Unsubscribe pass handlers built from the same static methods, so
 * removal matches what was added.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Velnetro.Components.Common {
    using TextBox = System.Windows.Controls.TextBox;

    public static class TextBoxHelper {
        public static void FindTextBoxAndSelectText(DependencyObject visual) {
            var input = XamlHelper.GetChildren<TextBox>(visual).FirstOrDefault();
            if (input != null) {
                input.SelectAll();
                input.Focus();
            }
        }

        public static void UnsubscribeAutoSelect(TextBoxBase tb) {
            if (tb != null) {
                tb.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton));
                tb.RemoveHandler(UIElement.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText));
                tb.RemoveHandler(Control.MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText));
            }
        }

        public static void SubscribeAutoSelect(TextBoxBase tb) {
            if (tb != null) {
                // The final true registers for handled events too, so these run even after the
                // text box itself has handled the event.
                tb.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
                tb.AddHandler(UIElement.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);
                tb.AddHandler(Control.MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText), true);
            }
        }

        /// <summary>
        /// GetParent walks up from the clicked inner visual to the owning box. A click on a box
        /// without keyboard focus only focuses it and is marked handled; once the box has focus,
        /// clicks pass through normally.
        /// </summary>
        static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e) {
            var tb = XamlHelper.GetParent<TextBoxBase>((DependencyObject)e.OriginalSource);
            if (tb == null)
                return;

            if (!tb.IsKeyboardFocusWithin) {
                tb.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Acts only when the original source is a TextBoxBase itself.
        /// </summary>
        static void SelectAllText(object sender, RoutedEventArgs e) {
            var tb = e.OriginalSource as TextBoxBase;
            if (tb != null)
                tb.SelectAll();
        }

        public static readonly DependencyProperty OnlyDigitsProperty =
            DependencyProperty.RegisterAttached(
                "OnlyDigits", typeof (bool), typeof (TextBoxHelper),
                new PropertyMetadata(false, PropertyChangedCallback));

        public static void SetOnlyDigits(TextBox element, bool value) {
            element.SetValue(OnlyDigitsProperty, value);
        }

        public static bool GetOnlyDigits(TextBox element) {
            return (bool) element.GetValue(OnlyDigitsProperty);
        }

        /// <summary>
        /// True subscribes the key filter and false removes it. WPF calls this only when the value
        /// actually changes, so repeating true does not add the handler twice.
        /// </summary>
        static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (e.Property == OnlyDigitsProperty) {
                if (GetOnlyDigits(d as TextBox)) {
                    (d as TextBox).KeyDown += TextBox_KeyDown;
                } else {
                    (d as TextBox).KeyDown -= TextBox_KeyDown;
                }
            }
        }

        /// <summary>
        /// Lets through only Tab, top-row digits without Shift and numpad digits; every other key,
        /// including Backspace and arrows, is blocked. Pasted text is not filtered.
        /// </summary>
        static void TextBox_KeyDown(object sender, KeyEventArgs e) {
            var key = e.Key;
            var ok =
                key == Key.Tab ||
                key >= Key.D0 && key <= Key.D9 && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == 0 ||
                key >= Key.NumPad0 && key <= Key.NumPad9;

            if (!ok)
                e.Handled = true;
        }
    }
}
