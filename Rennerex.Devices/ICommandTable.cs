using System.Linq;

namespace Rennerex.Devices
{
    /// <summary>
    /// Interface for define a command table.  Contains information about each command.
    /// </summary>
    public interface ICommandTable
    {
        /// <summary>
        /// Tells if the command is a repeated one.
        /// </summary>
        /// <param name="command">Command ID.</param>
        /// <returns>True if repeated.</returns>
        bool IsRepeatedCommand(byte command);

        /// <summary>
        /// Determines how many bytes the command expects to be returned from the serial port.
        /// </summary>
        /// <param name="command">Command ID.</param>
        /// <returns>The expected number of bytes returned.</returns>
        int ExpectedBytesReturned(byte command);

        /// <summary>
        /// Tells how long to wait for the command to complete.
        /// </summary>
        /// <param name="command">Command ID.</param>
        /// <returns>The number of MS to wait.</returns>
        int WaitTime(byte command);

        /// <summary>
        /// Tells if the command resets the serial port on the termal recorder.
        /// </summary>
        /// <param name="command">Command ID.</param>
        /// <returns>True if the command resets.</returns>
        bool IsResetCommand(byte command);

        /// <summary>
        /// Tells if the result of the command contains a valid checksum byte.
        /// </summary>
        /// <param name="command">The command ID.</param>
        /// <returns>True if the result contains a valid checksum byte.</returns>
        bool HasKnownChecksumByte(byte command);
    }
}
