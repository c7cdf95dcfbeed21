/*
 * Shows or hides the disk read and write gauges, together with the power key, for the smaller or
 * the bigger layout. Hiding also shrinks the window and moves the whole grid up by a fixed amount.
 * Showing does no resizing here and instead reassigns Settings.ShowBigger from the current size
 * setting.
 */
using System.Windows;

namespace CPU_Meter_2
{
    class Hide_Show_DiskRW
    {
        /// <summary>
        /// Number of units the window shrinks by when the gauges are hidden; in the smaller layout
        /// this gives 172 - 25 = 147.
        /// </summary>
        internal static int DecreaseValue_OnBigger = 35;
        internal static int DecreaseValue_OnSmaller = 25;

        internal static void Hide_Show_DiskRW_ForSmaller(Visibility visi)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                win.diskrd.Visibility = visi;
                win.elp_DRead.Visibility = visi;
                win.key_DiskRead.Visibility = visi;
                win.txtBlock_DiskRead_MaxUnit.Visibility = visi;
                win.Img_DRead.Visibility = visi;

                win.txtBlock_DiskWrite_MaxUnit.Visibility = visi;
                win.key_DiskWrite.Visibility = visi;
                win.key_Power.Visibility = visi;
                win.diskwrt.Visibility = visi;
                win.elp_DWrite.Visibility = visi;

                if (visi == Visibility.Hidden)
                {
                    DecreaseWindowSize();
                }
                else
                {//check 'Show bigger-meters' or not!
                    Settings.ShowBigger = Settings._a_BiggerSize;
                }
            }

        }
        internal static void Hide_Show_DiskRW_ForBigger(Visibility visi)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                win.diskrd_1.Visibility = visi;
                win.elp_DRead_1.Visibility = visi;
                win.key_DiskRead_1.Visibility = visi;
                win.txtBlock_DiskRead_MaxUnit_1.Visibility = visi;
                win.Img_DRead_1.Visibility = visi;
                win.txt_CrntReadSpd_1.Visibility = visi;

                win.txtBlock_DiskWrite_MaxUnit_1.Visibility = visi;
                win.key_DiskWrite_1.Visibility = visi;
                win.key_Power_1.Visibility = visi;
                win.diskwrt_1.Visibility = visi;
                win.elp_DWrite_1.Visibility = visi;
                win.txt_CrntWriteSpd_1.Visibility = visi;

                if (visi == Visibility.Hidden)
                {
                    DecreaseWindowSize();
                }
                else
                {//check 'Show bigger-meters' or not!
                    Settings.ShowBigger = Settings._a_BiggerSize;
                }
            }
        }


        /// <summary>
        /// The height is computed from a base value (the bigger grid's height, or 172 for the
        /// smaller layout), but the top margin is reduced from its current value. A top margin of 0
        /// becomes -25 after one hide in the smaller layout, and each further hide lowers it by the
        /// same amount again. Settings.WindowHeightChanged is called after both values are set.
        /// </summary>
        private static void DecreaseWindowSize()
        {
            if (Settings._a_BiggerSize)
            {
                Settings.winInstance.Height = (Settings.GridBigger_val.Height - DecreaseValue_OnBigger);
                Settings.WholeGrid_val.Margin = new Thickness(Settings.WholeGrid_val.Margin.Left, (Settings.WholeGrid_val.Margin.Top - DecreaseValue_OnBigger), Settings.WholeGrid_val.Margin.Right, Settings.WholeGrid_val.Margin.Bottom);
            }
            else
            {
                Settings.winInstance.Height = (172 - DecreaseValue_OnSmaller);
                Settings.WholeGrid_val.Margin = new Thickness(Settings.WholeGrid_val.Margin.Left, (Settings.WholeGrid_val.Margin.Top - DecreaseValue_OnSmaller), Settings.WholeGrid_val.Margin.Right, Settings.WholeGrid_val.Margin.Bottom);
            }
            Settings.WindowHeightChanged();
        }
    }
}
