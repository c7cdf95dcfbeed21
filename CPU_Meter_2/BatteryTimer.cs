/*
 * Refreshes the battery readout for whichever layout size is active. It reads the charge
 * percentage and power-line status, writes the percentage text and passes both to
 * Hide_Show_BatteryStatus to choose the status image. When the battery meter is switched off, or
 * checking has been stopped, it hides the battery controls instead. An Unknown power-line status
 * clears CanCheck_PowerStatus_Again, so every later call takes the hide branch.
 */
namespace CPU_Meter_2
{
    class BatteryTimer
    {
        internal static DashbResources dr = new DashbResources();
        /// <summary>
        /// Once cleared by an Unknown status, nothing in this class sets it back to true.
        /// </summary>
        internal static bool CanCheck_PowerStatus_Again = true;
        internal static int Battery_CriticalLevel = 22;

        internal static void Perform()
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                if (Settings._a_BiggerSize)
                {
                    if (CanCheck_PowerStatus_Again && Settings._a_BatteryMeterVisibility)
                    {
                        // The starting value is replaced by the out argument of
                        // battery_percentage.
                        System.Windows.Forms.PowerLineStatus plstatus = System.Windows.Forms.PowerLineStatus.Offline;
                        int percent = dr.battery_percentage(out plstatus);
                        win.powerPercent_1.Text = percent + "%";
                        // The reading from this call is still shown; hiding starts on the next
                        // call.
                        if (plstatus == System.Windows.Forms.PowerLineStatus.Unknown)//If pc does not have power-meter
                        { CanCheck_PowerStatus_Again = false; }

                        Hide_Show_BatteryStatus.ShowBatteryStatus_Image_ForBigger(plstatus, percent);
                    }
                    else
                    {
                        // The hide call is made only while the rectangle is still visible, so
                        // repeated ticks do not hide it again.
                        if (win.rect1_1.Visibility == System.Windows.Visibility.Visible)
                        {
                            Hide_Show_BatteryStatus.Hide_Show_BatteryPower_ForBigger(System.Windows.Visibility.Hidden);
                        }
                    }
                }
                else
                {
                    if (CanCheck_PowerStatus_Again && Settings._a_BatteryMeterVisibility)
                    {
                        System.Windows.Forms.PowerLineStatus plstatus = System.Windows.Forms.PowerLineStatus.Offline;
                        int percent = dr.battery_percentage(out plstatus);
                        win.powerPercent.Text = percent + "%";
                        if (plstatus == System.Windows.Forms.PowerLineStatus.Unknown)//If pc does not have power-meter
                        { CanCheck_PowerStatus_Again = false; }

                        Hide_Show_BatteryStatus.ShowBatteryStatus_Image_ForSmaller(plstatus, percent);
                    }
                    else
                    {
                        if (win.rect1.Visibility == System.Windows.Visibility.Visible)
                        {
                            Hide_Show_BatteryStatus.Hide_Show_BatteryPower_ForSmaller(System.Windows.Visibility.Hidden);
                        }
                    }
                }

            }
        }
    }
}
