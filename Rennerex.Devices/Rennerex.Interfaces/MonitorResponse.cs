/*
 * Maps numeric monitor response codes to named states; the values are not contiguous.
 */
namespace Rennerex.Interfaces
{
    enum MonitorResponse
    {
        ExecutionSuccessful = 0,
        Sleeping = 1,
        StartupDelay = 2,
        UnknownCommand = 2,
        Stopped = 4,
        InitializationFailed = 7
    }
}
