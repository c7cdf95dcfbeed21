using System;
using System.Collections.Generic;

namespace CPU_Meter_2
{
    class Conversions
    {
        /// <summary>
        /// Lower-case units, smallest first, each 1024 times the one before.
        /// </summary>
        internal static List<string> sizeAr2 = new List<string> { "b", "kb", "mb", "gb", "tb", "pb", "eb" };

        /// <summary>
        /// Returns the largest unit in which the size is at least 1, and puts the size in that unit,
        /// rounded to the given decimals, in fmtSize: 3145728 with 0 decimals gives 3 and "mb".
        /// </summary>
        internal static string FormatSize(Int64 bytes, Int32 decimals, out Double fmtSize)
        {
            Double size = bytes;
            Int32 unit = 0;
            while (size >= 1024 && unit < sizeAr2.Count - 1)
            {
                size /= 1024;
                unit++;
            }
            fmtSize = Math.Round(size, decimals);
            return sizeAr2[unit];
        }
    }
}
