using System;

namespace Com.MelsaTo.FrameworkCommon.Utility
{
	/// <summary>
	/// Zusammenfassung für OsUtil.
	/// </summary>
    public class OsUtil
    {
        /// <summary>
        /// Überprüft ob OS Windows XP oder Vista
        /// </summary>
        /// <remarks>System.Environment.OSVersion.Version.Major Win XP 5.1, Vista 6.0</remarks>
        /// <returns>True bei Vista</returns>
        public static bool isVista()
        {
            bool ret = false;

            if (System.Environment.OSVersion.Version.Major == 6)  // == 6) ist Vista
            {
                ret = true;
            }
            return ret;
        }
    
	}
}
