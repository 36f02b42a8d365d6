/*
 * Declares a protocol capability to download from a monitor through a TemptaleInterface, returning
 * a status.
 */
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular
{
    internal interface IDownloadProtocol : IProtocol
    {
        #region Public Methods

        TemptaleInterface.Status Download(TemptaleInterface inf, AbstractTemptale monitorData);

        #endregion Public Methods
    }
}
