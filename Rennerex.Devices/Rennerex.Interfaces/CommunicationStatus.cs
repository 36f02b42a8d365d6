/*
 * Enumerates outcomes of a communication attempt: one success value and ten other values naming
 * distinct failures.
 */
namespace Rennerex.Interfaces
{
    enum CommunicationStatus
    {
        ExecutionSuccessful,
        MonitorUnknownCommand,
        BaudRateError,
        PasswordMismatch,
        MonitorNotResponding,
        InvalidResponse,
        UnknownException,
        NoCommunication,
        MonitorIDError,
        CommandByteMismatch,
        TTRF2CommunicatorInitFailed
    }
}
