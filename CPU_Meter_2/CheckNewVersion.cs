/*
 * Checks for a newer release on a background thread. The thread downloads a text file, takes its
 * second line as a version string and compares it with the fixed current version through
 * Versioning.ComapreVersions. Whatever the outcome, ReportToUI updates the update menu item, its
 * tooltip and the update panel through the window's dispatcher, and UpdateCheck.Checking is
 * cleared. The value GetUpdateResult returns is whatever result holds when Start returns, so the
 * download's outcome reaches the user through ReportToUI.
 */
using System;
using System.Net;
using System.Windows.Media;
using System.Threading;
using System.Windows.Forms;

namespace CPU_Meter_2
{
    class CheckNewVersion
    {
        /// <summary>
        /// Set to true only for an Upper result; nothing in this class resets it.
        /// </summary>
        internal static bool UpdateAvailable = false;
        internal static WebResultVersion_enum GetUpdateResult()
        {
            WebResultVersion_enum result = WebResultVersion_enum.Unknown;
            try
            {
                // The delegate captures the local result, so its writes change the same variable
                // that the method returns.
                ThreadStart work = delegate()
                {
                    // The finally reports the result and clears Checking on success and failure
                    // alike.
                    try
                    {
                        using (WebClient wclient = new WebClient())
                        {
                            string checkVersionLine = wclient.DownloadString("http://update-server.example/CPUMeterUpdate/Update.txt");
                            string[] lines = checkVersionLine.Split('\n');
                            // Only a second line shorter than 20 characters is compared; a longer
                            // one leaves the result Unknown. A reply with fewer than two lines
                            // throws here, and the catch turns that into ErrorOccured.
                            if (lines[1].Length < 20)
                            {
                                result = Versioning.ComapreVersions("1.2.0.0", lines[1].Trim());
                            }
                        }//using
                    }//try{}
                    catch (Exception)
                    { result = WebResultVersion_enum.ErrorOccured; }
                    finally
                    { ReportToUI(result); UpdateCheck.Checking = false; }
                };
                Thread thr =new  Thread(work);
                thr.IsBackground = true;
                thr.Start();
            }
            catch (Exception)
            {
                result = WebResultVersion_enum.ErrorOccured;
                ReportToUI(result);
                UpdateCheck.Checking = false;
            }
            return result;
        }
        private static void ReportToUI(WebResultVersion_enum result)
        {
            try
            {
                Settings.winInstance.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (MethodInvoker)delegate()
                {
                    // Unknown and ErrorOccured are handled the same way: the menu item shows a red
                    // "Service not available." and UpdateCheck's wait fields are reset with
                    // CanEnter left true.
                    if (result == WebResultVersion_enum.ErrorOccured || result == WebResultVersion_enum.Unknown)
                    {
                        UpdateCheck.waitApplied = 0;
                        UpdateCheck.WaitFor = true;
                        UpdateCheck.CanEnter = true;
                        Settings.winInstance.Onlyupdate.Header = "Service not available.";
                        Settings.winInstance.Onlyupdate.FontWeight = System.Windows.FontWeights.Bold;
                        Settings.winInstance.Onlyupdate.Foreground = System.Windows.Media.Brushes.Red;
                    }
                    else
                    {
                        // Upper shows the update buttons and panel in green. Any other comparison
                        // result shows "Up to date" in blue. In both cases CanEnter is then set to
                        // false.
                        if (result == WebResultVersion_enum.Upper)
                        {
                            UpdateAvailable = true;
                            Settings.winInstance.wait2.Height = 152;
                            Settings.winInstance.Update_RemindLater.Visibility = System.Windows.Visibility.Visible;
                            Settings.winInstance.Update_Button.Visibility = System.Windows.Visibility.Visible;
                            Settings.winInstance.UpdateAvl_MainPage.Text = "Update is available.\nGet Update...";
                            Settings.winInstance.wait2.Visibility = System.Windows.Visibility.Visible;
                            Settings.winInstance.OnlyFeature.Header = "New Feature(s) are available";
                            Settings.winInstance.Onlyupdate.Header = "Update available";
                            Settings.winInstance.OnlyUpdate_tooltip.Content = "Website CPUMeter-setup version-\nis upper than your CPUMeter version.\nUpdate result: " + result.ToString() + "\nClick here to check...";
                            Settings.winInstance.Onlyupdate.FontWeight = System.Windows.FontWeights.Bold;
                            Settings.winInstance.Onlyupdate.Foreground = System.Windows.Media.Brushes.Green;
                        }
                        else
                        {
                            Settings.winInstance.Onlyupdate.Header = "Up to date";
                            Settings.winInstance.OnlyUpdate_tooltip.Content = "Website CPUMeter-setup version-\nis equal to your CPUMeter version.";
                            Settings.winInstance.Onlyupdate.Foreground = System.Windows.Media.Brushes.Blue;
                            Settings.winInstance.Onlyupdate.FontWeight = System.Windows.FontWeights.Bold;
                        }
                        //finaly, it disables more requests until it's next job.
                        UpdateCheck.CanEnter = false;
                    }
                    Settings.ReportToDebugger("Result: " + result);
                });
            }
            catch (Exception) { }
        }
    }
}
