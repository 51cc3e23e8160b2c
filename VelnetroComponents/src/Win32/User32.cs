using System;
using System.Runtime.InteropServices;

namespace Velnetro.Components.Win32 {
    public static class User32 {
        public const string Dll = "user32.dll";

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why the call returned false.
        /// </summary>
        [DllImport(Dll, SetLastError = true)]
        public static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport(Dll)]
        public static extern bool FlashWindow(IntPtr hwnd, bool bInvert);

        [DllImport(Dll)]
        public static extern IntPtr GetSysColorBrush(int nIndex);

        /// <summary>
        /// user32 exports SetClassLongPtr only in 64-bit processes. Callers must pick this or the
        /// 32-bit entry below by pointer size.
        /// </summary>
        [DllImport(Dll, EntryPoint = "SetClassLongPtr")]
        public static extern IntPtr SetClassLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport(Dll, EntryPoint = "SetClassLong")]
        public static extern uint SetClassLongPtr32(IntPtr hWnd, int nIndex, uint dwNewLong);

        [DllImport(Dll, SetLastError = true)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport(Dll)]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
