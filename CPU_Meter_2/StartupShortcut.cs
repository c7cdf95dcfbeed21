using Microsoft.Win32;

namespace CPU_Meter_2
{
    /// <summary>
    /// Starting with Windows: a value naming VendorSpecific.ProductPath under the current user's
    /// Run key. Errors reach the caller.
    /// </summary>
    class StartupShortcut
    {
        const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        internal static bool RunOnStartUp
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey))
                {
                    return key != null && StartCommand.Equals(key.GetValue(VendorSpecific.ProdDirPart));
                }
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
                {
                    if (value)
                    {
                        key.SetValue(VendorSpecific.ProdDirPart, StartCommand);
                    }
                    else
                    {
                        key.DeleteValue(VendorSpecific.ProdDirPart, false);
                    }
                }
            }
        }

        // Quoted, because the vendor folder's name holds a space.
        private static string StartCommand
        {
            get
            {
                return "\"" + VendorSpecific.ProductPath + "\"";
            }
        }
    }
}
