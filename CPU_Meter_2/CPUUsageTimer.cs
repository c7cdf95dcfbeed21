/*
 * Takes a CPU usage reading capped at 100 and writes it as a percentage on the UI thread. It also
 * builds a tooltip showing the processor count and start-up text, then gives the value to
 * AnimationController and asks it to reconsider animation. In the bigger layout each refresh also
 * updates the processor frequency text. A frequency below 1 counts as an error, and after more
 * than 15 such readings the frequency text is hidden and no further lookups are made.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace CPU_Meter_2
{
    class CPUUsageTimer
    {
        static DashbResources dr = new DashbResources();
        static MethodInvoker q;
        /// <summary>
        /// Bad frequency readings are counted across calls; a good reading does not reset the
        /// count, so 16 bad readings spread over time also stop the checks.
        /// </summary>
        static int ProcessorFrequency_Error = 0;
        static bool CanCheckAgain = true;

        internal static void SetProcessorFrequency()
        {
            try
            {
                if (CanCheckAgain)
                {
                    float frequency = DashbResources.ProcessorFrequency;
                    if (frequency < 1)
                    {
                        ProcessorFrequency_Error++;
                        if (ProcessorFrequency_Error > 15) { CanCheckAgain = false; ProcessorFrequency_Error = 0; Hide_ProcFreqControl(); }
                        return;
                    }
                    // The frequency is divided by 1000 and labelled GHz, so it is treated as
                    // megahertz: 2400 becomes 2.4 GHz, and a quotient of 1000 or more is divided
                    // again and labelled THz.
                    float valu = frequency / 1000;

                    Settings.winInstance.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (MethodInvoker)delegate()
                    {
                        if (valu < 1000)
                        {
                            NormalizeCPUFreq(valu, "GHz");
                        }
                        else
                        {
                            NormalizeCPUFreq((valu / 1000), "THz");
                        }
                        Settings.winInstance.txtBlock_cpuUse_ProcessorFreq.Visibility = System.Windows.Visibility.Visible;
                    });
                }
            }
            catch (Exception ex)
            {
                Settings.ReportToDebugger("Error in SetProcessorFrequency():" + ex.Message);
                Hide_ProcFreqControl();
            }
        }
        private static void Hide_ProcFreqControl()
        {
            try
            {
                Settings.winInstance.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (MethodInvoker)delegate()
                {
                    Settings.winInstance.txtBlock_cpuUse_ProcessorFreq.Visibility = System.Windows.Visibility.Hidden;
                });
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Sets the text directly, so it must run on the UI thread. Values above 99 are shown
        /// whole, values above 9 with one decimal and no space (12.36 gives "12.4GHz"), and
        /// anything else with two decimals and a space (2.394 gives "2.39 GHz").
        /// </summary>
        private static void NormalizeCPUFreq(float valu, string unit)
        {
            if (valu > 99)
            {
                Settings.winInstance.txtBlock_cpuUse_ProcessorFreq.Text = (int)valu + "" + unit;
            }
            else if (valu > 9)
            {
                Settings.winInstance.txtBlock_cpuUse_ProcessorFreq.Text = Math.Round(valu, 1) + "" + unit;
            }
            else
            {
                Settings.winInstance.txtBlock_cpuUse_ProcessorFreq.Text = Math.Round(valu, 2) + " " + unit;
            }
        }

        internal static void Perform()
        {
            // The cast drops the fraction and Math.Min caps the result, so 99.8 becomes 99 and any
            // value over 100 becomes 100.
            int num = Math.Min((int)dr.CPUUsage(), 100);
            if (Settings.winInstance != null)
            {
                Settings.winInstance.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (MethodInvoker)delegate()
                {
                    if (Settings._a_BiggerSize)
                    {
                        Settings.winInstance.txtBlock_cpuUse_1.Text = num + "%";
                        SetProcessorFrequency();
                    }
                    else
                    {
                        Settings.winInstance.txtBlock_cpuUse.Text = num + "%";
                    }

                    //cpu-tooltip------
                    int processors = Environment.ProcessorCount;
                    // Singular for one processor, plural otherwise.
                    string proc = processors + " Processor";
                    if (processors > 1)
                    { proc = processors + " Processors"; }

                    Settings.winInstance.CPUUsage_tooltip.Content = "CPU Usage - " + proc + "\n\n" + DashbResources.SystemStartUpTimeText;
                    // The bigger layout's tooltip is given the same content as the smaller one's.
                    Settings.winInstance.CPUUsage_tooltip_1.Content = Settings.winInstance.CPUUsage_tooltip.Content;
                });

                // newValue is set after Invoke returns, and the animator decision that follows
                // uses this same reading.
                AnimationController.newValue = num;
                AnimationController.OptimizePerformance_onAnimator();
            }
        }

    }
}
