using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace CPU_Meter_2
{
    /// <summary>
    /// Shows on NetBar whether the network is up, now and after each change.
    /// </summary>
    class UpdateNetworkController
    {
        internal static void InitNetworkController()
        {
            ShowAvailability();
            // Raised on another thread, so the window is updated through its Dispatcher.
            NetworkChange.NetworkAvailabilityChanged += delegate
            {
                MainWindow win = Settings.GetMainWindow();
                if (win != null)
                {
                    win.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (MethodInvoker)ShowAvailability);
                }
            };
        }

        /// <summary>
        /// Green while the network is up, red while it is down; hidden unless
        /// _a_ShowNetworkAvailability.
        /// </summary>
        internal static void ShowAvailability()
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                bool available = NetworkInterface.GetIsNetworkAvailable();
                win.NetBar.Background = available ? System.Windows.Media.Brushes.LimeGreen : System.Windows.Media.Brushes.Red;
                win.netIndic_tip.Content = (available ? "Network is available." : "Network is not available.") + "\n\n" + DashbResources.MoreSystemInfoText;
                win.NetBar.Visibility = Settings.VisibleIf(Settings._a_ShowNetworkAvailability);
            }
        }
    }
}
