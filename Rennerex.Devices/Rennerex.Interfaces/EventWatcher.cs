/*
 * Keeps a static Stop that only forwards to TemptaleInterfaceCollector.Instance.Shutdown and is
 * marked obsolete in favour of that call.
 */
using System;
using System.Management;
using Rennerex.Devices.Properties;

namespace Rennerex.Interfaces
{
    class EventWatcher
    {
        #region Public Methods
        [Obsolete("Stop() is deprecated, please use TemptaleInterfaceCollector.Instance.Shutdown() instead")]
        public static void Stop()
        {
            TemptaleInterfaceCollector.Instance.Shutdown();
        }
        #endregion
    }
}
