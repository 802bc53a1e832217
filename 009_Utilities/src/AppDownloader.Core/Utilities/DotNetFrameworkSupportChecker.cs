/*
 * Reports whether .NET Framework 4.8 is present or could be installed. It reads the framework's
 * Release number from the 32-bit view of the local-machine registry and tests the running OS
 * version. The two checks are independent and keep no state, so they can be called in any order.
 * Their results feed both a combined boolean and a WinForms message box.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AppDownloader.Core.Utilities
{
    public static class DotNetFrameworkSupportChecker
    {
        // .NET Framework 4.8 minimum release version
        private const int Net48ReleaseKey = 528040;

        /// <summary>
        /// Check if .NET Framework 4.8 is installed.
        /// </summary>
        public static bool IsDotNet48Installed()
        {
            // Any failure is swallowed and yields false, such as a denied registry read or a
            // Release value that is not an int and so fails the cast.
            try
            {
                using (RegistryKey key = RegistryKey.OpenBaseKey(
                    RegistryHive.LocalMachine, 
                    RegistryView.Registry32)
                    .OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    // A missing subkey or a missing Release value also falls through to false.
                    if (key != null)
                    {
                        var releaseValue = key.GetValue("Release");
                        if (releaseValue != null)
                        {
                            int releaseKey = (int)releaseValue;
                            return releaseKey >= Net48ReleaseKey;
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Check if OS supports .NET Framework 4.8.
        /// </summary>
        public static bool IsDotNet48SupportedByOS()
        {
            Version osVersion = Environment.OSVersion.Version;

            // Windows 7 and 8.1
            if (osVersion.Major == 6 && osVersion.Minor == 1) return true;  // 7
            // Version 6.2 and every other 6.x minor version return false.
            if (osVersion.Major == 6 && osVersion.Minor == 3) return true;  // 8.1

            // Windows 10 version 1607 (14393) and above
            if (osVersion.Major == 10 && osVersion.Build >= 14393) return true;

            return false;
        }

        /// <summary>
        /// Check if .NET Framework 4.8 is available (installed or can be installed).
        /// </summary>
        public static bool IsDotNet48AvailableOrSupported()
        {
            // Short-circuits, so the OS check is skipped when the framework is already installed.
            return IsDotNet48Installed() || IsDotNet48SupportedByOS();
        }

        /// <summary>
        /// Display .NET Framework status information.
        /// </summary>
        public static void ShowDotNet48Status()
        {
            // Both checks run separately here so the dialog can show each result.
            bool installed = IsDotNet48Installed();
            bool supported = IsDotNet48SupportedByOS();

            string message = $".NET Framework 4.8 Installation Check\n\nInstalled: {(installed ? "YES" : "NO")}\nSupported by OS: {(supported ? "YES" : "NO")}\n\nOS Version: {Environment.OSVersion.Version}";

            MessageBox.Show(message, ".NET 4.8 Compatibility Check", 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
