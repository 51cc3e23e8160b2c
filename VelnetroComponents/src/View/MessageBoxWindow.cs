/*
 * Implements the dialog behind MessageBoxEx. Every ShowModal and EditModal overload reaches the
 * full EditModal, which sets the size limits, attaches handlers and then blocks in ShowDialog. The
 * template parts are only looked up in the Loaded handler, where the message, optional input box,
 * icon, sound and buttons are filled in and focus is placed. Each generated button stores its
 * result in _messageBoxResult and closes the window, while _disableClosing refuses other close
 * requests for YesNo dialogs. After ShowDialog returns, the input text and the stored result go
 * back to the caller, with Cancel used when no button was clicked.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Velnetro.Components.Win32;

namespace Velnetro.Components.View
{
    /// <summary>
    /// The Loaded handler uses each of these parts without a null check, so the window's template
    /// must supply all four with these names and types.
    /// </summary>
    [TemplatePart(Name = "PART_Image", Type = typeof(Image))]
    [TemplatePart(Name = "PART_Message", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Input", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_ButtonsPanel", Type = typeof(StackPanel))]

    public class MessageBoxWindow : BaseSystemWindow
    {
        /// <summary>
        /// Caps the message label's width, which is 470 device-independent pixels by default; it is
        /// applied in Loaded.
        /// </summary>
        public static readonly DependencyProperty MaxScreenWidthProperty = DependencyProperty.Register(
            nameof(MaxScreenWidth), typeof(double), typeof(MessageBoxWindow), new PropertyMetadata(470.0));

        /// <summary>
        /// Fraction of the monitor's working-area height used as MaxHeight for dialogs that are not
        /// multiline. For example, 0.75 of a 1040-pixel working area gives 780.
        /// </summary>
        public static readonly DependencyProperty MaxScreenHeightProperty = DependencyProperty.Register(
            nameof(MaxScreenHeight), typeof(double), typeof(MessageBoxWindow), new PropertyMetadata(0.75));

        /// <summary>
        /// Sets how many rows the multiline input shows, and is also the divisor used to derive a
        /// line height after layout.
        /// </summary>
        public static readonly DependencyProperty InputLinesCountProperty = DependencyProperty.Register(
            nameof(InputLinesCount), typeof(int), typeof(MessageBoxWindow), new PropertyMetadata(5));

        /// <summary>
        /// This style is bound one-way onto every generated button, so changing it restyles buttons
        /// that already exist.
        /// </summary>
        public static readonly DependencyProperty ButtonsStyleProperty = DependencyProperty.Register(
            nameof(ButtonsStyle), typeof(Style), typeof(MessageBoxWindow), new FrameworkPropertyMetadata());

        /// <summary>
        /// The GWL_STYLE index and the WS_SYSMENU bit are used with Get/SetWindowLong to remove the
        /// caption's system menu and close button on YesNo dialogs.
        /// </summary>
        private const int GwlStyle = -16;

        private const int WsSysMenu = 0x00080000;

        /// <summary>
        /// Stays null until a button is clicked; EditModal turns null into Cancel.
        /// </summary>
        private MessageBoxResult? _messageBoxResult;

        /// <summary>
        /// True only while a YesNo dialog is open and no button has been clicked. OnClosing cancels
        /// every close request while it is set.
        /// </summary>
        private bool _disableClosing;

        #region Properties

        public double MaxScreenWidth
        {
            get => (double)GetValue(MaxScreenWidthProperty);
            set => SetValue(MaxScreenWidthProperty, value);
        }

        public double MaxScreenHeight
        {
            get => (double)GetValue(MaxScreenHeightProperty);
            set => SetValue(MaxScreenHeightProperty, value);
        }

        public int InputLinesCount
        {
            get => (int)GetValue(InputLinesCountProperty);
            set => SetValue(InputLinesCountProperty, value);
        }

        public Style ButtonsStyle
        {
            get => (Style)GetValue(ButtonsStyleProperty);
            set => SetValue(ButtonsStyleProperty, value);
        }

        #endregion

        /// <summary>
        /// Points the default style key at this type, so the theme's style and template for
        /// MessageBoxWindow apply.
        /// </summary>
        static MessageBoxWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageBoxWindow),
                new FrameworkPropertyMetadata(typeof(MessageBoxWindow)));
        }

        #region Public methods

        /// <summary>
        /// Owner is set before EditModal reaches ShowDialog, so the modal dialog is tied to that
        /// window.
        /// </summary>
        public MessageBoxResult ShowModal(Window owner, string messageBoxText, string caption, MessageBoxButton buttons,
            MessageBoxImage icon, MessageBoxResult defaultResult, string buttonOK = null, string buttonCancel = null,
            string buttonYes = null, string buttonNo = null)
        {
            Owner = owner;
            return ShowModal(messageBoxText, caption, buttons, icon, defaultResult, buttonOK, buttonCancel, buttonYes,
                buttonNo);
        }

        public MessageBoxResult ShowModal(string messageBoxText, string caption, MessageBoxButton buttons,
            MessageBoxImage icon, MessageBoxResult defaultResult, string buttonOK = null, string buttonCancel = null,
            string buttonYes = null, string buttonNo = null)
        {
            // A plain message box is an edit dialog with input type None. The text goes to the
            // label, the input box is collapsed and the discard drops the unused edited text.
            return EditModal(messageBoxText, caption, buttons, icon, defaultResult, null, out _,
                MessageBoxInputType.None, int.MaxValue, 350, buttonOK, buttonCancel, buttonYes, buttonNo);
        }

        public MessageBoxResult EditModal(Window owner, string labelText, string caption, MessageBoxButton buttons,
            MessageBoxImage icon, MessageBoxResult defaultResult, string inputText, out string editedText,
            MessageBoxInputType inputType = MessageBoxInputType.SingleLine, int maxLength = int.MaxValue,
            int editModeWidth = 350, string buttonOK = null, string buttonCancel = null, string buttonYes = null,
            string buttonNo = null)
        {
            Owner = owner;
            return EditModal(labelText, caption, buttons, icon, defaultResult, inputText, out editedText, inputType,
                maxLength, editModeWidth, buttonOK, buttonCancel, buttonYes, buttonNo);
        }

        public MessageBoxResult EditModal(string labelText, string caption, MessageBoxButton buttons,
            MessageBoxImage icon, MessageBoxResult defaultResult, string inputText, out string editedText,
            MessageBoxInputType inputType = MessageBoxInputType.SingleLine, int maxLength = int.MaxValue,
            int editModeWidth = 350, string buttonOK = null, string buttonCancel = null, string buttonYes = null,
            string buttonNo = null)
        {
            Title = caption;

            // Any dialog with input gets a fixed width, because MinWidth and MaxWidth are both set
            // to editModeWidth.
            if (inputType != MessageBoxInputType.None)
            {
                MinWidth = editModeWidth;
                MaxWidth = editModeWidth;
            }

            // Only non-multiline dialogs get a height cap. It is measured on the monitor under the
            // mouse cursor, so on several screens it uses the one the user is pointing at.
            if (inputType != MessageBoxInputType.MultiLine)
            {
                // The monitor size of the window
                var monitor = System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Cursor.Position);
                MaxHeight = monitor.WorkingArea.Height * MaxScreenHeight;
            }

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // These are filled in by the Loaded handler and read later by the LocationChanged
            // handler and after ShowDialog. They stay null if the window never loads, which is why
            // editedText is read with ?..
            TextBox input = null, label = null;

            // All content setup happens in Loaded because template children exist only after the
            // template is applied. The lambda captures this call's arguments.
            Loaded += (s, e) =>
            {
                ShowInTaskbar = false;

                // Prevent system from closing this window
                if (buttons == MessageBoxButton.YesNo)
                {
                    // This is set when the window loads, so Alt+F4 and other close requests are
                    // refused until Yes or No is clicked.
                    _disableClosing = true;

                    // The native handle exists once Loaded fires. The AND with the inverted bit
                    // clears only the system-menu bit and keeps every other style bit.
                    var hwnd = new WindowInteropHelper(this).Handle;
                    var currentStyle = User32.GetWindowLong(hwnd, GwlStyle)
                                       &
                                       ~WsSysMenu;

                    User32.SetWindowLong(hwnd, GwlStyle, currentStyle);
                }

                var image = GetTemplateChild("PART_Image") as Image;
                label = GetTemplateChild("PART_Message") as TextBox;
                input = GetTemplateChild("PART_Input") as TextBox;
                var buttonsPanel = GetTemplateChild("PART_ButtonsPanel") as StackPanel;

                // A null message hides the label entirely, while an empty string still shows it.
                if (labelText == null)
                {
                    label.Visibility = Visibility.Collapsed;
                }
                else
                {
                    label.Text = labelText;
                    label.MaxWidth = MaxScreenWidth;
                }

                input.Text = inputText;

                // Without input the box is collapsed and the label gets 8 units of top and bottom
                // padding.
                if (inputType == MessageBoxInputType.None)
                {
                    input.Visibility = Visibility.Collapsed;
                    label.Padding = new Thickness(0, 8, 0, 8);
                }
                else if (inputType == MessageBoxInputType.SingleLine)
                {
                    input.MinLines = 1;
                    input.MaxLines = 1;
                }
                else if (inputType == MessageBoxInputType.MultiLine)
                {
                    // Multiline input shows InputLinesCount rows (5 by default), wraps text, takes
                    // Enter as a newline instead of pressing the default button, and is limited to
                    // the window's current width.
                    input.MinLines = InputLinesCount;
                    input.MaxLines = InputLinesCount;
                    input.AcceptsReturn = true;
                    input.TextWrapping = TextWrapping.Wrap;
                    input.MaxWidth = ActualWidth;
                }

                input.MaxLength = maxLength;
                input.Text = inputText;

                // The icon and the sound go together, so when there is no icon source there is no
                // sound either.
                CreateIconAndBeep(image, icon);

                // Buttons are created here, after the template exists, so buttonsPanel is
                // available.
                CreateButtons(buttonsPanel, buttons, defaultResult, buttonOK, buttonCancel, buttonYes, buttonNo);

                var defaultButton = buttonsPanel.Children.Cast<Button>().FirstOrDefault(b => b.IsDefault);

                // A plain message box focuses the default button, or else the first one. For
                // example, YesNoCancel with defaultResult None focuses Yes, and its focus handler
                // then makes Yes the default.
                if (inputType == MessageBoxInputType.None)
                {
                    if (defaultButton != null)
                        defaultButton.Focus();
                    else
                        buttonsPanel.Children.Cast<Button>().First().Focus();
                }
                else
                {
                    // Existing text is fully selected, so typing replaces it; focus goes to the
                    // input rather than to a button.
                    if (!string.IsNullOrEmpty(inputText))
                    {
                        input.SelectionStart = 0;
                        input.SelectionLength = input.Text.Length;
                    }

                    input.Focus();
                }
            };

            // This flag makes the multiline row limit run only once, on the first location change.
            var loaded = false;
            if (inputType == MessageBoxInputType.MultiLine)
            {
                LocationChanged += (s, e) =>
                {
                    if (loaded)
                        return;

                    var rect = RestoreBounds;
                    // Line height is the box's rendered height divided by the configured rows.
                    // MaxLines becomes the floor of (window top + half its height − label height)
                    // divided by that line height. For example, a top of 300, a height of 200, a
                    // label of 40 and a line height of 20 give 18.
                    var lineHeight = input.ActualHeight / InputLinesCount;
                    input.MaxLines = (int)Math.Floor((rect.Top + rect.Height * 0.5 - label.ActualHeight) / lineHeight);
                    loaded = true;
                };
            }

            // Blocks until the window closes; the Loaded, LocationChanged and button handlers all
            // run during this call.
            ShowDialog();

            // The input's text is returned even for cancelled dialogs and for message boxes whose
            // input was hidden.
            editedText = input?.Text;

            return _messageBoxResult ?? MessageBoxResult.Cancel;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Refuses any close while _disableClosing is set. Button clicks clear the flag before
        /// calling Close, so only a button can end a YesNo dialog.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = _disableClosing;
            base.OnClosing(e);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adds the buttons in the standard order. Null or whitespace captions take the
        /// Strings.Buttons defaults, and other captions are trimmed. The last button in each set is
        /// the cancel button, so Escape picks OK in an OK-only box, No in YesNo and Cancel
        /// otherwise. A lone OK button is always the default, whatever defaultResult is.
        /// </summary>
        private void CreateButtons(StackPanel buttonsPanel, MessageBoxButton buttons, MessageBoxResult defaultResult,
            string buttonOK = null, string buttonCancel = null, string buttonYes = null, string buttonNo = null)
        {
            if (buttons == MessageBoxButton.OK)
            {
                CreateButton(buttonsPanel, string.IsNullOrWhiteSpace(buttonOK) ? Strings.Buttons.OK : buttonOK.Trim(),
                    true, true, MessageBoxResult.OK);
            }
            else if (buttons == MessageBoxButton.OKCancel)
            {
                CreateButton(buttonsPanel, string.IsNullOrWhiteSpace(buttonOK) ? Strings.Buttons.OK : buttonOK.Trim(),
                    defaultResult == MessageBoxResult.OK, false, MessageBoxResult.OK);
                CreateButton(buttonsPanel, string.IsNullOrWhiteSpace(buttonCancel) ? Strings.Buttons.Cancel : buttonCancel.Trim(),
                    defaultResult == MessageBoxResult.Cancel, true, MessageBoxResult.Cancel);
            }
            else if (buttons == MessageBoxButton.YesNo)
            {
                CreateButton(buttonsPanel, string.IsNullOrWhiteSpace(buttonYes) ? Strings.Buttons.Yes : buttonYes.Trim(),
                    defaultResult == MessageBoxResult.Yes, false, MessageBoxResult.Yes);
                CreateButton(buttonsPanel, string.IsNullOrWhiteSpace(buttonNo) ? Strings.Buttons.No : buttonNo.Trim(),
                    defaultResult == MessageBoxResult.No, true, MessageBoxResult.No);
            }
            else if (buttons == MessageBoxButton.YesNoCancel)
            {
                CreateButton(buttonsPanel, string.IsNullOrWhiteSpace(buttonYes) ? Strings.Buttons.Yes : buttonYes.Trim(),
                    defaultResult == MessageBoxResult.Yes, false, MessageBoxResult.Yes);
                CreateButton(buttonsPanel, string.IsNullOrWhiteSpace(buttonNo) ? Strings.Buttons.No : buttonNo.Trim(),
                    defaultResult == MessageBoxResult.No, false, MessageBoxResult.No);
                CreateButton(buttonsPanel, string.IsNullOrWhiteSpace(buttonCancel) ? Strings.Buttons.Cancel : buttonCancel.Trim(),
                    defaultResult == MessageBoxResult.Cancel, true, MessageBoxResult.Cancel);
            }
        }

        /// <summary>
        /// Ampersands become underscores, so a caption like "&amp;Save" shows S as its access key
        /// inside AccessText.
        /// </summary>
        private void CreateButton(StackPanel buttonsPanel, string text, bool isDefault, bool isCancel,
            MessageBoxResult result)
        {
            var button = new Button
            {
                Content = new Border
                {
                    Padding = new Thickness(8, 0, 8, 0),
                    Child = new AccessText
                    {
                        Text = text.Replace("&", "_"),
                        TextTrimming = TextTrimming.CharacterEllipsis
                    }
                },
                IsDefault = isDefault,
                IsCancel = isCancel
            };

            button.SetBinding(StyleProperty,
                new Binding
                {
                    Path = new PropertyPath(ButtonsStyleProperty),
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            // Records this button's result and clears the closing lock before Close; otherwise
            // OnClosing would cancel the close for YesNo dialogs.
            button.Click += (s, e) =>
            {
                _messageBoxResult = result;
                _disableClosing = false;
                Close();
            };
            // Whichever button gets keyboard focus becomes the only default, so Enter activates
            // the focused button, for example after tabbing from OK to Cancel.
            button.GotKeyboardFocus += (s, e) =>
            {
                foreach (Button i in buttonsPanel.Children)
                    i.IsDefault = false;

                button.IsDefault = true;
            };

            // Adds one more handler that moves focus to the default button once the window's
            // Loaded event runs it.
            if (isDefault)
                Loaded += (s, e) =>
                {
                    Keyboard.Focus(button);
                    button.Focus();
                };

            buttonsPanel.Children.Add(button);
        }

        private void CreateIconAndBeep(Image image, MessageBoxImage icon)
        {
            // When the lookup returns no icon source, the image is hidden and no sound is played.
            var sourceIcon = Shell32.Utils.GetMessageBoxIcon(icon);
            if (sourceIcon != null)
            {
                image.Source = sourceIcon;
                Beep(icon);
            }
            else
            {
                image.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Stop and Error share Hand's enum value, and Warning and Information share the values of
        /// Exclamation and Asterisk. None and any other value play nothing.
        /// </summary>
        private static void Beep(MessageBoxImage icon)
        {
            if (icon == MessageBoxImage.Hand || icon == MessageBoxImage.Stop || icon == MessageBoxImage.Error)
            {
                SystemSounds.Hand.Play();
            }
            else if (icon == MessageBoxImage.Exclamation || icon == MessageBoxImage.Warning)
            {
                SystemSounds.Exclamation.Play();
            }
            else if (icon == MessageBoxImage.Asterisk || icon == MessageBoxImage.Information)
            {
                SystemSounds.Asterisk.Play();
            }
            else if (icon == MessageBoxImage.Question)
            {
                SystemSounds.Question.Play();
            }
        }

        #endregion
    }
}
