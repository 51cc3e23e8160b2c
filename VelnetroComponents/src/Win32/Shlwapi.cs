using System.Runtime.InteropServices;
using System.Text;

namespace Velnetro.Components.Win32.Shlwapi {
    public enum AssocStr {
        Executable = 2,
    }

    public static class Utils {
        public const string Dll = "shlwapi.dll";

        [DllImport(Dll, CharSet = CharSet.Unicode)]
        public static extern uint AssocQueryString(uint flags, AssocStr str, string pszAssoc, string pszExtra,
            [Out] StringBuilder pszOut, ref uint pcchOut);

        /// <summary>
        /// The shell's answer for a file extension such as ".psd": asked once for its length, then
        /// for the text. Empty when the shell knows no answer.
        /// </summary>
        public static string FileExtentionInfo(AssocStr assocStr, string fileExtension) {
            uint length = 0;
            AssocQueryString(0, assocStr, fileExtension, null, null, ref length);
            var result = new StringBuilder((int)length);
            AssocQueryString(0, assocStr, fileExtension, null, result, ref length);
            return result.ToString();
        }
    }
}
