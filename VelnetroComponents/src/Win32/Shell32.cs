using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Velnetro.Components.Win32 {
    /// <summary>
    /// Wrappers for the shell's stock icon lookup and change notification; the enum values and
    /// struct layout must match what the shell expects.
    /// </summary>
    public static class Shell32 {
        public const string Dll = "shell32.dll";

        public enum SHSTOCKICONID : uint {
            SIID_HELP = 23,
            SIID_SHIELD = 77,
            SIID_WARNING = 78,
            SIID_INFO = 79,
            SIID_ERROR = 80,
        }

        [Flags]
        public enum SHGSI : uint {
            SHGSI_ICON = 0x000000100,
            SHGSI_SMALLICON = 0x000000001,
        }

        /// <summary>
        /// The field order and the inline path buffer must match the native struct, because the
        /// shell writes into it by position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHSTOCKICONINFO {
            public uint cbSize;
            public IntPtr hIcon;
            public int iSysImageIndex;
            public int iIcon;

            /// <summary>
            /// The path is an inline buffer of 260 UTF-16 characters. Changing the size shifts
            /// cbSize and breaks the layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szPath;
        }

        [DllImport(Dll)]
        public static extern int SHGetStockIconInfo(SHSTOCKICONID siid, SHGSI uFlags, ref SHSTOCKICONINFO psii);

        [DllImport(Dll)]
        public static extern void SHChangeNotify(int wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        public static class Utils {
            /// <summary>
            /// The shell's stock icon for a message box of that kind; null for None.
            /// </summary>
            public static ImageSource GetMessageBoxIcon(MessageBoxImage icon) {
                SHSTOCKICONID siid;
                switch (icon) {
                    case MessageBoxImage.Hand: siid = SHSTOCKICONID.SIID_ERROR; break;
                    case MessageBoxImage.Question: siid = SHSTOCKICONID.SIID_HELP; break;
                    case MessageBoxImage.Exclamation: siid = SHSTOCKICONID.SIID_WARNING; break;
                    case MessageBoxImage.Asterisk: siid = SHSTOCKICONID.SIID_INFO; break;
                    // Error, Stop, Warning and Information share values with the cases above, so
                    // only None reaches this branch.
                    default: return null;
                }

                // cbSize must hold the struct's size before the call, or the shell rejects it.
                var sii = new SHSTOCKICONINFO { cbSize = (uint)Marshal.SizeOf(typeof(SHSTOCKICONINFO)) };
                // A failing HRESULT throws here, so hIcon is never read after a failed call.
                Marshal.ThrowExceptionForHR(SHGetStockIconInfo(siid, SHGSI.SHGSI_ICON, ref sii));
                var image = Imaging.CreateBitmapSourceFromHIcon(sii.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                // This caller owns the icon handle. It is released only after the bitmap has been
                // built from it.
                User32.DestroyIcon(sii.hIcon);
                return image;
            }
        }
    }
}
