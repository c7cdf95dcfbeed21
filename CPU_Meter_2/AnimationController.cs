/*
 * Moves the CPU gauge needle from one background thread. Repeater starts that thread at most once
 * at a time. Each cycle it waits the refresh time and calls CPUUsageTimer.Perform, which stores
 * the new reading in newValue and lets OptimizePerformance_onAnimator switch stepping on or off.
 * When stepping is on, ThreadOperation walks currentStatus toward the reading in small timed
 * steps; when it is off, the needle jumps straight there. RotateKey sends every position to the
 * window's dispatcher, and the three locked properties carry state between this thread and the
 * callers that set it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Windows.Media.Effects;
using System.Threading;
using System.Windows.Shell;
using System.Media;
using System.Dynamic;
using System.Reflection;
using System.Management;
using System.Security.AccessControl;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Windows.Media.TextFormatting;
using System.Security.Cryptography;

namespace CPU_Meter_2
{
    class AnimationController
    {
        /// <summary>
        /// oldValue is the last target ThreadOperation accepted, so an unchanged reading starts no
        /// movement; currentStatus is the position the needle was last stepped or jumped to, in
        /// percent.
        /// </summary>
        static double oldValue = 0;
        static double currentStatus = 0;
        /// <summary>
        /// Each flag is kept as a boxed object behind its own lock, so reading one property never
        /// waits on another's lock.
        /// </summary>
        private static object _Running = false;
        private static readonly object lk_obj_1 = new object();
        internal static MainWindow win;
        private static object _CanAnimThreadExecute = true;
        private static readonly object lk_obj_2 = new object();
        private static object _NewValue = 0d;
        private static readonly object lk_obj_3 = new object();
        /// <summary>
        /// Step timing: with 20 ms per step and 2 per step, moving from 10 to 50 takes about 20
        /// steps, roughly 400 ms plus dispatcher time.
        /// </summary>
        static int ThreadSleep = 20;
        static int incDec = 2;


        internal static bool IsAnimThreadRunning
        {
            get
            {
                lock (lk_obj_1)
                {
                    return (bool)_Running;
                }
            }
            set
            {
                lock (lk_obj_1)
                {
                    _Running = value;
                }
            }
        }
        internal static bool CanAnimThreadExecute
        {
            get
            {
                lock (lk_obj_2)
                {
                    return (bool)_CanAnimThreadExecute;
                }
            }

            set
            {
                lock (lk_obj_2)
                {
                    _CanAnimThreadExecute = value;
                    // The log call runs inside the lock, on every assignment that reaches this
                    // setter.
                    Settings.ReportToDebugger("'_CanAnimThreadExecute'=" + value);
                }
            }
        }
        internal static double newValue
        {
            get
            {
                lock (lk_obj_3)
                {
                    return (double)_NewValue;
                }
            }
            set
            {
                lock (lk_obj_3)
                {
                    _NewValue = value;
                }
            }
        }

        /// <summary>
        /// NoAnimation turns stepping off. AutoAdjust turns it on only for a reading below 70 while
        /// the speed unit is not Fast, so a reading of 85 makes the needle jump. Any other mode
        /// turns it on.
        /// </summary>
        internal static void OptimizePerformance_onAnimator()
        {
            if (Settings._a_AppPerformance == Settings.AppPerformance.NoAnimation)
            {
                local_CanAnimThreadExecute = false;
            }
            else if (Settings._a_AppPerformance == Settings.AppPerformance.AutoAdjust)
            {
                if (newValue < 70 && Settings._a_CurrentSpeedUnit != Settings.SpeedUnits.Fast)
                {
                    local_CanAnimThreadExecute = true;
                }
                else
                {
                    local_CanAnimThreadExecute = false;
                }
            }
            else
            { local_CanAnimThreadExecute = true; }
        }
        /// <summary>
        /// Write-only helper that assigns the shared flag only when the value actually changes, so
        /// the logging setter runs only on real switches.
        /// </summary>
        private static bool local_CanAnimThreadExecute
        {
            set
            {
                if (value == false)
                {
                    if (CanAnimThreadExecute)
                    {
                        CanAnimThreadExecute = false;
                    }
                }
                else
                {
                    if (!CanAnimThreadExecute)
                    {
                        CanAnimThreadExecute = true;
                    }
                }
            }
        }
        /// <summary>
        /// A new thread delegate is built on every call, but it is started only when no animator is
        /// marked as running. The flag is set before Start so that a second call finds it set, and
        /// it is cleared again if Start throws.
        /// </summary>
        internal static void Repeater()
        {
            Thread AnimationController = new Thread(delegate()
            {
                try
                {
                    // The loop ends once Settings.RunAllServices turns false; the finally then
                    // clears the running flag so that Repeater can start a new thread.
                    while (Settings.RunAllServices)
                    {
                        Thread.Sleep(Settings._a_RefreshTime);

                        // Any exception from Perform or from the jump branch is swallowed, so one
                        // bad cycle does not end the thread.
                        try
                        {
                            // Perform runs first so that the CanAnimThreadExecute check below sees
                            // the decision made for this cycle's reading.
                            CPUUsageTimer.Perform();

                            if (CanAnimThreadExecute)
                            {
                                try
                                {

                                    ThreadOperation();
                                }
                                catch (Exception ex)
                                {
                                    Settings.ReportToDebugger("Error in Repeater.ThreadOperation() Thread..." + ex.Message);
                                }
                            }
                            else
                            {
                                // The jump is recorded, so when stepping resumes it starts from
                                // this position and a later reading equal to it is not skipped.
                                currentStatus = oldValue = newValue;
                                RotateKey(currentStatus);
                            }
                        }
                        catch (Exception) { }

                    }

                }
                finally
                {
                    Settings.ReportToDebugger("Animator-CPUUsage Thread Stopping...[CPUMeterKey_AnimationController];");
                    IsAnimThreadRunning = false;
                }
            });

            if (IsAnimThreadRunning == false)
            {
                IsAnimThreadRunning = true;
                try
                {
                    AnimationController.Name = "CPUMeterKey_AnimationController";
                    // As a background thread it does not keep the process alive after the
                    // foreground threads end.
                    AnimationController.IsBackground = true;
                    AnimationController.Start();
                    Settings.ReportToDebugger("Entered in AnimationController.Repeater() Thread...");
                }
                catch (Exception)
                {
                    IsAnimThreadRunning = false;
                }
            }
        }

        /// <summary>
        /// The target is copied into oldValue once, and the loops step toward that copy. A reading
        /// that arrives while stepping is picked up on a later cycle, because this call blocks the
        /// Repeater loop until it finishes. Each step rechecks CanAnimThreadExecute, so switching
        /// animation off stops the walk part way.
        /// </summary>
        private static void ThreadOperation()
        {
            if (oldValue != newValue)
            {
                oldValue = newValue;

                if (oldValue > currentStatus)
                {
                    while (currentStatus <= oldValue && CanAnimThreadExecute)
                    {
                        Thread.Sleep(ThreadSleep);
                        RotateKey(currentStatus + incDec);
                        currentStatus += incDec;

                        // Clamp on overshoot: going from 10 to 15 by 2 draws 12, 14 and 16. At 16
                        // currentStatus is set to 15 and redrawn there.
                        if (currentStatus > oldValue)
                        {
                            currentStatus = oldValue;
                            RotateKey(currentStatus);
                            break;
                        }
                    }
                }
                else
                {
                    // Mirror of the rising walk: it steps down by incDec and clamps at the target
                    // if it undershoots.
                    while (currentStatus >= oldValue && CanAnimThreadExecute)
                    {
                        Thread.Sleep(ThreadSleep);
                        RotateKey(currentStatus - incDec);
                        currentStatus -= incDec;

                        if (currentStatus < oldValue)
                        {
                            currentStatus = oldValue;
                            RotateKey(currentStatus);
                            break;
                        }
                    }

                }

            }//'oldValue' is not ! equal to 'newValue'

        }//ThreadOperation(){} method

        /// <summary>
        /// Does nothing while winInstance is null. Invoke waits for the UI thread, so every step
        /// holds the animator until the needle has been drawn.
        /// </summary>
        internal static void RotateKey(double prog)
        {
            if (Settings.winInstance != null)
            {
                Settings.winInstance.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Windows.Forms.MethodInvoker)delegate()
                {
                    if (Settings._a_BiggerSize)
                    {
                        KeyRotaters.Execute_CPU_Bigger(prog);
                    }
                    else
                    {
                        KeyRotaters.Execute_CPU_Smaller(prog);
                    }
                });
            }
        }

    }//class AnimationController
}
