/*
 * Shows or hides the disk-usage gauge for either layout and moves the battery group (status
 * images, percentage text, label and rectangle) to fit. Only Visible and Hidden move the battery
 * group; any other Visibility value changes the gauge's visibility alone. The margins are set to
 * absolute values, so repeating a call with the same value gives the same layout.
 */
using System.Windows;

namespace CPU_Meter_2
{
    class Hide_Show_DiskUsage
    {
        internal static void Hide_Show_DiskUsage_ForSmaller(Visibility visi)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                win.Image_DriveUse_Icon.Visibility = visi;
                win.elp_DUsage.Visibility = visi;
                win.txtBlock_driveUse.Visibility = visi;
                win.key_driveUse.Visibility = visi;
                win.ImgBack_DUsage.Visibility = visi;

                // With the gauge shown, the battery group sits further right and higher: left 175
                // and top 128 for the images, against 138 and 133.966 when the gauge is hidden.
                if (visi == Visibility.Visible)
                {
                    //Battery room---
                    win.Image_BatteryStatus_OnBattery.Margin = new System.Windows.Thickness(175, 128, 0, 0);
                    // All three status images get the same margin, so whichever one is visible
                    // appears in the same spot.
                    win.Image_BatteryStatus_LOW.Margin = new System.Windows.Thickness(175, 128, 0, 0);
                    win.Image_BatteryStatus_ONLINE.Margin = new System.Windows.Thickness(175, 128, 0, 0);
                    win.powerPercent.Margin = new System.Windows.Thickness(166, 115.97, 0, 0);
                    win.batlab.Margin = new System.Windows.Thickness(158, 97, 0, 0);
                    win.rect1.Margin = new System.Windows.Thickness(126.752, 97, 13, 0);
                    // The rectangle's rotation is set back to 0 in both branches of the smaller
                    // layout.
                    win.rect1_rt1.Angle = 0;
                }
                else if (visi == Visibility.Hidden)
                {
                    // With the gauge hidden, the images move 37 units left and about 6 down into
                    // the space it frees.
                    win.Image_BatteryStatus_OnBattery.Margin = new System.Windows.Thickness(138, 133.966, 0, 0);
                    win.Image_BatteryStatus_LOW.Margin = new System.Windows.Thickness(138, 133.966, 0, 0);
                    win.Image_BatteryStatus_ONLINE.Margin = new System.Windows.Thickness(138, 133.966, 0, 0);
                    win.batlab.Margin = new System.Windows.Thickness(128.552, 107, 0, 0);
                    win.powerPercent.Margin = new System.Windows.Thickness(132.752, 123.97, 0, 0);
                    win.rect1.Margin = new System.Windows.Thickness(95.752, 102, 42, 0);
                    win.rect1_rt1.Angle = 0;
                }
            }
        }
        internal static void Hide_Show_DiskUsage_ForBigger(Visibility visi)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                win.Image_DriveUse_Icon_1.Visibility = visi;
                win.elp_DUsage_1.Visibility = visi;
                win.txtBlock_driveUse_1.Visibility = visi;
                win.ImgBack_DUsage_1.Visibility = visi;
                win.key_driveUse_1.Visibility = visi;

                // In the bigger layout, showing the gauge puts the images at left 188 and top
                // 173.966; hiding moves them 47 left and 18 down. The rectangle's rotation is not
                // touched here.
                if (visi == Visibility.Visible)
                {
                    //Battery room---
                    win.Image_BatteryStatus_OnBattery_1.Margin = new System.Windows.Thickness(188, 173.966, 0, 0);
                    win.Image_BatteryStatus_LOW_1.Margin = new System.Windows.Thickness(188, 173.966, 0, 0);
                    win.Image_BatteryStatus_ONLINE_1.Margin = new System.Windows.Thickness(188, 173.966, 0, 0);
                    win.powerPercent_1.Margin = new System.Windows.Thickness(178.752, 161.97, -0.307, 0);
                    win.batlab_1.Margin = new System.Windows.Thickness(170.752, 143, -4.307, 0);
                    // The rectangle's left and right margins both change with the layout: left
                    // 114.059 and right 1.252 when shown, left 67.059 and right 46.252 when
                    // hidden.
                    win.rect1_1.Margin = new System.Windows.Thickness(114.059, 142.92, 1.252, 0);
                }
                else if (visi == Visibility.Hidden)
                {
                    win.Image_BatteryStatus_OnBattery_1.Margin = new System.Windows.Thickness(141, 191.966, 0, 0);
                    win.Image_BatteryStatus_LOW_1.Margin = new System.Windows.Thickness(141, 191.966, 0, 0);
                    win.Image_BatteryStatus_ONLINE_1.Margin = new System.Windows.Thickness(141, 191.966, 0, 0);
                    win.powerPercent_1.Margin = new System.Windows.Thickness(131.752, 179.97, 0, 0);
                    win.batlab_1.Margin = new System.Windows.Thickness(123.752, 161, 0, 0);
                    win.rect1_1.Margin = new System.Windows.Thickness(67.059, 160.92, 46.252, 0);
                }
            }
        }


    }
}
