/*
 * Declares a protocol capability to configure a monitor through a TemptaleInterface, with an
 * optional program type and string key/value settings, returning a status.
 */
using Rennerex.Devices;

namespace Rennerex.Interfaces.Modular
{
    internal interface IConfigureProtocol : IProtocol
    {
        #region Public Methods

        TemptaleInterface.Status Configure(TemptaleInterface inf, AbstractTemptale monitorData, DeviceProgramType? programType, System.Collections.Generic.Dictionary<string, string> configProperties);

        #endregion Public Methods
    }
}
