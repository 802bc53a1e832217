/*
 * Detects .NET Framework 4.8 from the installed release number in the 32-bit registry view and
 * from the running OS version, then combines both results or shows them in a dialog. The methods
 * keep no state, so they can be called in any order.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ValviRen.Common
{
    public static class DotNetFrameworkSupportChecker
    {
        private const int Net48ReleaseKey = 528040;

        public static bool IsDotNet48Installed()
        {
            try
            {
                using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                    .OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    // A missing key or Release value gives false; a non-integer Release makes the
                    // cast throw, and the empty catch turns that into false as well.
                    if (key != null && key.GetValue("Release") != null)
                    {
                        int releaseKey = (int)key.GetValue("Release");
                        // Any release at or above the constant counts, so newer releases pass too.
                        return releaseKey >= Net48ReleaseKey;
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        public static bool IsDotNet48SupportedByOS()
        {
            Version osVersion = Environment.OSVersion.Version;

            // Only 6.1, 6.3, or major 10 with build 14393 or later pass; for example, 6.2 or
            // 10.0.10586 gives false.
            if (osVersion.Major == 6 && osVersion.Minor == 1)
                return true;

            if (osVersion.Major == 6 && osVersion.Minor == 3)
                return true;

            if (osVersion.Major == 10 && osVersion.Build >= 14393)
                return true;

            return false;
        }

        public static bool IsDotNet48AvailableOrSupported()
        {
            // Short-circuits, so the OS check runs only when the registry check fails.
            return IsDotNet48Installed() || IsDotNet48SupportedByOS();
        }

        public static void ShowDotNet48Status()
        {
            bool installed = IsDotNet48Installed();
            bool supported = IsDotNet48SupportedByOS();

            string message = ".NET Framework 4.8 Installation Check\n\n" +
                "Installed: " + (installed ? "YES" : "NO") + "\n" +
                "Supported by OS: " + (supported ? "YES" : "NO") + "\n\n" +
                "OS Version: " + Environment.OSVersion.Version.ToString();

            // Blocks until the user closes the dialog.
            MessageBox.Show(message, ".NET 4.8 Compatibility Check", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
