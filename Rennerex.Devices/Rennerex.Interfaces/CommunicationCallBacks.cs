/*
 * Declares an internal parameterless callback delegate with no return value.
 */
using Rennerex.Devices;

namespace Rennerex.Interfaces
{
    internal delegate void SerialCommunicatorFinished();
}
