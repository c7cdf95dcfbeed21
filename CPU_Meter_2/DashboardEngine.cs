/*
 * Samples system load for a desktop meter window and pushes the results into its controls.
 * DashbResources holds lazily configured performance counters for total CPU time, disk read and
 * write bytes per second, and processor frequency. It also holds lock-guarded static values that a
 * background sampling thread writes and other code reads. On every tick that thread reads disk
 * speeds and hands them to DiskReadWrite, which moves onto the window's dispatcher, scales each
 * speed with NormalizeIt and rotates a needle. At a slower rate the thread stores a drive-space
 * summary and a RAM percent. Hide_Show_BatteryStatus shows or hides battery images and colours the
 * percent text, with separate control sets for the small and big layouts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing;
using System.Windows.Threading;

namespace CPU_Meter_2
{
    /// <summary>
    /// Mixes static counters and shared values with a few instance members; CPUUsage, NormalizeIt
    /// and battery_percentage need an object, so callers such as DiskReadWrite keep their own
    /// instance.
    /// </summary>
    class DashbResources
    {
        /// <summary>
        /// Retry guard for CPUUsage. A value of 0 allows one counter rebuild after a failure, and 1
        /// means a rebuild has been tried; a successful read sets it back to 0. Being an instance
        /// field, each DashbResources object keeps its own guard while the counter itself is
        /// static.
        /// </summary>
        Int32 once_errorOccured = 0;
        
        /// <summary>
        /// Created unconfigured; Init fills in category, counter and instance names before the
        /// first NextValue call. Static, so every DashbResources instance reads the same counters.
        /// </summary>
        static PerformanceCounter cpuCounter = new PerformanceCounter();
        static PerformanceCounter diskRead = new PerformanceCounter();
        static PerformanceCounter diskWrite = new PerformanceCounter();
        static PerformanceCounter processorFreq = new PerformanceCounter();
        /// <summary>
        /// Set once Init has configured the counters; CPUUsage clears it after replacing cpuCounter
        /// so the new object gets configured. Read and written only through the locked
        /// InitCompleted property.
        /// </summary>
        static Boolean _x_InitCompleted = false;
        /// <summary>
        /// Each shared static value in this class has its own lock object, so a read of one never
        /// waits on a write to another.
        /// </summary>
        static Object lk_obj_21 = new object();
        private static Boolean InitCompleted
        {
            get
            {
                lock (lk_obj_21)
                {
                    return _x_InitCompleted;
                }
            }
            set
            {
                lock (lk_obj_21)
                {
                    _x_InitCompleted = value;
                }
            }
        }
        /// <summary>
        /// Called at the start of every reading, so counters are configured lazily on first use.
        /// Each counter uses the _Total instance, which sums across all processors or physical
        /// disks. Calling it after setup does nothing until InitCompleted is cleared.
        /// </summary>
        static internal void Init()
        {
            if (!InitCompleted)
            {
                cpuCounter.CategoryName = "Processor";
                cpuCounter.CounterName = "% Processor Time";
                cpuCounter.InstanceName = "_Total";

                diskRead.CategoryName = "PhysicalDisk";
                diskRead.CounterName = "Disk Read Bytes/sec";
                diskRead.InstanceName = "_Total";

                diskWrite.CategoryName = "PhysicalDisk";
                diskWrite.CounterName = "Disk Write Bytes/sec";
                diskWrite.InstanceName = "_Total";

                processorFreq.CategoryName = "Processor Information";
                processorFreq.CounterName = "Processor Frequency";
                processorFreq.InstanceName = "_Total";

                InitCompleted = true;
            }
        }
        /// <summary>
        /// Current reading of the Processor Frequency counter, configuring the counters first if
        /// needed; any exception from the counter reaches the caller.
        /// </summary>
        static internal float ProcessorFrequency
        {
            get
            {
                Init();
                return processorFreq.NextValue();
            }
        }
        static Boolean _DontCall_DiskRW_ThreadRunning = false;
        static Object lk_obj_4 = new object();
        static internal Boolean DiskRW_ThreadRunning
        {
            get
            {
                lock (lk_obj_4)
                {
                    return _DontCall_DiskRW_ThreadRunning;
                }
            }
            set
            {
                lock (lk_obj_4)
                {
                    _DontCall_DiskRW_ThreadRunning = value;
                }
            }
        }
        static DashbResources dr2 = new DashbResources();
        /// <summary>
        /// Runs on the sampling thread each tick. Takes a read sample, then a write sample, and
        /// pushes each to DiskReadWrite, which blocks on the UI dispatcher until the gauge is
        /// updated. Does nothing while Settings._a_ShowDiskRWSpeed is off.
        /// </summary>
        static internal void GetDisk_RWSpeed()
        {
            if (Settings._a_ShowDiskRWSpeed)
            {
                try
                {
                    Double fmtSize = 0;
                    Single _fp_originalValue = 0;
                    String ret = getsample_DiskReadWrite(ReadOrWrite.Read, out fmtSize, out _fp_originalValue);
                    DiskReadWrite.SetDiskReadSpeed(ret, fmtSize, _fp_originalValue);


                    ret = getsample_DiskReadWrite(ReadOrWrite.Write, out fmtSize, out _fp_originalValue);
                    DiskReadWrite.SetDiskWriteSpeed(ret, fmtSize, _fp_originalValue);
                }
                catch (Exception err)
                {
                    // When a counter fails, this waits a second before reporting, so a counter
                    // that keeps failing adds an extra second to each loop pass instead of
                    // reporting on every short tick.
                    System.Threading.Thread.Sleep(1000);
                    Settings.ReportToDebugger("Eror in GetDisk_RWSpeed: " + err.Message);
                }
            }
        }
        /// <summary>
        /// Samples the chosen disk counter and formats it through Conversions.FormatSize. The
        /// returned string is passed on as the unit text, fmtSize receives the scaled number, and
        /// OriginalValue receives the raw bytes-per-second sample. The float is truncated to Int64
        /// before formatting.
        /// </summary>
        static private String getsample_DiskReadWrite(ReadOrWrite rw, out Double fmtSize, out Single OriginalValue)
        {
            Init();
            Single val = 0;
            if (rw == ReadOrWrite.Read)
            {
                val = diskRead.NextValue();
            }
            else
            {
                val = diskWrite.NextValue();
            }

            OriginalValue = val;
            return Conversions.FormatSize((Int64)val, 0, out fmtSize);
        }
        internal enum ReadOrWrite {Read, Write};
        /// <summary>
        /// Returns total processor time as a percentage from the shared counter. Because it is a
        /// rate counter, the first NextValue after the counter is created or recreated yields 0.
        /// </summary>
        internal Single CPUUsage()
        {
            try
            {
                Single val = 0;
                Init();
                val = cpuCounter.NextValue();
                once_errorOccured = 0;
                return val;
            }
            catch (Exception err)
            {
                Settings.ReportToDebugger("Error in CPUUsage(): " + err.Message);
                // On the first failure since the last good read, this disposes and replaces the
                // static counter, clears InitCompleted so Init configures the new one, and tries
                // once more. The guard keeps a failing retry from recursing again, and while it is
                // 1 later failures are only reported.
                if (once_errorOccured == 0)
                {
                    once_errorOccured = 1;
                    cpuCounter.Close();
                    cpuCounter.Dispose();
                    cpuCounter = null;
                    cpuCounter = new PerformanceCounter();
                    InitCompleted = false;
                    Init();
                    CPUUsage();
                }
            }
            
            return 0;
        }
        /// <summary>
        /// Drive summary in the form 'percent|text', written by the sampling thread. It holds 0
        /// percent with a waiting message until the first DriveUse result arrives; the getter
        /// returns it through ToString.
        /// </summary>
        static Object _DontCall_DriveUseIs = "0| Working...";
        static Object lk_obj_5 = new object();
        internal static String DriveUseIs
        {
            get
            {
                lock (lk_obj_5)
                {
                    return _DontCall_DriveUseIs.ToString();
                }
            }
            set
            {
                lock (lk_obj_5)
                {
                    _DontCall_DriveUseIs = value;
                }
            }
        }
        /// <summary>
        /// Last RAM usage percent from RAMStatistics. It is boxed as Object but only ever set
        /// through the int property, so the unboxing cast in the getter matches.
        /// </summary>
        static Object _DontCall_RAMUseIs = 0;
        static Object lk_obj_6 = new object();
        static internal int RAMUseIs
        {
            get
            {
                lock (lk_obj_6)
                {
                    return (int)_DontCall_RAMUseIs;
                }
            }
            set
            {
                lock (lk_obj_6)
                {
                    _DontCall_RAMUseIs = value;
                }
            }
        }
        /// <summary>
        /// True while the sampling thread exists. DiskUsed_RAM_DiskRW_Thread checks it to avoid
        /// starting a second loop, and the thread clears it in its finally block when it ends.
        /// </summary>
        static Object _DontCall_RAMDiskUsed_ThraedRunning = false;
        static Object lk_obj_7 = new object();
        static internal Boolean RAMDiskUsed_ThraedRunning
        {
            get
            {
                lock (lk_obj_7)
                {
                    return (Boolean)_DontCall_RAMDiskUsed_ThraedRunning;
                }
            }
            set
            {
                lock (lk_obj_7)
                {
                    _DontCall_RAMDiskUsed_ThraedRunning = value;
                }
            }
        }

        /// <summary>
        /// Milliseconds counted since the last drive and RAM refresh; only the sampling thread
        /// touches it.
        /// </summary>
        static int RefreshTime = 0;

        /// <summary>
        /// Word that starts the text part of the drive error message stored in DriveUseIs, right
        /// after '0|'.
        /// </summary>
        static internal String error_FirstWord = "Error:";
        /// <summary>
        /// Starts the background sampling loop if it is not already running. Each pass sleeps
        /// Settings._a_RefreshTime ms, samples disk speeds, and adds that interval to RefreshTime.
        /// Once RefreshTime reaches DiskUsage_RefreshRate + 1000, it resets and refreshes drive
        /// space and RAM. Example: a refresh time of 1000 and a DiskUsage_RefreshRate of 4000 give
        /// disk speeds every second and drive/RAM on every fifth pass, when the total hits 5000.
        /// </summary>
        static internal void DiskUsed_RAM_DiskRW_Thread()
        {
            if (!RAMDiskUsed_ThraedRunning)
            {
                // Set before the thread starts so a second call during startup sees the loop as
                // running; the catch below clears it again if Start throws.
                RAMDiskUsed_ThraedRunning = true;
                ParameterizedThreadStart prmThread = delegate
                {
                    Settings.ReportToDebugger("Entered in 'DiskUsed_RAM_DiskRW_Thread'.");
                    try
                    {
                        // Settings.RunAllServices is read again on each pass, so clearing it stops
                        // the loop after the current sleep and sampling finish.
                        while (Settings.RunAllServices)
                        {
                            try
                            {
                                Thread.Sleep(Settings._a_RefreshTime);
                            }
                            catch (Exception err)
                            {
                                Settings.ReportToDebugger("Error in DiskUsed_RAM_DiskRW_Thread.Sleep: " + err.Message);
                                // A failed sleep still waits a second, so the loop keeps pausing
                                // before it samples.
                                System.Threading.Thread.Sleep(1000);
                            }
                            GetDisk_RWSpeed();
                            // Adds the configured interval rather than measured time, so time
                            // spent sampling or in the extra error sleep is not counted.
                            RefreshTime += Settings._a_RefreshTime;
                            if (RefreshTime >= Settings.DiskUsage_RefreshRate + 1000)
                            {
                                RefreshTime = 0;
                                try
                                {
                                    // While the drive meter is hidden, DriveUseIs keeps its last
                                    // value, but RAM is still refreshed below.
                                    if (Settings._a_ShowDiskUsage)
                                    {
                                        DriveUseIs = DriveUse();
                                    }
                                }
                                catch (Exception err)
                                {
                                    // The '0|' prefix keeps the same percent|text shape as a
                                    // normal DriveUse result, with the error message as the text.
                                    DriveUseIs = "0|" + error_FirstWord + " App was unable to access drives memory status.\n" +
                                        "You might want to hide 'Drives memory status' meter.\n" +
                                        "Right click on App and uncheck 'Drives memory status' menu.\n\nError detail: " + err.Message;
                                    Settings.ReportToDebugger("Error in DiskUsed_RAM_DiskRW_Thread.DiskUse: " + err.Message);
                                }
                                try
                                {
                                    // A RAM failure is only reported, and RAMUseIs keeps its
                                    // previous value.
                                    RAMUseIs = RAMStatistics.Ram_Use_percent();
                                }
                                catch (Exception err)
                                {
                                    Settings.ReportToDebugger("Error in DiskUsed_RAM_DiskRW_Thread().RAMUse: " + err.Message);
                                }
                            }
                        }
                    }
                    finally
                    {
                        Settings.ReportToDebugger("Thread Stopping... (DiskUsed_RAM_DiskRW_Thread())[" + Thread.CurrentThread.Name);
                        // Cleared on any exit from the loop, so a later call to
                        // DiskUsed_RAM_DiskRW_Thread can start a fresh one.
                        RAMDiskUsed_ThraedRunning = false;
                    }
                    
                };
                Thread td = new Thread(prmThread);
                try
                {
                    td.Name = "DiskUsed_RAM_DiskRW_Thread_";
                    // A background thread does not keep the process alive once the foreground
                    // threads end.
                    td.IsBackground = true;
                    td.Start();
                }
                catch (Exception err)
                {
                    Settings.ReportToDebugger("Error in starting 'Disk Usage Thread'." + err.Message);
                    RAMDiskUsed_ThraedRunning = false;
                }
            }
        }
        /// <summary>
        /// Sums size and free space over ready drives of known type and builds 'usedPercent|text'.
        /// Example: ready fixed drives totalling 500 GB with 200 GB free give (300 * 100) / 500 =
        /// 60. The string then starts '60|Total 2 drives are ready.', followed by per-type counts
        /// and the list of drive names.
        /// </summary>
        static private String DriveUse()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            Int64 free = 0;
            Int64 total = 0;
            Int32 drivecount = 0;
            Int32 errcount = 0;
            Dictionary<DriveType, int> driveTypes = new Dictionary<DriveType, int>();
            driveTypes.Add(DriveType.CDRom, 0);
            driveTypes.Add(DriveType.Fixed, 0);
            driveTypes.Add(DriveType.Network, 0);
            driveTypes.Add(DriveType.NoRootDirectory, 0);
            driveTypes.Add(DriveType.Ram, 0);
            driveTypes.Add(DriveType.Removable, 0);
            driveTypes.Add(DriveType.Unknown, 0);
            String rsrvd = "Disk space reserved by\n'";
            bool firstWord = true;
            // Controls line breaks in the drive-name list. A newline goes before a name when the
            // count of drives already listed exceeds this value, which then grows by 4. Traced:
            // names 1 to 5 share the first line, the sixth starts a new line and raises the limit
            // to 8, and the tenth starts the next, giving four names per line after the first.
            int IgonreStart = 4;
            for (Int32 i = 0; i < drives.Length; i++)
            {
                try
                {
                    DriveInfo drive = drives[i];
                    var d_type = drive.DriveType;
                    // Drives that are not ready, such as an empty optical drive, add neither to
                    // the totals nor to the per-type counts.
                    if (drive.IsReady)
                    {
                        // Unknown-type drives are left out of the totals and the name list but are
                        // still counted in the per-type table below.
                        if (d_type != DriveType.Unknown)
                        {
                            if (drivecount > IgonreStart)
                            {
                                rsrvd += "\n" + drive.Name + " ";
                                IgonreStart += 4;
                            }
                            else
                            {
                                rsrvd += drive.Name + " ";
                            }
                            
                            total += drive.TotalSize;
                            free += drive.TotalFreeSpace;
                            drivecount += 1;
                        }
                        switch (d_type)
                        {
                            case DriveType.CDRom:
                                driveTypes[DriveType.CDRom] = driveTypes[DriveType.CDRom] + 1;
                                break;
                            case DriveType.Fixed:
                                driveTypes[DriveType.Fixed] = driveTypes[DriveType.Fixed] + 1;
                                break;
                            case DriveType.Network:
                                driveTypes[DriveType.Network] = driveTypes[DriveType.Network] + 1;
                                break;
                            case DriveType.NoRootDirectory:
                                driveTypes[DriveType.NoRootDirectory] = driveTypes[DriveType.NoRootDirectory] + 1;
                                break;
                            case DriveType.Ram:
                                driveTypes[DriveType.Ram] = driveTypes[DriveType.Ram] + 1;
                                break;
                            case DriveType.Removable:
                                driveTypes[DriveType.Removable] = driveTypes[DriveType.Removable] + 1;
                                break;
                            case DriveType.Unknown:
                                driveTypes[DriveType.Unknown] = driveTypes[DriveType.Unknown] + 1;
                                break;
                        }
                    }
                }
                catch (Exception err)
                {
                    // A drive that throws while being read is reported and counted in errcount,
                    // and the loop moves on to the next drive. Sizes already added for that drive
                    // stay in the totals.
                    Settings.ReportToDebugger("Error in  DriveUse(): " + err.Message);
                    errcount += 1;
                }
            }
            // drivecount counts only ready drives of known type, and it picks the singular or
            // plural wording here and in the heading.
            if (drivecount > 1)
            {
                rsrvd += "'\ndrives.";
            }
            else
            {
                rsrvd += "'\ndrive.";
            }
            String dType = "\n";
            foreach (var d_kvp in driveTypes)
            {
                 dType += d_kvp.Key + " drives: " + d_kvp.Value + "\n";
            }
            String h = String.Empty;
            if (drivecount > 1)
            {
                h = "Total " + drivecount + " drives are ready";
            }
            else if (drivecount == 1)
            {
                h = "Only " + drivecount + " drive is ready";
            }
            else
            {
                h = "There are no any active drives";
            }

            // Multiplying by 100 before the integer division keeps a whole-number percent;
            // dividing first would truncate 300 / 500 to 0. Math.Min caps the result at 100.
            return (Math.Min((((total - free) * 100) / total), 100)) + "|" + h + ".\n\nDetails:" + dType + "\n" + rsrvd;
        }
        /// <summary>
        /// Chooses a gauge full scale for a disk speed already scaled by FormatSize. It takes the
        /// smallest of 50, 100, 300, 500 or 700 that is at least the truncated speed, or 1024 above
        /// that. It writes the scale label and tooltip, and it returns MaxIs with the truncated
        /// speed in PercentIs; callers compute PercentIs * 100 / MaxIs. Example: 230 in 'kb' gives
        /// MaxIs 300, label '300k' and PercentIs 230, so callers get 76.
        /// </summary>
        internal void NormalizeIt(ReadOrWrite rw, TextBlock txtBlock_MaxUnit, System.Windows.Controls.ToolTip tooltip, Double frmtSize, out Int32 MaxIs, out Int32 PercentIs, String unit)
        {
            String generic = "Speed measure unit: ";
            if (rw == ReadOrWrite.Read)
            {
                generic = "Read speed measure unit: ";
            }
            else
            {
                generic = "Write speed measure unit: ";
            }
            String extra = ".\n\n * where b is Bytes, k is KB, m is MB, g is GB\n, t is TB and so on.";
            // The casts truncate, so 50.9 counts as 50 and stays in the first bucket.
            if ((Int32)frmtSize <= 50)
            {
                MaxIs = 50;
                txtBlock_MaxUnit.Text = "50" + trimUnit(unit);
                tooltip.Content = generic + "  1" + unit + " to 50" + unit + "/s" + extra;
                PercentIs = (Int32)frmtSize;
            }
            else if ((Int32)frmtSize <= 100)
            {
                MaxIs = 100;
                txtBlock_MaxUnit.Text = "100" + trimUnit(unit);
                tooltip.Content = generic + " 1" + unit + " to 100" + unit + "/s" + extra;
                PercentIs = (Int32)frmtSize;
            }
            else if ((Int32)frmtSize <= 300)
            {
                MaxIs = 300;
                txtBlock_MaxUnit.Text = "300" + trimUnit(unit);
                tooltip.Content = generic + "  1" + unit + " to 300" + unit + "/s" + extra;
                PercentIs = (Int32)frmtSize;
            }
            else if ((Int32)frmtSize <= 500)
            {
                MaxIs = 500;
                txtBlock_MaxUnit.Text = "500" + trimUnit(unit);
                tooltip.Content = generic + " 1" + unit + " to 500" + unit + "/s" + extra;
                PercentIs = (Int32)frmtSize;
            }
            else if ((Int32)frmtSize <= 700)
            {
                MaxIs = 700;
                txtBlock_MaxUnit.Text = "700" + trimUnit(unit);
                tooltip.Content = generic + " 1" + unit + " to 700" + unit + "/s" + extra;
                PercentIs = (Int32)frmtSize;
            }
            else
            {
                // Above 700 the scale becomes 1 of the next unit, taken as the entry after the
                // lowercased unit in Conversions.sizeAr2, with MaxIs set to 1024.
                MaxIs = 1024;
                String unitToPost = Conversions.sizeAr2[Conversions.sizeAr2.IndexOf(unit.ToLower()) + 1];
                txtBlock_MaxUnit.Text = "1" + trimUnit(unitToPost);
                tooltip.Content = generic + " 1" + unit + " to 1" + unitToPost + "/s" + extra;
                PercentIs = (Int32)frmtSize;
            }
        }
        /// <summary>
        /// Keeps only the first letter of the unit for the short scale label, so 'kb' becomes 'k'.
        /// </summary>
        private string trimUnit(String unit)
        {
            return unit.Substring(0, 1);
        }

        /// <summary>
        /// One line, ending in a newline, saying whether SystemInformation.Network reports a
        /// network connection; any exception leaves the text empty.
        /// </summary>
        static internal String MoreSystemInfoText
        {
            get
            {
                String txt = String.Empty;
                try
                {
                    if (SystemInformation.Network)
                    {
                        txt += "* Network- Yes";
                    }
                    else
                    {
                        txt += "* Network- No";
                    }
                    txt += "\n";
                }
                catch (Exception)
                {
                }
                return txt;
            }
        }
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern UInt64 GetTickCount64();
        /// <summary>
        /// Formats the time since system start from the kernel tick count; on failure, the partly
        /// built or empty text is returned.
        /// </summary>
        static internal String SystemStartUpTimeText
        {
            get
            {
                String txt = String.Empty;
                TimeSpan ts;
                try
                {
                    // GetTickCount64, unlike the 32-bit Environment.TickCount, does not wrap after
                    // about 24.9 days of uptime. Zero parts are left out except seconds: 90061001
                    // ms shows "1 Day, 01 Hour, 01 Minute, 1 Seconds, 1 Milliseconds".
                    ts = TimeSpan.FromMilliseconds(GetTickCount64());
                    txt += "* System up time:\n";
                    if (ts.Days > 0)
                    {
                        txt += ts.Days;
                        if (ts.Days > 1)
                        {
                            txt += " Days, ";
                        }
                        else
                        {
                            txt += " Day, ";
                        }
                    }
                    // Hours and minutes are zero-padded to two digits; days and seconds are not.
                    if (ts.Hours > 0)
                    {
                        if (ts.Hours > 9)
                        {
                            txt += ts.Hours;
                        }
                        else
                        {
                            txt += "0" + ts.Hours;
                        }

                        if (ts.Hours > 1)
                        {
                            txt += " Hours, ";
                        }
                        else
                        {
                            txt += " Hour, ";
                        }
                    }

                    if (ts.Minutes > 0)
                    {
                        if (ts.Minutes > 9)
                        {
                            txt += ts.Minutes;
                        }
                        else
                        {
                            txt += "0" + ts.Minutes;
                        }

                        if (ts.Minutes > 1)
                        {
                            txt += " Minutes, ";
                        }
                        else
                        {
                            txt += " Minute, ";
                        }
                    }
                    
                    txt += ts.Seconds + " Seconds, " + ts.Milliseconds + " Milliseconds";

                    
                }
                catch (Exception)
                {
                }
                return txt;
            }
        }

        /// <summary>
        /// Captured when the instance is created; battery_percentage reads BatteryLifePercent and
        /// PowerLineStatus from this same object on each call.
        /// </summary>
        PowerStatus power = SystemInformation.PowerStatus;
        /// <summary>
        /// Returns battery charge as a whole percent capped at 100 and reports the power line state
        /// through powerStatus. A reading of 2.55 scales to 255 and is returned as 100. If reading
        /// the percent throws, 0 is returned, and powerStatus is still read because that read sits
        /// outside the try.
        /// </summary>
        internal int battery_percentage(out System.Windows.Forms.PowerLineStatus powerStatus)
        {
            Int32 return_this = 0;
            try
            {
                // BatteryLifePercent is a fraction from 0 to 1, scaled here to a whole percent.
                return_this = (Int32)Math.Round(power.BatteryLifePercent * 100);
            }
            catch (Exception err)
            {
                Settings.ReportToDebugger("Error in battery_percentage(,): " + err.Message);
            }
            powerStatus = power.PowerLineStatus;
            return Math.Min(return_this, 100);
        }
    }
    /// <summary>
    /// Passes readings from the sampling thread to the window. Each Set...Speed call moves onto
    /// win's dispatcher and updates either the small or the big layout's controls.
    /// </summary>
    class DiskReadWrite
    {
        /// <summary>
        /// Own DashbResources instance, used only for NormalizeIt.
        /// </summary>
        static DashbResources dr = new DashbResources();

        /// <summary>
        /// While null, SetDiskReadSpeed and SetDiskWriteSpeed do nothing.
        /// </summary>
        static internal MainWindow win;


        /// <summary>
        /// Small-layout read gauge: the percent of full scale becomes a needle angle of 160 plus
        /// 2.35 degrees per percent. Example: PercentIs 230 on a 300 scale gives 23000 / 300 = 76
        /// in integer math, so the angle is 160 + 178.6 = 338.6; a full gauge reaches 395.
        /// </summary>
        static private void SetDiskRead_DirectThreadCall_Smaller(String txtUnit, Double frmtSize, Single OriginalValue)
        {
            Int32 maxis = 0;
            Int32 percentis = 0;
            dr.NormalizeIt(DashbResources.ReadOrWrite.Read, win.txtBlock_DiskRead_MaxUnit, win.txtBlock_DiskRead_MaxUnit_tooltip, frmtSize,
                out maxis, out percentis, txtUnit.ToLower());
            win.key_DiskRead_rotate.Angle = 160 + (((0.235) * ((percentis * 100) / maxis)) * 10);
        }
        /// <summary>
        /// Small-layout write gauge uses a base of 175 and 2.38 degrees per percent, so 0 percent
        /// is 175 and a full gauge is 413.
        /// </summary>
        static private void SetDiskWrite_DirectThreadCall_Smaller(String txtUnit, Double frmtSize, Single OriginalValue)
        {
            Int32 maxis = 0;
            Int32 percentis = 0;
            dr.NormalizeIt(DashbResources.ReadOrWrite.Write, win.txtBlock_DiskWrite_MaxUnit, win.txtBlock_DiskWrite_MaxUnit_tooltip, frmtSize,
                out maxis, out percentis, txtUnit.ToLower());
            win.key_DiskWrite_Rotate.Angle = 175 + (((0.238) * ((percentis * 100) / maxis)) * 10);
        }
        /// <summary>
        /// Called from the sampling thread. Dispatcher.Invoke runs the update on the UI thread and
        /// blocks until it finishes. Exceptions from the dispatcher or the update are swallowed, so
        /// the sampling loop keeps running.
        /// </summary>
        static internal void SetDiskReadSpeed(String txtUnit, Double frmtSize, Single OriginalValue)
        {
            if (win != null)
            {
                
                if (Settings._a_BiggerSize)
                {
                    try
                    {
                        win.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Windows.Forms.MethodInvoker(delegate()
                        {
                            SetDiskRead_DirectThreadCall_Bigger(txtUnit, frmtSize, OriginalValue);
                        }));
                    }
                    catch (Exception)
                    {
                        
                    }
                }
                else
                {
                    try
                    {
                        win.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Windows.Forms.MethodInvoker(delegate()
                        {
                            SetDiskRead_DirectThreadCall_Smaller(txtUnit, frmtSize, OriginalValue);
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Same dispatch and layout choice as SetDiskReadSpeed, applied to the write gauge.
        /// </summary>
        static internal void SetDiskWriteSpeed(String txtUnit, Double frmtSize, Single OriginalValue)
        {
            if (win != null)
            {
                if (Settings._a_BiggerSize)
                {
                    try
                    {
                        win.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Windows.Forms.MethodInvoker(delegate()
                        {
                            SetDiskWrite_DirectThreadCall_Bigger(txtUnit, frmtSize, OriginalValue);
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    try
                    {
                        win.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Windows.Forms.MethodInvoker(delegate()
                        {
                            SetDiskWrite_DirectThreadCall_Smaller(txtUnit, frmtSize, OriginalValue);
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Big-layout read gauge: it also shows the formatted speed as text and moves that label by
        /// needle position. The angle is 171 + 2.35 per percent, so 76 percent gives 171 + 178.6 =
        /// 349.6.
        /// </summary>
        static private void SetDiskRead_DirectThreadCall_Bigger(String txtUnit, Double frmtSize, Single OriginalValue)
        {
            Int32 maxis = 0;
            Int32 percentis = 0;
            dr.NormalizeIt(DashbResources.ReadOrWrite.Read, win.txtBlock_DiskRead_MaxUnit_1, win.txtBlock_DiskRead_MaxUnit_tooltip_1, frmtSize,
                out maxis, out percentis, txtUnit.ToLower());

            Int32 prcnt = ((percentis * 100) / maxis);
            win.txt_CrntReadSpd_1.Text = frmtSize + txtUnit;

            // The label uses a top margin of 47 below 51 percent and 75 from 51 percent up.
            if (prcnt < 51)
                win.txt_CrntReadSpd_1.Margin = new Thickness(49, 47, 0, 0);
            else
                win.txt_CrntReadSpd_1.Margin = new Thickness(45, 75, 0, 0);
            win.key_DiskRead_rotate_1.Angle = 171 + ((0.235 * prcnt) * 10);

        }
        static private void SetDiskWrite_DirectThreadCall_Bigger(String txtUnit, Double frmtSize, Single OriginalValue)
        {
            Int32 maxis = 0;
            Int32 percentis = 0;
            dr.NormalizeIt(DashbResources.ReadOrWrite.Write, win.txtBlock_DiskWrite_MaxUnit_1, win.txtBlock_DiskWrite_MaxUnit_tooltip_1, frmtSize,
                out maxis, out percentis, txtUnit.ToLower());

            // The write label switches position at 45 percent instead of 51, and the needle uses a
            // base of 181 with 2.42 degrees per percent.
            Int32 prcnt = ((percentis * 100) / maxis);
            win.txt_CrntWriteSpd_1.Text = frmtSize + txtUnit;
            if (prcnt < 45)
                win.txt_CrntWriteSpd_1.Margin = new Thickness(130, 32, 0, 0); 
            else
                win.txt_CrntWriteSpd_1.Margin = new Thickness(125, 60, 0, 0); 
            win.key_DiskWrite_Rotate_1.Angle = 181 + (((0.242) * (prcnt)) * 10);
        }

    }
    /// <summary>
    /// Shows battery state on the window. Each layout has its own copy of the controls, and the big
    /// layout's names end in _1.
    /// </summary>
    class Hide_Show_BatteryStatus
    {
        /// <summary>
        /// An Unknown power line status hides the whole battery group. Otherwise the group is made
        /// visible, the percent text is set in white, and one image is chosen: plugged-in for
        /// Online, on-battery for Offline. Warn runs last, so its colour and low-battery image
        /// override those choices.
        /// </summary>
        static internal void ShowBatteryStatus_Image_ForBigger(System.Windows.Forms.PowerLineStatus status, Int32 percent)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                if (status != System.Windows.Forms.PowerLineStatus.Unknown)
                {
                    // Making the group visible shows all three images, so the branch below has to
                    // hide the two that don't apply.
                    Hide_Show_BatteryPower_ForBigger(Visibility.Visible);

                    win.powerPercent_1.Foreground = System.Windows.Media.Brushes.White;
                    win.powerPercent_1.Text = percent + "%";

                    if (status == System.Windows.Forms.PowerLineStatus.Online)
                    {
                        win.Image_BatteryStatus_OnBattery_1.Visibility = Visibility.Hidden;
                        win.Image_BatteryStatus_LOW_1.Visibility = Visibility.Hidden;
                        win.Image_BatteryStatus_ONLINE_1.Visibility = Visibility.Visible;
                    }
                    else if (status == System.Windows.Forms.PowerLineStatus.Offline)
                    {
                        win.Image_BatteryStatus_OnBattery_1.Visibility = Visibility.Visible;
                        win.Image_BatteryStatus_LOW_1.Visibility = Visibility.Hidden;
                        win.Image_BatteryStatus_ONLINE_1.Visibility = Visibility.Hidden;
                    }
                    Warn(win.powerPercent_1, percent, status, win.Image_BatteryStatus_OnBattery_1, win.Image_BatteryStatus_LOW_1, win.Image_BatteryStatus_ONLINE_1);
                }
                else
                {
                    Hide_Show_BatteryPower_ForBigger(Visibility.Hidden);
                }
            }
        }
        /// <summary>
        /// Small-layout twin of ShowBatteryStatus_Image_ForBigger, working on the controls without
        /// the _1 suffix.
        /// </summary>
        static internal void ShowBatteryStatus_Image_ForSmaller(System.Windows.Forms.PowerLineStatus status, Int32 percent)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                if (status != System.Windows.Forms.PowerLineStatus.Unknown)
                {
                    Hide_Show_BatteryPower_ForSmaller(Visibility.Visible);

                    win.powerPercent.Foreground = System.Windows.Media.Brushes.White;
                    win.powerPercent.Text = percent + "%";

                    if (status == System.Windows.Forms.PowerLineStatus.Online)
                    {
                        win.Image_BatteryStatus_OnBattery.Visibility = Visibility.Hidden;
                        win.Image_BatteryStatus_LOW.Visibility = Visibility.Hidden;
                        win.Image_BatteryStatus_ONLINE.Visibility = Visibility.Visible;
                    }
                    else if (status == System.Windows.Forms.PowerLineStatus.Offline)
                    {
                        win.Image_BatteryStatus_OnBattery.Visibility = Visibility.Visible;
                        win.Image_BatteryStatus_LOW.Visibility = Visibility.Hidden;
                        win.Image_BatteryStatus_ONLINE.Visibility = Visibility.Hidden;
                    }
                    Warn(win.powerPercent, percent, status, win.Image_BatteryStatus_OnBattery, win.Image_BatteryStatus_LOW, win.Image_BatteryStatus_ONLINE);
                }
                else
                {
                    Hide_Show_BatteryPower_ForSmaller(Visibility.Hidden);
                }
            }
        }

        /// <summary>
        /// Colours the percent by level: orange below BatteryTimer.Battery_CriticalLevel, yellow
        /// below 50, white otherwise. Only in the critical band and off line power does it swap the
        /// on-battery image for the low image; when plugged in, the plugged-in image stays.
        /// Example: with a critical level of 20, 15 percent offline shows orange and the low image,
        /// and 35 percent shows yellow.
        /// </summary>
        static private void Warn(TextBlock powerPercent, Int32 percent, System.Windows.Forms.PowerLineStatus status, System.Windows.Controls.Image OnBattery, System.Windows.Controls.Image Low, System.Windows.Controls.Image OnLine)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                if (percent < BatteryTimer.Battery_CriticalLevel)
                {
                    powerPercent.Foreground = System.Windows.Media.Brushes.Orange;
                    if (status != System.Windows.Forms.PowerLineStatus.Online)
                    {
                        OnBattery.Visibility = Visibility.Hidden;
                        Low.Visibility = Visibility.Visible;
                        OnLine.Visibility = Visibility.Hidden;
                    }
                }
                else if (percent < 50)
                {
                    powerPercent.Foreground = System.Windows.Media.Brushes.Yellow;
                }
                else
                {
                    powerPercent.Foreground = System.Windows.Media.Brushes.White;
                }
            }
        }

        /// <summary>
        /// Shows or hides the whole small-layout battery group at once: frame, label, all three
        /// images and the percent text.
        /// </summary>
        static internal void Hide_Show_BatteryPower_ForSmaller(Visibility visi)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                win.rect1.Visibility = visi;
                win.batlab.Visibility = visi;
                win.Image_BatteryStatus_OnBattery.Visibility = visi;
                win.Image_BatteryStatus_LOW.Visibility = visi;
                win.Image_BatteryStatus_ONLINE.Visibility = visi;
                win.powerPercent.Visibility = visi;
            }
        }
        /// <summary>
        /// Big-layout counterpart, acting on the _1 controls.
        /// </summary>
        static internal void Hide_Show_BatteryPower_ForBigger(Visibility visi)
        {
            MainWindow win = Settings.GetMainWindow();
            if (win != null)
            {
                win.rect1_1.Visibility = visi;
                win.batlab_1.Visibility = visi;
                win.Image_BatteryStatus_OnBattery_1.Visibility = visi;
                win.Image_BatteryStatus_LOW_1.Visibility = visi;
                win.Image_BatteryStatus_ONLINE_1.Visibility = visi;
                win.powerPercent_1.Visibility = visi;
            }
        }
    }
}
