using System;

namespace CPU_Meter_2
{
    class Versioning
    {
        /// <summary>
        /// Upper when the remote version is newer than the local one, Lower when older, Equal when
        /// the same, ErrorOccured when either is not a version.
        /// </summary>
        internal static WebResultVersion_enum ComapreVersions(string local, string remote)
        {
            Version localVersion;
            Version remoteVersion;
            if (!Version.TryParse(local, out localVersion) || !Version.TryParse(remote, out remoteVersion))
            {
                return WebResultVersion_enum.ErrorOccured;
            }
            int order = remoteVersion.CompareTo(localVersion);
            if (order > 0)
            {
                return WebResultVersion_enum.Upper;
            }
            return order < 0 ? WebResultVersion_enum.Lower : WebResultVersion_enum.Equal;
        }
    }
}
