using System;
using System.Collections.Generic;

namespace Rennerex.Devices.Modular
{
    /// <summary>
    /// Indicates that the monitor implementing this intefrace wishes to provide the log subsystem with
    /// ready made log records.
    /// </summary>
    public interface IProvidesLogs
    {
        /// <summary>
        /// Replies to these commands are passed, in order, to ProcessLogDownloadResponse.
        /// </summary>
        IEnumerable<Tuple<byte, byte[]>> GetLogDownloadCommands();

        void ProcessLogDownloadResponse(IEnumerable<byte[]> result);
    }
}
