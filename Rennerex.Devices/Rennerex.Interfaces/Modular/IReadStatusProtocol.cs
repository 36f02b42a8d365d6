/*
 * Declares a protocol capability that reads a monitor's status through a TemptaleInterface and
 * returns the outcome.
 */
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular
{
    internal interface IReadStatusProtocol : IProtocol
    {
        #region Public Methods

        TemptaleInterface.Status ReadStatus(TemptaleInterface inf, AbstractTemptale monitorData);

        #endregion Public Methods
    }
}
