namespace CPU_Meter_2
{
    /// <summary>
    /// Runs CheckNewVersion from timer_tick: one check at a time, after WaitTicks ticks of waiting,
    /// again after a failure (CheckNewVersion re-arms the wait) and no more after an answer
    /// (CheckNewVersion clears CanEnter).
    /// </summary>
    static class UpdateCheck
    {
        const int WaitTicks = 30;
        internal static bool CanEnter = true;
        internal static bool WaitFor = true;
        internal static int waitApplied = 0;

        // Cleared by CheckNewVersion's download thread.
        static bool _x_Checking = false;
        static readonly object lk_obj = new object();
        internal static bool Checking
        {
            get
            {
                lock (lk_obj)
                {
                    return _x_Checking;
                }
            }
            set
            {
                lock (lk_obj)
                {
                    _x_Checking = value;
                }
            }
        }

        internal static void Check()
        {
            if (Checking || !CanEnter)
            {
                return;
            }
            if (WaitFor)
            {
                waitApplied++;
                if (waitApplied < WaitTicks)
                {
                    return;
                }
                WaitFor = false;
            }
            Checking = true;
            CheckNewVersion.GetUpdateResult();
        }
    }
}
