using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennerex.Devices.Modular
{
    /// <summary>
    /// Defines a serial monitor type, which is entirely defined by configuration data read from
    /// a configuration XML blob.
    /// </summary>
    public interface IModularSerialMonitor : IModularConfigurationMonitor
    {
        /// <summary>
        /// Returns an enumerable index into a list of commands to be sent to the file to accept
        /// user configuraiton.  Enumerable in order to allow staged transmission of configuration
        /// data.
        /// </summary>
        /// <returns>An enumerable of Tuples.  Int is the command ID, and byte[] is the command data
        /// to send to the monitor.</returns>
        IEnumerable<Tuple<byte, byte[]>> GetConfigureCommands();

        /// <summary>
        /// Returns an enumerable index into a list of commands to be sent to the monitor for the
        /// purpose of checking its current status.
        /// </summary>
        /// <returns>An enumerable of Tuples.  Byte is the command ID, and byte[] is the command data
        /// to send to the monitor.</returns>
        IEnumerable<Tuple<byte, byte[]>> GetStatusCommands();

        /// <summary>
        /// Commands whose replies go to ProcessReadConfigResponse.
        /// </summary>
        IEnumerable<Tuple<byte, byte[]>> GetReadConfigCommands();

        /// <summary>
        /// Commands whose replies go to ProcessDataDownloadResponse.
        /// </summary>
        IEnumerable<Tuple<byte, byte[]>> GetDataDownloadCommands();

        /// <summary>
        /// Checks the replies to the sent configure commands, one reply per command, and reports
        /// the first kind of failure.
        /// </summary>
        VerifyConfigureStatus VerifyConfigure(string sPrefix, IEnumerable<Tuple<byte, byte[]>> commandList, IEnumerable<byte[]> result);

        /// <summary>
        /// Takes the replies to GetStatusCommands and fills Status.
        /// </summary>
        void ProcessStatusResponse(IEnumerable<byte[]> result);

        void ProcessReadConfigResponse(IEnumerable<byte[]> result);

        void ProcessDataDownloadResponse(IEnumerable<byte[]> result);

        /// <summary>
        /// Tells the transport each command's reply length, wait time and checksum handling.
        /// </summary>
        ICommandTable GetCommandTable();

        /// <summary>
        /// When false, the status commands and Status are not meant to be used.
        /// </summary>
        bool SupportsGetStatus();

        Dictionary<string, object> Status { get; }
    }

    public enum VerifyConfigureStatus
    {
        Success,
        VerificationError,
        InvalidPacketFormat,
        ChecksumError
    }
}
