using Microsoft.VisualBasic.Devices;

namespace CPU_Meter_2
{
    class RAMStatistics
    {
        /// <summary>
        /// Percent of physical memory in use, in whole percent.
        /// </summary>
        internal static int Ram_Use_percent()
        {
            ComputerInfo info = new ComputerInfo();
            ulong total = info.TotalPhysicalMemory;
            return (int)((total - info.AvailablePhysicalMemory) * 100 / total);
        }
    }
}
