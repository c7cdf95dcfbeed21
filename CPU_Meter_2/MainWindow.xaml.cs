/*
 * The main WPF window of a desktop meter. On construction it exits if another copy is already
 * running. On Loaded it links static helper classes to this window, places it from the saved
 * location, loads settings and checks the menu items to match them, then starts a DispatcherTimer
 * whose ticks drive update checks, battery, RAM/disk and animation work. Menu and radio-button
 * handlers store the user's choices through the Settings _Loader_ properties, but only once
 * SettingsApplied is true, so restoring the menu state at load does not write those values back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Timers;
using System.Drawing;
using System.Windows.Controls;
using System.Reflection;
using System.Windows.Media.Animation;
using System.Windows.Shell;
using System.Windows.Interop;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using CPU_Meter_2;

namespace CPU_Meter_2
{
    public partial class MainWindow : Window
    {
        internal static readonly string AssemblyName = "CPU_Meter_App";
        /// <summary>
        /// Filled in Window_Loaded_1 with the primary screen's full bounds, which include the
        /// taskbar area, unlike the working area used for placement.
        /// </summary>
        internal static System.Drawing.Rectangle screenSize = new System.Drawing.Rectangle();

        /// <summary>
        /// Created once by StartTimer and null before that; the null check there keeps a second
        /// call from adding another timer and tick handler.
        /// </summary>
        internal System.Windows.Threading.DispatcherTimer timer;
        /// <summary>
        /// Becomes true only at the end of After_SettingsLoaded, and nearly every handler below
        /// checks it first, so that IsChecked changes made during loading raise events without
        /// storing anything.
        /// </summary>
        internal bool SettingsApplied = false;

        public MainWindow()
        {
            // Runs before the settings and components are set up, so a second copy ends first.
            CheckAlreadyRunning();
            // These calls run before InitializeComponent, so the window's named XAML elements are
            // not yet assigned while they execute.
            VendorSpecific.Perform();
            Settings.DoBeforeAll();
            this.InitializeComponent();
        }

        private void Image_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws when the left mouse button is not down at the time of the call; the
            // empty catch lets such clicks pass without effect.
            try
            {
                this.DragMove();
            }
            catch (Exception ex)
            {
            }
           
        }

        /// <summary>
        /// Counts running processes with this assembly's name whose executable path equals
        /// VendorSpecific.ProductPath. The current process is one of them, so a count above 1 means
        /// another copy is running, and this one ends at once. Processes whose MainModule cannot be
        /// read throw and are skipped by the empty catch.
        /// </summary>
        private void CheckAlreadyRunning()
        {
            // Process names are matched against the executing assembly's name; an empty name skips
            // the whole check and lets the window start.
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            if (!assemblyName.Equals(string.Empty))
            {
                IEnumerable<Process> assemblyProcess = Process.GetProcesses().Where<Process>(delegate(Process w)
                {
                    return w.ProcessName.Equals(assemblyName);
                });
                int instanceCount = 0;
                foreach (Process p2 in assemblyProcess)
                {
                    try
                    {
                        var filePath = p2.MainModule.FileName;
                        if (filePath.Equals(VendorSpecific.ProductPath))
                        {
                            instanceCount++;
                        }
                        // The test sits inside the loop, so the message and exit happen as soon as
                        // a second process at the same path is counted, without scanning the
                        // remaining processes.
                        if (instanceCount > 1)
                        {
                            System.Windows.Forms.MessageBox.Show("An instance of CPU-Meter App is already running.", "CPU-Meter already running", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            // Exits the process from the constructor, before any window is shown
                            // or any settings are touched.
                            Environment.Exit(0);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        // Placed For Repeated Use 
        internal static Settings.SpeedUnits loadedUnit_inSettings = Settings.SpeedUnits.Null;
        /// <summary>
        /// Stays true until the first tick that runs the services hides wait1 and wait2, after
        /// which that hiding step is skipped.
        /// </summary>
        private bool WaitVisible = true;

        /// <summary>
        /// A single instance created with the window and passed to RAM_DiskUse_Timer.Perform on
        /// every tick.
        /// </summary>
        private DashbResources dr = new DashbResources();
        private double waiting = 0;

        /// <summary>
        /// Gives the static helpers this window and its grids before LoadPart2 loads settings and
        /// applies the size. Any exception stops the rest of the loading, including the timer
        /// start. Only the configuration-failure message leads to RepairSettings; other exceptions
        /// are swallowed.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            try
            {

                #region Some Setups
                DashbResources.Init();

                // The offsets come from the current top margins of the two disk-write elements,
                // truncated to int; for example, margins of 40 for both give 30 and 43.
                Hide_Show_DiskRW.DecreaseValue_OnBigger = (int)(diskwrt_1.Margin.Top - 10);
                Hide_Show_DiskRW.DecreaseValue_OnSmaller = (int)(diskwrt.Margin.Top + 3);

                Settings.winInstance = this;
                AnimationController.win = this;
                KeyRotaters.win = this;
                DiskReadWrite.win = this;


                Settings.WholeGrid_val = Grid_Whole;
                Settings.GridBigger_val = grid_Bigger;

                VendorSpecific.DeleteResetTool();

                screenSize = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                #endregion
                LoadPart2();
            }
            catch (Exception ex)
            {
                // Both sides are lowercased, so the whole message must match exactly apart from
                // letter case.
                if ("Configuration system failed to initialize".ToLower().Equals(ex.Message.ToLower()))
                {
                    VendorSpecific.RepairSettings();
                }
            }
        }
        /// <summary>
        /// The saved location is applied first, then Settings.Startup_Load runs, then SetLocation
        /// validates the position and applies the size, and finally the menus are synced and the
        /// timer starts.
        /// </summary>
        private void LoadPart2()
        {
            this.loadLoaction();

            Settings.Startup_Load();
            this.SetLocation();
            this.After_SettingsLoaded();
        }
        private void SetLocation()
        {
            Settings.CheckForValidWindowLocation();
            Settings.callSet_BiggerSize(Settings._a_BiggerSize);
        }
        /// <summary>
        /// A negative saved coordinate means no stored position, so the window goes to the
        /// bottom-right of the working area. For example, with a working area of 0,0,1920x1040 and
        /// a 200x100 window, this gives Left 1715 and Top 940.
        /// </summary>
        private void loadLoaction()
        {
            System.Drawing.Rectangle workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            System.Drawing.Point point = CPU_Meter_2.Properties.Settings.Default.Loc;
            double loadX = point.X;
            double loadY = point.Y;

            if (loadX < 0)
            {
                loadX = workingArea.X + (workingArea.Width - this.Width - 5); // Setting 5-Unit Away From Edge
            }
            if (loadY < 0)
            {
                loadY = workingArea.Y + (workingArea.Height - this.Height);
            }
            this.Left = loadX;
            this.Top = loadY;

            // Checking If Current Location is Off-Screen
            if (Left > (workingArea.X + (workingArea.Width - (this.Width))))
            {
                // Only positions past the right or bottom edge are pulled back here; the right
                // edge keeps the same 5-unit gap as the default position.
                loadX = workingArea.X + (workingArea.Width - this.Width - 5);// Setting 5-Unit Away From Edge
                this.Left = loadX;
            }

            if (Top > (workingArea.Y + (workingArea.Height - (this.Height))))
            {
                // The bottom clamp has no gap, so the window sits flush with the working area's
                // lower edge.
                loadY = workingArea.Y + (workingArea.Height - this.Height);
                this.Top = loadY;
            }
        }
        /// <summary>
        /// The network controller is initialised before the menu checks. The disk thread starts
        /// before SettingsApplied is set, and the timer starts last, so the first tick sees
        /// settings that are already loaded.
        /// </summary>
        private void After_SettingsLoaded()
        {
            UpdateNetworkController.InitNetworkController();
            #region Menu Checks

            try
            {
                // Reading the startup state may throw; in that case the item is left disabled with
                // an error header instead of stopping the load.
                run_OnStartUp.IsChecked = StartupShortcut.RunOnStartUp;
            }
            catch (Exception)
            {
                run_OnStartUp.IsEnabled = false;
                run_OnStartUp.Header = "IO Error";
            }

            BatteryUsageItem.IsChecked = Settings._a_BatteryMeterVisibility;

            DriveRWSpeed.IsChecked = Settings._a_ShowDiskRWSpeed;

            AlwaysTopMenu.IsChecked = Settings._a_AlwaysOnTop;

            menu_diskInUse.IsChecked = Settings._a_ShowDiskUsage;

            netAvlMenu.IsChecked = Settings._a_ShowNetworkAvailability;

            // Exactly one of the three buttons becomes checked when the setting matches one of the
            // three enum values; otherwise none of them is checked.
            radiobt_ShowAnim.IsChecked = Settings._a_AppPerformance == Settings.AppPerformance.ShowAnimations;
            radiobt_HiPerf_AutoAdjust.IsChecked = Settings._a_AppPerformance == Settings.AppPerformance.AutoAdjust;
            radiobt_HiPerf_NoAnim.IsChecked = Settings._a_AppPerformance == Settings.AppPerformance.NoAnimation;

            // Any language other than Hindi checks the English item.
            if (Settings._AppLanguage == Settings.AppLanguage.Hindi)
            {
                hindLang.IsChecked = true;
            }
            else
            {
                engLang.IsChecked = true;
            }

            #endregion

            #region Check Speed & Opacity Menu Items
            this.CheckSpeedMenuItems();
            this.CheckOpacitySettings();
  
            #endregion

            DashbResources.DiskUsed_RAM_DiskRW_Thread();
            SettingsApplied = true;

            this.StartTimer();
        }

        /// <summary>
        /// Reads the static loadedUnit_inSettings; while it is Null, none of the three speed items
        /// is checked.
        /// </summary>
        private void CheckSpeedMenuItems()
        {
            if (loadedUnit_inSettings != Settings.SpeedUnits.Null)
            {
                if (loadedUnit_inSettings == Settings.SpeedUnits.Fast)
                {
                    menu_Speed_Fast.IsChecked = true;
                }
                else if (loadedUnit_inSettings == Settings.SpeedUnits.Normal)
                {
                    menu_Speed_Normal.IsChecked = true;
                }
                else if (loadedUnit_inSettings == Settings.SpeedUnits.Slow)
                {
                    menu_Speed_Slow.IsChecked = true;
                }
            }
        }
        
        /// <summary>
        /// The interval is read from _a_RefreshTime once, when the timer is created, and this
        /// method leaves an existing timer untouched.
        /// </summary>
        internal void StartTimer()
        {
            if(timer == null)
            {
                timer = new System.Windows.Threading.DispatcherTimer();
                timer.Tick += new System.EventHandler(timer_tick);
                timer.Interval = System.TimeSpan.FromMilliseconds(Settings._a_RefreshTime);
                timer.Start();
                timer.IsEnabled = true;
            }
        }

        /// <summary>
        /// A DispatcherTimer ticks on the UI thread. When RunAllServices is false the tick does
        /// nothing. Otherwise it restarts the disk thread and the animation loop whenever their
        /// flags report them as not running.
        /// </summary>
        private void timer_tick(object sender, System.EventArgs e)
        {
            if (Settings.RunAllServices)
            {
                #region UpdateCheck
                Settings.ReportToDebugger("Running...");
                UpdateCheck.Check();
                #endregion

                #region DiskUsed RAM Disk Thread
                if (!DashbResources.RAMDiskUsed_ThraedRunning)
                {
                    DashbResources.DiskUsed_RAM_DiskRW_Thread();
                }
                #endregion

                #region Battery
                BatteryTimer.Perform();
                #endregion


                #region AnimationController Thread
                if (!AnimationController.IsAnimThreadRunning)
                {
                    AnimationController.Repeater();
                }
                #endregion

                #region RAM_DiskUse_Timer
                RAM_DiskUse_Timer.Perform(dr);
                #endregion

                #region WaitVisibility
                if (WaitVisible)
                {
                    WaitVisible = false;
                    // Hidden on the first tick that runs the services, so the waiting indicators
                    // stay visible until the first update pass has run.
                    wait2.Visibility = System.Windows.Visibility.Hidden;
                    wait1.Visibility = System.Windows.Visibility.Hidden;
                }
                #endregion
                // Reapplied on every tick, so Topmost follows the stored setting even if something
                // else changed it.
                Topmost = Settings._a_AlwaysOnTop;
            }
            else
            {
                /* Background Service is Disabled */
            }
           
        }

        private void bt1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void CloseMenu_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void AlwaysTopMenu_Checked_1(object sender, RoutedEventArgs e)
        {
            // Both the stored setting and the live Topmost value are updated, so the change shows
            // at once without waiting for a tick.
            if (this.SettingsApplied)
            {
                Settings._Loader_AlwaysOnTop = true;
                this.Topmost = true;
            }
        }

        private void AlwaysTopMenu_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_AlwaysOnTop = false;
                this.Topmost = false;
            }
        }

        private void SizeMenu_Click_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                // Flips the stored size: when _a_BiggerSize is true the loader is set to false,
                // and when it is false the loader is set to true.
                if (Settings._a_BiggerSize)
                {
                    Settings._Loader_BiggerSize = false;
                }
                else
                {
                    Settings._Loader_BiggerSize = true;
                }

            }
        }

        private void run_OnStartUp_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                StartupShortcut.RunOnStartUp = true;
            }
        }

        private void run_OnStartUp_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                StartupShortcut.RunOnStartUp = false;
            }
        }

        private void BatteryUsageItem_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_BatteryMeterVisibility = true;
            }
        }

        private void BatteryUsageItem_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_BatteryMeterVisibility = false;

            }
        }

        private void DriveRWSpeed_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_ShowDiskRWSpeed = true;
            }
        }

        private void DriveRWSpeed_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_ShowDiskRWSpeed = false;
            }
        }

        private void Window_LocationChanged_1(object sender, System.EventArgs e)
        {
            // Saves on every LocationChanged event, truncating to whole units. Moves made by
            // loadLoaction during loading happen before SettingsApplied is true, so they are not
            // saved.
            if (this.SettingsApplied)
            {
                CPU_Meter_2.Properties.Settings.Default.Loc = new System.Drawing.Point((int)this.Left, (int)this.Top);
                CPU_Meter_2.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// This handler and the menu_diskInUse handlers below both write the same
        /// _Loader_ShowDiskUsage setting.
        /// </summary>
        private void menu_showdrivestatus_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_ShowDiskUsage = true;
            }
        }

        private void menu_showdrivestatus_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_ShowDiskUsage = false;
            }
        }

        /// <summary>
        /// Static guard for ApplySpeed. Changing IsChecked inside it raises Checked events that
        /// call ApplySpeed again; while the flag is set, those nested calls return at once. For
        /// example, clicking Normal sets the flag, unchecks all three items, checks Normal (its
        /// nested call is ignored), stores Normal and clears the flag.
        /// </summary>
        private static bool Applying = false;
        private void ApplySpeed(RoutedEventArgs e)
        {
            if (SettingsApplied && !Applying) // SettingsApplied
            {
                Applying = true;
                this.menu_Speed_Fast.IsChecked = false;
                this.menu_Speed_Normal.IsChecked = false;
                this.menu_Speed_Slow.IsChecked = false;

                // The clicked item is found from e.Source; if the source is none of the three
                // items, all three stay unchecked and no speed is stored.
                if (e.Source.Equals(this.menu_Speed_Fast))
                {
                    this.menu_Speed_Fast.IsChecked = true;
                    Settings._Loader_RefreshTime = Settings.SpeedUnits.Fast;
                }
                else if (e.Source.Equals(this.menu_Speed_Normal))
                {
                    this.menu_Speed_Normal.IsChecked = true;
                    Settings._Loader_RefreshTime = Settings.SpeedUnits.Normal;
                }
                else if (e.Source.Equals(this.menu_Speed_Slow))
                {
                    this.menu_Speed_Slow.IsChecked = true;
                    Settings._Loader_RefreshTime = Settings.SpeedUnits.Slow;
                }
                Applying = false;
            }
        }

        /// <summary>
        /// These four handlers all forward to ApplySpeed, which decides the item from e.Source and
        /// not from which handler ran.
        /// </summary>
        private void MenuItem_Checked(object sender, RoutedEventArgs e)
        {
            ApplySpeed(e);
        }

        private void MenuItem_Checked_1(object sender, RoutedEventArgs e)
        {
            ApplySpeed(e);
        }

        private void MenuItem_Checked_2(object sender, RoutedEventArgs e)
        {
            ApplySpeed(e);
        }

        private void MenuItem_Checked_3(object sender, RoutedEventArgs e)
        {
            ApplySpeed(e);
        }

        private void radiobt_20P_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                // OpacityChanged reads the value from the sender's name, so this handler yields
                // the matching value for any radio button named in the radiobt_NNP form.
                this.OpacityChanged(sender);
            }
        }

        private void OpacityChanged(object sender)
        {
            string name = (sender as System.Windows.Controls.RadioButton).Name;
            // The digits between the first "_" and the first capital "P" become the opacity; for
            // example, "radiobt_40P" has "_" at index 7 and "P" at index 10, so Substring(8, 2)
            // gives "40". A name without digits there makes Convert.ToInt16 throw.
            short value = Convert.ToInt16(name.Substring(name.IndexOf("_") + 1, name.IndexOf("P") - name.IndexOf("_") - 1));
            Settings._Loader_Opacity = value;
        }

        /// <summary>
        /// Stored opacities other than 20, 40, 60, 80 and 100 fall to the default case and check
        /// the 100% button.
        /// </summary>
        private void CheckOpacitySettings()
        {
            switch (Settings._a_Opacity)
            {
                case 20:
                    this.radiobt_20P.IsChecked = true;
                    return;
                case 40:
                    this.radiobt_40P.IsChecked = true;
                    return;
                case 60:
                    this.radiobt_60P.IsChecked = true;
                    return;
                case 80:
                    this.radiobt_80P.IsChecked = true;
                    return;
                case 100:
                    this.radiobt_100P.IsChecked = true;
                    return;
                default:
                    this.radiobt_100P.IsChecked = true;
                    return;
            }
        }

        private void Grid_Whole_MouseEnter_1(object sender, MouseEventArgs e)
        {
            // Hovering always shows the window fully opaque; leaving restores the stored opacity
            // through Settings.callSet_Opacity.
            this.Opacity = 1;
        }

        private void Grid_Whole_MouseLeave_1(object sender, MouseEventArgs e)
        {
            Settings.callSet_Opacity(Settings._a_Opacity);
        }

        private void menu_diskInUse_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_ShowDiskUsage = true;
            }
        }

        private void menu_diskInUse_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_ShowDiskUsage = false;
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Any state change, such as a minimize or maximize, is reverted straight back to
            // Normal.
            this.WindowState = WindowState.Normal;
        }

        private void menu_Opentaskm_Click(object sender, RoutedEventArgs e)
        {
            // The path is built from the system folder; when the file is missing, a message names
            // the path checked instead of starting anything.
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\Taskmgr.exe";
            if (System.IO.File.Exists(filePath))
            {
                Process.Start(filePath);
            }
            else
            {
                VendorSpecific.anMessage("Sorry, I am unable to open 'Task Manager' for you.\nError: 1- Path '"+ filePath+ "' does not exist.\n2- Tool 'Taskmgr.exe' is renamed or not available.");
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Goes through Settings.winInstance, which Window_Loaded_1 sets to this window.
            Settings.winInstance.txtBlock_cpuUse_ProcessorFreq.Visibility = Visibility.Hidden;
        }

        private void radiobt_HiPerf_NoAnim_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_AppPerformance = Settings.AppPerformance.NoAnimation;
            }
        }

        private void radiobt_ShowAnim_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_AppPerformance = Settings.AppPerformance.ShowAnimations;
            }
        }

        private void radiobt_HiPerf_AutoAdjust_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_AppPerformance = Settings.AppPerformance.AutoAdjust;
            }
        }

        private void hindLang_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                // The language choice is saved to the application settings right away, as 1 for
                // Hindi here and 0 for English below, and is also set on Settings._AppLanguage.
                CPU_Meter_2.Properties.Settings.Default.Language = 1;
                CPU_Meter_2.Properties.Settings.Default.Save();
                Settings._AppLanguage = Settings.AppLanguage.Hindi;
            }
        }

        private void RadioButton_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                CPU_Meter_2.Properties.Settings.Default.Language = 0;
                CPU_Meter_2.Properties.Settings.Default.Save();
                Settings._AppLanguage = Settings.AppLanguage.English;
            }
        }

        private void Onlyupdate_Click_1(object sender, RoutedEventArgs e)
        {
            OpenUpdate();
        }

        /// <summary>
        /// Shared by the update menu item, the update indicator and the update button;
        /// Process.Start opens the address with the default handler, and any failure is shown
        /// through VendorSpecific.anError.
        /// </summary>
        private void OpenUpdate()
        {
            try
            {
                Process.Start("http://updates.example/index.html?App=CPUMeter_Update_CLK;Version=1.1.0.0");
            }
            catch (Exception ex)
            {
                VendorSpecific.anError(ex.Message);
            }
        }

        private void netAvlMenu_Checked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_ShowNetworkAvailability = true;
            }
        }

        private void netAvlMenu_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (this.SettingsApplied)
            {
                Settings._Loader_ShowNetworkAvailability = false;
            }
        }

        private void UpdateAvlClick(object sender, MouseButtonEventArgs e)
        {
            OpenUpdate();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Hides the update button, the second wait indicator and the remind-later control
            // together.
            this.Update_Button.Visibility = Visibility.Hidden;
            this.wait2.Visibility = Visibility.Hidden;
            this.Update_RemindLater.Visibility = Visibility.Hidden;
        }

        private void ButtonUpdate_Click(object sender, RoutedEventArgs e)
        {
            OpenUpdate();
        }

        private void Window_Closed_1(object sender, EventArgs e)
        {
        }

        private void uninstall_menu_Click_1(object sender, RoutedEventArgs e)
        {
            // The second button, No, is the default; on Yes the startup entry is switched off and
            // the process is killed at once, so Closed handlers and later saves do not run.
            if (System.Windows.Forms.MessageBox.Show("Are you sure you want to uninstall this app?", "CPU Meter 1.1", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                StartupShortcut.RunOnStartUp = false;
                Process.GetCurrentProcess().Kill();
            }
        }

    }
}
