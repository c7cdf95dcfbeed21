using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace CPU_Meter_2
{
    /// <summary>
    /// The product folder under the vendor's folder in LocalApplicationData (the same place the
    /// reset helper computes), and the settings repair that restarts the meter through that
    /// helper. Calls nothing of Settings, so it also runs where WPF does not.
    /// </summary>
    static class VendorSpecific
    {
        internal static string VendorNamePart = "Jordan Software";
        internal static string ProdDirPart = "CPU_Meter";

        private static string VendorDirectory
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + VendorNamePart;
            }
        }
        internal static string ProductDirectory
        {
            get
            {
                return VendorDirectory + Path.DirectorySeparatorChar + ProdDirPart;
            }
        }
        internal static string ProductPath
        {
            get
            {
                return ProductDirectory + Path.DirectorySeparatorChar + "CPU_Meter_App.exe";
            }
        }
        private static string ResetToolPath
        {
            get
            {
                return ProductDirectory + Path.DirectorySeparatorChar + "CPU_Meter_Reset_App.exe";
            }
        }

        internal static void Perform()
        {
            Directory.CreateDirectory(ProductDirectory);
        }

        /// <summary>
        /// Removes the helper that a repair wrote out. While the helper still runs its file is in
        /// use; that failure is ignored and a later start removes it.
        /// </summary>
        internal static void DeleteResetTool()
        {
            try
            {
                File.Delete(ResetToolPath);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Deletes every user.config under the vendor folder, writes the reset helper out, starts
        /// it with this process's id and ends this process; the helper starts ProductPath once
        /// this process is gone.
        /// </summary>
        internal static void RepairSettings()
        {
            try
            {
                int directoriesCount;
                foreach (string file in new DirProcessor().GetFiles(VendorDirectory, true, true, true, out directoriesCount))
                {
                    if (Path.GetFileName(file).Equals("user.config", StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(file);
                    }
                }
                File.WriteAllBytes(ResetToolPath, Properties.Resources.CPU_Meter_Reset_App);
                Process.Start(ResetToolPath, Process.GetCurrentProcess().Id + " JordanSmith");
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                anError("Unable to repair the settings.\nError: " + ex.Message);
            }
        }

        internal static void anMessage(string text)
        {
            MessageBox.Show(text, "CPU Meter", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        internal static void anError(string text)
        {
            MessageBox.Show(text, "CPU Meter Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
