/*
 * Popup that moves keyboard focus into its content whenever it opens and closes itself when Escape
 * is pressed while open.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Velnetro.Components.View
{
    public class PopupEx : Popup
    {
        public PopupEx()
        {
            Opened += PopupEx_Opened;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (IsOpen && e.Key == Key.Escape)
                IsOpen = false;

            base.OnPreviewKeyDown(e);
        }

        private void PopupEx_Opened(object sender, EventArgs e)
        {
            // The child is made focusable first so that Keyboard.Focus can take effect.
            this.Child.Focusable = true;
            Keyboard.Focus(this.Child);
        }
    }
}
