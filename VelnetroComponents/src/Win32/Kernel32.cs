/*
 * Declares the kernel32 GetShortPathName import, plus a wrapper that passes a 255-character buffer
 * and returns whatever the buffer holds after the call.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Velnetro.Components.Win32 {
    public static class Kernel32 {
        public const string Dll = "kernel32.dll";

        [DllImport(Dll, CharSet = CharSet.Auto)]
        public static extern int GetShortPathName(
            [MarshalAs(UnmanagedType.LPTStr)]string path,
            [MarshalAs(UnmanagedType.LPTStr)]StringBuilder shortPath,
            int shortPathLength);

        public static class Utils {
            public static string GetShortPathName(string path) {
                var shortPathBuf = new StringBuilder(255);
                Kernel32.GetShortPathName(path, shortPathBuf, 255);
                return shortPathBuf.ToString();
            }
        }
    }
}
