using System;
using System.Diagnostics;
using System.Linq;

namespace Velnetro.Components.Common {
    /// <summary>
    /// What an error report says about the running program and the system.
    /// </summary>
    public static class EnvironmentInfo {
        public static string GetExePath() {
            return Process.GetCurrentProcess().MainModule.FileName;
        }

        /// <summary>
        /// The command-line arguments after the executable, separated by spaces.
        /// </summary>
        public static string GetExeArgs() {
            return string.Join(" ", Environment.GetCommandLineArgs().Skip(1));
        }

        public static string GetOsVersion() {
            return $"{Environment.OSVersion} {(Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit")}";
        }
    }
}
