/*
 * Returns the system shield icon as a WPF BitmapSource. On OS major version 6 or later it asks the
 * shell for the small stock shield icon, converts it and then destroys the native handle. On older
 * versions it converts the System.Drawing shield icon instead.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Velnetro.Components.Win32;
using BitmapSource = System.Windows.Media.Imaging.BitmapSource;

namespace Velnetro.Components.Common {
    public static class SystemIconHelper {
        public static BitmapSource GetShieldIcon() {
            if (Environment.OSVersion.Version.Major >= 6) {
                var sii = new Shell32.SHSTOCKICONINFO();
                // The shell API requires cbSize to hold the struct size before the call.
                sii.cbSize = (uint) Marshal.SizeOf(typeof (Shell32.SHSTOCKICONINFO));

                // A failing HRESULT is thrown as an exception, so no handle is converted or
                // destroyed in that case.
                Marshal.ThrowExceptionForHR(Shell32.SHGetStockIconInfo(
                    siid: Shell32.SHSTOCKICONID.SIID_SHIELD,
                    uFlags: Shell32.SHGSI.SHGSI_ICON | Shell32.SHGSI.SHGSI_SMALLICON,
                    psii: ref sii
                ));

                var shieldIcon = Imaging.CreateBitmapSourceFromHIcon(sii.hIcon, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                User32.DestroyIcon(sii.hIcon);
                return shieldIcon;
            }

            return Imaging.CreateBitmapSourceFromHIcon(
                System.Drawing.SystemIcons.Shield.Handle,
                Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()
            );
        }
    }
}
