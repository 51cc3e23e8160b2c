/*
 * Applies a Style, given through the TextBoxStyle attached property, to the first TextBox inside a
 * control's visual tree. The inner TextBox exists only after the control's template is built, so
 * the style is applied once the control has loaded, with one short retry.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Velnetro.Components.Common {
    public static class EditorsHelper {
        public static readonly DependencyProperty TextBoxStyleProperty = DependencyProperty.RegisterAttached(
            "TextBoxStyle",
            typeof(Style),
            typeof(EditorsHelper),
            new PropertyMetadata(default(Style), PropertyChangedCallback)
        );

        public static void SetTextBoxStyle(Control element, Style value) {
            element.SetValue(TextBoxStyleProperty, value);
        }

        public static Style GetTextBoxStyle(Control element) {
            return (Style)element.GetValue(TextBoxStyleProperty);
        }

        /// <summary>
        /// A control that is not yet loaded gets a one-shot Loaded handler, which unsubscribes
        /// itself before applying the style.
        /// </summary>
        static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (e.Property == TextBoxStyleProperty) {
                var input = d as Control;
                if (input.IsLoaded)
                    TrySetTextBoxStyle(input);
                else {
                    input.Loaded += OnLoaded;
                }

                void OnLoaded(object sender, RoutedEventArgs args) {
                    input.Loaded -= OnLoaded;
                    TrySetTextBoxStyle(input);
                }
            }
        }

        /// <summary>
        /// If no TextBox is found at first, it waits 20 ms once and searches again; if there is
        /// still none, nothing is applied. The style is read at apply time, so the latest property
        /// value is used.
        /// </summary>
        static async void TrySetTextBoxStyle(Control input) {
            TextBox textBox = XamlHelper.GetChildren<TextBox>(input).FirstOrDefault();
            if (textBox == null) {
                await Task.Delay(20);
            }

            textBox = XamlHelper.GetChildren<TextBox>(input).FirstOrDefault();
            if (textBox != null) {
                var style = GetTextBoxStyle(input);
                textBox.Style = style;
            }
        }
    }
}
