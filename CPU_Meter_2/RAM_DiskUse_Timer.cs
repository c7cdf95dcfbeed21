using System;

namespace CPU_Meter_2
{
    /// <summary>
    /// On each timer_tick, shows the sampler thread's latest RAM and drive use on the active
    /// layout.
    /// </summary>
    class RAM_DiskUse_Timer
    {
        internal static void Perform(DashbResources dr)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                try
                {
                    bool bigger = Settings._a_BiggerSize;
                    int ram = DashbResources.RAMUseIs;
                    (bigger ? win.key_ram_rotate_1 : win.key_ram_rotate).Angle = NeedleAngle(bigger, ram);
                    (bigger ? win.txtBlock_ramuse_1 : win.txtBlock_ramuse).Text = ram + "%";
                    (bigger ? win.Tooltip_RamInUse_1 : win.Tooltip_RamInUse).Content = "RAM in use: " + ram + "%";

                    if (Settings._a_ShowDiskUsage)
                    {
                        // "percent|text"; an error text is shown as it is.
                        string[] driveUse = DashbResources.DriveUseIs.Split(new char[] { '|' }, 2);
                        int percent = Convert.ToInt32(driveUse[0]);
                        string text = driveUse[1];
                        if (!text.StartsWith(DashbResources.error_FirstWord))
                        {
                            text = "Drives in use: " + percent + "%\n" + text;
                        }
                        (bigger ? win.key_driveUse_Rotate_1 : win.key_driveUse_Rotate).Angle = NeedleAngle(bigger, percent);
                        (bigger ? win.txtBlock_driveUse_1 : win.txtBlock_driveUse).Text = percent + "%";
                        (bigger ? win.drive_tooltip_1 : win.drive_tooltip).Content = text;
                    }
                }
                catch (Exception err)
                {
                    Settings.ReportToDebugger("Error in RAM_DiskUse_Timer.Perform(): " + err.Message);
                }
            }
        }

        /// <summary>
        /// The same dials as the CPU needle (KeyRotaters): -123 + 2.45 × percent on the bigger
        /// layout, -119 + 2.32 × percent on the smaller one.
        /// </summary>
        private static double NeedleAngle(bool bigger, int percent)
        {
            return bigger ? -123 + (0.245 * percent) * 10 : -119 + (0.232 * percent) * 10;
        }
    }
}
