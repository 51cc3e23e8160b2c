/*
 * Base window that takes the system control colour as its background and makes the application's
 * main window its owner. It flashes that owner on load if it isn't active, and reactivates it
 * after closing unless ActivateOwnerAfterClose is false.
 */
using System;
using System.Windows;
using System.Windows.Interop;

using Velnetro.Components.Win32;

namespace Velnetro.Components.View
{
  public class BaseSystemWindow : Window
  {
    public bool ActivateOwnerAfterClose { get; set; } = true;

    public BaseSystemWindow()
    {
      SetSystemBackground();
      Window owner = Application.Current?.MainWindow;
      // The main window may already be this window, and a window cannot own itself.
      if (owner != null && owner != this)
        Owner = owner;

      Loaded += (o, e) =>
      {
        if (Owner != null && !Owner.IsActive)
        {
          WindowInteropHelper helper = new WindowInteropHelper(Owner);
          User32.FlashWindow(helper.Handle, true);
        }
      };
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);

      if (ActivateOwnerAfterClose && Owner != null && !Owner.IsActive)
        Owner.Activate();
    }

    private void SetSystemBackground()
    {
      Background = SystemColors.ControlBrush;

      // EnsureHandle creates the native window inside the constructor so its class data can be set
      // before showing.
      IntPtr hwnd = new WindowInteropHelper(this).EnsureHandle();

      var nIndex = -10;
      var sysBackColorIndex = 15;
      SetClassLong(hwnd, nIndex, User32.GetSysColorBrush(sysBackColorIndex));
    }

    //https://pinvoke.net/default.aspx/user32/SetClassLongPtr.html
    private static IntPtr SetClassLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
    {
      // IntPtr.Size above 4 means a 64-bit process; the 32-bit entry gets the handle truncated to
      // an unsigned int.
      if (IntPtr.Size > 4)
        return User32.SetClassLongPtr64(hWnd, nIndex, dwNewLong);
      else
        return new IntPtr(User32.SetClassLongPtr32(hWnd, nIndex, unchecked((uint)dwNewLong.ToInt32())));
    }
  }
}
