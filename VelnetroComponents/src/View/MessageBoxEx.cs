/*
 * Static entry points for the custom message box. Every overload creates a new MessageBoxWindow
 * and blocks in its ShowModal or EditModal until the dialog closes, then returns the chosen
 * MessageBoxResult. Overloads without a defaultResult derive one from the button set through
 * GetDefaultResult, and overloads that take an owner pass it on to the window. Question, Warning,
 * Info and Error fix the buttons and icon. Edit and EditMultiline add a text box and return its
 * final text through an out parameter. The window replaces null or whitespace button captions with
 * its standard captions.
 */
using System.Windows;

namespace Velnetro.Components.View
{
    public static class MessageBoxEx
    {
        // Custom MessageBox
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon, MessageBoxResult defaultResult, string buttonOK = null, string buttonCancel = null,
            string buttonYes = null, string buttonNo = null)
        {
            // Each call builds its own window because a closed WPF window cannot be shown again,
            // and EditModal attaches handlers to the instance on every call.
            var win = new MessageBoxWindow();
            return win.ShowModal(messageBoxText, caption, button, icon, defaultResult, buttonOK, buttonCancel,
                buttonYes, buttonNo);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon, string buttonOK = null, string buttonCancel = null, string buttonYes = null,
            string buttonNo = null)
        {
            var win = new MessageBoxWindow();
            // For example, YesNo makes Yes the default and OKCancel makes OK the default, so Enter
            // activates the first button.
            var defaultResult = GetDefaultResult(button);
            return win.ShowModal(messageBoxText, caption, button, icon, defaultResult, buttonOK, buttonCancel,
                buttonYes, buttonNo);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
            string buttonOK = null, string buttonCancel = null, string buttonYes = null, string buttonNo = null)
        {
            var win = new MessageBoxWindow();
            var defaultResult = GetDefaultResult(button);
            return win.ShowModal(messageBoxText, caption, button, MessageBoxImage.None, defaultResult, buttonOK,
                buttonCancel, buttonYes, buttonNo);
        }

        /// <summary>
        /// This is shorthand for a single OK button with no icon; the OK default comes from
        /// GetDefaultResult.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, string buttonOK = null)
        {
            var win = new MessageBoxWindow();
            var button = MessageBoxButton.OK;
            var defaultResult = GetDefaultResult(button);
            return win.ShowModal(messageBoxText, caption, button, MessageBoxImage.None, defaultResult, buttonOK);
        }

        /// <summary>
        /// These owner-taking overloads mirror the ones above; the owner is set on the window
        /// before it is shown, so the modal dialog belongs to that window.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon, MessageBoxResult defaultResult, string buttonOK = null, string buttonCancel = null,
            string buttonYes = null, string buttonNo = null)
        {
            var win = new MessageBoxWindow();
            return win.ShowModal(owner, messageBoxText, caption, button, icon, defaultResult, buttonOK, buttonCancel,
                buttonYes, buttonNo);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon, string buttonOK = null, string buttonCancel = null, string buttonYes = null,
            string buttonNo = null)
        {
            var win = new MessageBoxWindow();
            var defaultResult = GetDefaultResult(button);
            return win.ShowModal(owner, messageBoxText, caption, button, icon, defaultResult, buttonOK, buttonCancel,
                buttonYes, buttonNo);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button,
            string buttonOK = null, string buttonCancel = null, string buttonYes = null, string buttonNo = null)
        {
            var win = new MessageBoxWindow();
            var defaultResult = GetDefaultResult(button);
            return win.ShowModal(owner, messageBoxText, caption, button, MessageBoxImage.None, defaultResult, buttonOK,
                buttonCancel, buttonYes, buttonNo);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, string buttonOK = null)
        {
            var win = new MessageBoxWindow();
            var button = MessageBoxButton.OK;
            var defaultResult = GetDefaultResult(button);
            return win.ShowModal(owner, messageBoxText, caption, button, MessageBoxImage.None, defaultResult, buttonOK);
        }

        // Simplified MessageBox
        public static MessageBoxResult Question(string messageBoxText, string caption, string okText = null,
            string cancelText = null)
        {
            // Shows OK and Cancel with the Question icon and OK as the default. Closing the window
            // without clicking a button yields Cancel.
            return Show(messageBoxText, caption, MessageBoxButton.OKCancel, MessageBoxImage.Question, okText, cancelText);
        }

        public static MessageBoxResult Question(Window owner, string messageBoxText, string caption, string okText = null,
            string cancelText = null)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OKCancel, MessageBoxImage.Question, okText, cancelText);
        }

        public static MessageBoxResult Warning(string messageBoxText, string caption, string okText = null,
            string cancelText = null)
        {
            // Uses the same OK and Cancel layout with the Exclamation icon, so callers check for
            // OK before going ahead.
            return Show(messageBoxText, caption, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, okText, cancelText);
        }

        public static MessageBoxResult Warning(Window owner, string messageBoxText, string caption, string okText = null,
            string cancelText = null)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, okText, cancelText);
        }

        public static MessageBoxResult Info(string messageBoxText, string caption, string okText = null)
        {
            // Shows a single OK button. Escape also activates it because it is the cancel button,
            // so the result is OK unless the window is closed some other way, which gives Cancel.
            return Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk, okText);
        }

        public static MessageBoxResult Info(Window owner, string messageBoxText, string caption, string okText = null)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk, okText);
        }

        public static MessageBoxResult Error(string messageBoxText, string caption, string okText = null)
        {
            // The Hand icon also makes the window play the system Hand sound.
            return Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Hand, okText);
        }

        public static MessageBoxResult Error(Window owner, string messageBoxText, string caption, string okText = null)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Hand, okText);
        }

        // Edit
        public static MessageBoxResult Edit(string label, string caption, string inputText, out string editedText,
            string okText = null, string cancelText = null)
        {
            // Always shows OK and Cancel with OK as the default, a single-line input, no practical
            // length limit and a fixed 350-pixel width. editedText holds the box's text after
            // closing whichever button was pressed, so check the result before using it.
            var win = new MessageBoxWindow();
            return win.EditModal(label, caption, MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.OK,
                inputText, out editedText, MessageBoxInputType.SingleLine, int.MaxValue, 350, okText, cancelText);
        }

        public static MessageBoxResult EditMultiline(string label, string caption, string inputText,
            out string editedText, string okText = null, string cancelText = null)
        {
            var win = new MessageBoxWindow();
            // Differs from Edit only in the input type, which gives a fixed number of wrapping
            // rows in which Enter inserts a newline.
            return win.EditModal(label, caption, MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.OK,
                inputText, out editedText, MessageBoxInputType.MultiLine, int.MaxValue, 350, okText, cancelText);
        }

        /// <summary>
        /// Returns the result of the first button in the set: OK for OK and OKCancel, Yes for YesNo
        /// and YesNoCancel, and None for any other value.
        /// </summary>
        private static MessageBoxResult GetDefaultResult(MessageBoxButton button)
        {
            var defaultResult = MessageBoxResult.None;

            switch (button)
            {
                case MessageBoxButton.OK:
                case MessageBoxButton.OKCancel:
                    defaultResult = MessageBoxResult.OK;
                    break;
                case MessageBoxButton.YesNo:
                case MessageBoxButton.YesNoCancel:
                    defaultResult = MessageBoxResult.Yes;
                    break;
            }

            return defaultResult;
        }
    }
}
