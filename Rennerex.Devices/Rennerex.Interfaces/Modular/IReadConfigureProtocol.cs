/*
 * Declares a protocol capability that reads a monitor's configuration through a TemptaleInterface
 * and returns a status.
 */
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular
{
    internal interface IReadConfigureProtocol : IProtocol
    {
        #region Public Methods

        TemptaleInterface.Status ReadConfigure(TemptaleInterface inf, AbstractTemptale monitorData);

        #endregion Public Methods
    }
}
