/*
 * Turns a percentage into needle angles for the two CPU gauges and sets them on the window's
 * dispatcher. The bigger gauge uses -123 + 2.45 × num, so 0 gives -123° and 100 gives 122°. The
 * smaller gauge uses -119 + 2.32 × value, so 0 gives -119° and 100 gives 113°. Any exception is
 * swallowed, including the one thrown when win has not been assigned.
 */
using System;
using System.Windows.Forms;

namespace CPU_Meter_2
{
    class KeyRotaters
    {
        internal static MainWindow win;
        internal static void Execute_CPU_Bigger(double num)
        {
                try
                {
                    win.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (MethodInvoker)delegate()
                    {
                        win.key_cpu_rotate_1.Angle = -123 + ((0.245 * num) * 10);
                    });
                }
                catch (Exception) { }
        }

        internal static void Execute_CPU_Smaller(double value)
        {
            try
            {
                win.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (MethodInvoker)delegate()
                {
                    win.key_cpu_rotate.Angle = -119 + ((0.232 * value) * 10);
                });
            }
            catch (Exception)
            { }
        }
    }
}
