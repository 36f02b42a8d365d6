using System;

namespace Rennerex.Interfaces.Modular
{
    /// <summary>
    /// This interface is used to allow modules to report which protocols they can provide.
    /// </summary>
    public interface IProvidesProtocols
    {
        /// <summary>
        /// protocolType is an interface type such as typeof(IDownloadProtocol); callers cast the
        /// IProtocol result to it.
        /// </summary>
        IProtocol GetProtocol(Type protocolType);
    }
}
