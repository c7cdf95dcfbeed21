/*
 * Relaunches the CPU Meter executable after a given process exits. Main needs a numeric process ID
 * and a fixed second argument. It polls the process list every 300 ms until that ID is gone, then
 * starts the executable kept under the user's local application data folder. If the process
 * outlives the time limit, or the arguments don't match, it exits without relaunching. Any
 * exception is shown in a message box.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace CPU_Meter_Reset_App
{
    static class Program
    {
        internal static string VendorNamePart = "Jordan Software";
        internal static string ProdDirPart = "CPU_Meter";
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // With no arguments the program exits at once; arguments that fail the check below
            // fall through and Main just returns.
            if (args.Length == 0)
            {
                Environment.Exit(0);
                return;
            }
            else
            {
                if (args.Length > 1 && (IsNum(args[0])) && (args[1].Equals("JordanSmith")))
                {
                    try
                    {
                        int n = 0;
                        bool processRunning;
                        do
                        {
                            int processId = Convert.ToInt32(args[0]);
                            processRunning = Process.GetProcesses().Where(w => w.Id.Equals(processId)).Count() > 0;
                            // n tracks elapsed milliseconds; after 67 polls it reaches 20100,
                            // passes 20000 and exits, even if that poll found the process gone.
                            n = n + 300;
                            if (n > 20000)
                            {
                                Environment.Exit(0);
                                return;
                            }
                            Thread.Sleep(300);
                        }
                        while (processRunning == true);
                        {
                            // Reached only after the process has vanished within the time limit,
                            // so processRunning is always false here.
                            if (processRunning == false)
                            {
                                // The executable path is derived from the folder properties below.
                                Process.Start(ProductPath);
                                Thread.Sleep(4000);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Unable to start CPU Meter again.\nError: " + ex.Message, "CPU Meter Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        internal static string ProductDirectory
        {
            get
            {
                // Builds local application data, then the vendor folder, then the product folder,
                // joined with the platform separator.
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                 + Path.DirectorySeparatorChar + VendorNamePart + Path.DirectorySeparatorChar + ProdDirPart;
            }
        }
        internal static string ProductPath
        {
            get
            {
                return ProductDirectory + Path.DirectorySeparatorChar + "CPU_Meter_App.exe";
            }
        }
        /// <summary>
        /// Returns true only when Convert.ToInt32 succeeds, so non-numeric text or values outside
        /// the Int32 range give false.
        /// </summary>
        static bool IsNum(String value)
        {
            bool IsNum = false;
            try
            {
                Convert.ToInt32(value);
                IsNum = true;
            }
            catch (Exception)
            { }
            return IsNum;
        }
    }
}
