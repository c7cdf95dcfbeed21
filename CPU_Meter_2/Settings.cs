/*
 * Holds the meter's settings in memory and keeps them in step with Properties.Settings and the
 * window. Startup_Load copies the saved values into the _a_ properties and applies opacity and
 * Topmost; after that, each _Loader_ setter stores the new value, saves it through Save, and then
 * updates the window if that setting has a visible effect. winInstance must be assigned before
 * Startup_Load, callSet_Opacity or ShowBigger run, and WholeGrid_val and GridBigger_val before
 * callSet_BiggerSize, because those members use them without a null check. lk_obj guards only
 * single reads and writes, so two properties read one after the other may come from different
 * updates.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CPU_Meter_2
{
    /// <summary>
    /// The loaded settings (_a_ values), their setters (_Loader_), which save each choice and apply
    /// it to the window at once, and the window layout they drive. Values that the sampling threads
    /// read are kept under lk_obj.
    /// </summary>
    static class Settings
    {
        /// <summary>
        /// The saved SpeedUnit, AppPerformance and Language ints are cast straight to these enums,
        /// so the member order must match the stored numbers: the default "2" gives Normal and
        /// AutoAdjust, and "0" gives English.
        /// </summary>
        internal enum SpeedUnits { Null, Fast, Normal, Slow }
        internal enum AppPerformance { NoAnimation, ShowAnimations, AutoAdjust }
        internal enum AppLanguage { English, Hindi }

        /// <summary>
        /// Startup_Load, ShowBigger and callSet_Opacity use this field directly, while code that
        /// goes through GetMainWindow checks it for null first.
        /// </summary>
        internal static MainWindow winInstance;
        internal static Grid WholeGrid_val;
        internal static Grid GridBigger_val;
        internal static AppLanguage _AppLanguage = AppLanguage.English;

        /// <summary>
        /// The sampling loops pause one pass of _a_RefreshTime each, and add up to this rate
        /// before they read drive and RAM usage again.
        /// </summary>
        internal const int DiskUsage_RefreshRate = 4000;

        static readonly object lk_obj = new object();
        /// <summary>
        /// These stay false until Startup_Load runs, although several of their Properties.Settings
        /// defaults are True.
        /// </summary>
        static bool _x_RunAllServices, _x_AlwaysOnTop, _x_BiggerSize, _x_ShowDiskRWSpeed, _x_ShowDiskUsage, _x_BatteryMeterVisibility, _x_ShowNetworkAvailability;
        /// <summary>
        /// These starting values match the Properties.Settings defaults (100, AutoAdjust, Normal),
        /// and 1000 ms is the Normal pace, so readers see consistent values even before
        /// Startup_Load.
        /// </summary>
        static short _x_Opacity = 100;
        static int _x_RefreshTime = 1000;
        static AppPerformance _x_AppPerformance = AppPerformance.AutoAdjust;
        static SpeedUnits _x_CurrentSpeedUnit = SpeedUnits.Normal;

        /// <summary>
        /// Only RunAllServices has a public setter; the _a_ values change only through Startup_Load
        /// or the _Loader_ setters.
        /// </summary>
        internal static bool RunAllServices { get { lock (lk_obj) { return _x_RunAllServices; } } set { lock (lk_obj) { _x_RunAllServices = value; } } }
        internal static bool _a_AlwaysOnTop { get { lock (lk_obj) { return _x_AlwaysOnTop; } } private set { lock (lk_obj) { _x_AlwaysOnTop = value; } } }
        internal static bool _a_BiggerSize { get { lock (lk_obj) { return _x_BiggerSize; } } private set { lock (lk_obj) { _x_BiggerSize = value; } } }
        internal static bool _a_ShowDiskRWSpeed { get { lock (lk_obj) { return _x_ShowDiskRWSpeed; } } private set { lock (lk_obj) { _x_ShowDiskRWSpeed = value; } } }
        internal static bool _a_ShowDiskUsage { get { lock (lk_obj) { return _x_ShowDiskUsage; } } private set { lock (lk_obj) { _x_ShowDiskUsage = value; } } }
        internal static bool _a_BatteryMeterVisibility { get { lock (lk_obj) { return _x_BatteryMeterVisibility; } } private set { lock (lk_obj) { _x_BatteryMeterVisibility = value; } } }
        internal static bool _a_ShowNetworkAvailability { get { lock (lk_obj) { return _x_ShowNetworkAvailability; } } private set { lock (lk_obj) { _x_ShowNetworkAvailability = value; } } }
        internal static short _a_Opacity { get { lock (lk_obj) { return _x_Opacity; } } private set { lock (lk_obj) { _x_Opacity = value; } } }
        internal static int _a_RefreshTime { get { lock (lk_obj) { return _x_RefreshTime; } } private set { lock (lk_obj) { _x_RefreshTime = value; } } }
        internal static AppPerformance _a_AppPerformance { get { lock (lk_obj) { return _x_AppPerformance; } } private set { lock (lk_obj) { _x_AppPerformance = value; } } }
        internal static SpeedUnits _a_CurrentSpeedUnit { get { lock (lk_obj) { return _x_CurrentSpeedUnit; } } private set { lock (lk_obj) { _x_CurrentSpeedUnit = value; } } }

        internal static void DoBeforeAll()
        {
            RunAllServices = true;
        }

        internal static MainWindow GetMainWindow()
        {
            return winInstance;
        }

        internal static void ReportToDebugger(string text)
        {
            System.Diagnostics.Trace.WriteLine(text);
        }

        /// <summary>
        /// Reads the saved values. A broken user.config throws "Configuration system failed to
        /// initialize" from here, which Window_Loaded_1 turns into a repair.
        /// </summary>
        internal static void Startup_Load()
        {
            Properties.Settings saved = Properties.Settings.Default;
            _a_AlwaysOnTop = saved.AlwaysOnTop;
            _a_BiggerSize = saved.BiggerSize;
            _a_ShowDiskRWSpeed = saved.ShowDiskRWSpeed;
            _a_ShowDiskUsage = saved.ShowDiskUsage;
            _a_BatteryMeterVisibility = saved.BatteryMeterVisibility;
            _a_ShowNetworkAvailability = saved.ShowNetworkAvailability;
            _a_Opacity = saved.Opacity;
            // The cast is not checked, so a saved number outside the enum gives an unnamed enum
            // value rather than an error.
            _a_AppPerformance = (AppPerformance)saved.AppPerformance;
            _AppLanguage = (AppLanguage)saved.Language;
            // The unit is stored exactly as saved: a saved 7 keeps unit 7, with a 1000 ms refresh.
            SetRefreshTime((SpeedUnits)saved.SpeedUnit);
            MainWindow.loadedUnit_inSettings = _a_CurrentSpeedUnit;

            // Only opacity and Topmost are applied here; the layout and visibility flags are only
            // loaded.
            callSet_Opacity(_a_Opacity);
            winInstance.Topmost = _a_AlwaysOnTop;
        }

        /// <summary>
        /// Fast 500 ms, Normal 1000 ms, Slow 2000 ms; anything else keeps the Normal pace.
        /// </summary>
        private static void SetRefreshTime(SpeedUnits unit)
        {
            _a_CurrentSpeedUnit = unit;
            // Example: Fast gives 500, Slow gives 2000, and Normal, Null or an unknown value gives
            // 1000.
            _a_RefreshTime = unit == SpeedUnits.Fast ? 500 : unit == SpeedUnits.Slow ? 2000 : 1000;
        }

        /// <summary>
        /// A failed save is reported and the choice still holds for this run.
        /// </summary>
        private static void Save(Action<Properties.Settings> store)
        {
            // The catch covers both the store callback and the write to disk.
            try
            {
                store(Properties.Settings.Default);
                Properties.Settings.Default.Save();
            }
            catch (Exception err)
            {
                ReportToDebugger("Error in saving settings: " + err.Message);
            }
        }

        internal static bool _Loader_AlwaysOnTop
        {
            set
            {
                // The in-memory value is set before the save, so a failed save does not undo the
                // choice.
                _a_AlwaysOnTop = value;
                Save(s => s.AlwaysOnTop = value);
            }
        }
        internal static bool _Loader_BiggerSize
        {
            set
            {
                // This must come first because callSet_BiggerSize, through ApplyDiskRW and
                // ApplyDiskUsage, reads _a_BiggerSize rather than its own argument.
                _a_BiggerSize = value;
                Save(s => s.BiggerSize = value);
                callSet_BiggerSize(value);
            }
        }
        internal static bool _Loader_ShowDiskRWSpeed
        {
            set
            {
                _a_ShowDiskRWSpeed = value;
                Save(s => s.ShowDiskRWSpeed = value);
                // ApplyDiskRW reads _a_ShowDiskRWSpeed back, so the assignment above must come
                // first.
                ApplyDiskRW();
            }
        }
        internal static bool _Loader_ShowDiskUsage
        {
            set
            {
                _a_ShowDiskUsage = value;
                Save(s => s.ShowDiskUsage = value);
                ApplyDiskUsage();
            }
        }
        internal static bool _Loader_BatteryMeterVisibility
        {
            set
            {
                _a_BatteryMeterVisibility = value;
                // Nothing is redrawn here; the battery gauge changes only on the next
                // callSet_BiggerSize.
                Save(s => s.BatteryMeterVisibility = value);
            }
        }
        internal static bool _Loader_ShowNetworkAvailability
        {
            set
            {
                _a_ShowNetworkAvailability = value;
                Save(s => s.ShowNetworkAvailability = value);
                UpdateNetworkController.ShowAvailability();
            }
        }
        internal static short _Loader_Opacity
        {
            set
            {
                _a_Opacity = value;
                Save(s => s.Opacity = value);
                callSet_Opacity(value);
            }
        }
        internal static AppPerformance _Loader_AppPerformance
        {
            set
            {
                _a_AppPerformance = value;
                // This is only stored; nothing here changes the animations.
                Save(s => s.AppPerformance = (int)value);
            }
        }
        internal static SpeedUnits _Loader_RefreshTime
        {
            set
            {
                // The new pace takes effect when the sampling loops next read _a_RefreshTime.
                SetRefreshTime(value);
                Save(s => s.SpeedUnit = (int)value);
            }
        }

        internal static Visibility VisibleIf(bool show)
        {
            // Hidden keeps the element's place in the layout, whereas Collapsed would remove it.
            return show ? Visibility.Visible : Visibility.Hidden;
        }

        private static void ApplyDiskRW()
        {
            if (_a_BiggerSize)
            {
                Hide_Show_DiskRW.Hide_Show_DiskRW_ForBigger(VisibleIf(_a_ShowDiskRWSpeed));
            }
            else
            {
                Hide_Show_DiskRW.Hide_Show_DiskRW_ForSmaller(VisibleIf(_a_ShowDiskRWSpeed));
            }
        }

        private static void ApplyDiskUsage()
        {
            if (_a_BiggerSize)
            {
                Hide_Show_DiskUsage.Hide_Show_DiskUsage_ForBigger(VisibleIf(_a_ShowDiskUsage));
            }
            else
            {
                Hide_Show_DiskUsage.Hide_Show_DiskUsage_ForSmaller(VisibleIf(_a_ShowDiskUsage));
            }
        }

        /// <summary>
        /// Shows one layout and hides the other: grid_Bigger, or the rest of Grid_Whole's gauges
        /// (the network bar, the wait canvases and the update controls keep their own state). The
        /// gauges that are switched off are hidden again on the layout now shown.
        /// </summary>
        internal static void callSet_BiggerSize(bool bigger)
        {
            MainWindow win = GetMainWindow();
            if (win != null)
            {
                // Every child of Grid_Whole not in this array counts as part of the smaller
                // layout; the match is by reference.
                UIElement[] notSmallerGauges = { GridBigger_val, win.NetBar, win.wait1, win.wait2, win.UpdateAvl_MainPage, win.Update_RemindLater, win.Update_Button };
                foreach (UIElement element in WholeGrid_val.Children)
                {
                    if (Array.IndexOf(notSmallerGauges, element) < 0)
                    {
                        // Example: with bigger true, every other child of Grid_Whole is hidden;
                        // with bigger false, all of them are shown, including gauges that are
                        // switched off.
                        element.Visibility = VisibleIf(!bigger);
                    }
                }
                GridBigger_val.Visibility = VisibleIf(bigger);
                // This resizes the window to the layout now shown.
                ShowBigger = bigger;

                // These calls must come after the loop, because the loop has just made
                // switched-off smaller-layout gauges visible again.
                ApplyDiskRW();
                ApplyDiskUsage();
                if (bigger)
                {
                    Hide_Show_BatteryStatus.Hide_Show_BatteryPower_ForBigger(VisibleIf(_a_BatteryMeterVisibility));
                }
                else
                {
                    Hide_Show_BatteryStatus.Hide_Show_BatteryPower_ForSmaller(VisibleIf(_a_BatteryMeterVisibility));
                }
            }
        }

        /// <summary>
        /// Gives the window the full height of the named layout (172 for the smaller one) and undoes
        /// the top-margin shift of Hide_Show_DiskRW's DecreaseWindowSize.
        /// </summary>
        internal static bool ShowBigger
        {
            set
            {
                winInstance.Height = value ? GridBigger_val.Height : 172;
                Thickness margin = WholeGrid_val.Margin;
                // Only the top margin is reset to 0; left, right and bottom are kept.
                WholeGrid_val.Margin = new Thickness(margin.Left, 0, margin.Right, margin.Bottom);
                WindowHeightChanged();
            }
        }

        internal static void callSet_Opacity(short percent)
        {
            // The division by 100.0 gives a fraction: 55 becomes 0.55, whereas the integer
            // division 55 / 100 would give 0.
            winInstance.Opacity = percent / 100.0;
        }

        /// <summary>
        /// Moves the window back onto MainWindow.screenSize when part of it lies outside.
        /// </summary>
        internal static void CheckForValidWindowLocation()
        {
            MainWindow win = GetMainWindow();
            if (win != null)
            {
                System.Drawing.Rectangle screen = MainWindow.screenSize;
                // Example: with a screen from 0 to 1920 and a width of 200, Left 1800 becomes
                // min(1800, 1720) = 1720. If the window is wider than the screen, Max wins and the
                // window sits at screen.Left.
                win.Left = Math.Max(screen.Left, Math.Min(win.Left, screen.Right - win.Width));
                win.Top = Math.Max(screen.Top, Math.Min(win.Top, screen.Bottom - win.Height));
            }
        }

        /// <summary>
        /// A taller window can push its bottom edge off the screen, so the location is checked
        /// again after each height change.
        /// </summary>
        internal static void WindowHeightChanged()
        {
            CheckForValidWindowLocation();
        }
    }
}
