using System.Management;

namespace Rennerex.Interfaces.PnP
{
    /// <summary>
    /// Implement this interface to add support for a new Rennerex USB Temptale Interface.
    /// </summary>
    public interface IRennerexPnPType
    {
        /// <summary>
        /// This method factory constructs an ITemptaleInterfacePnP implementation from a USB ManagementBaseObject
        /// </summary>
        /// <param name="usbAddedMBO">The ManagementBaseObject that Windows provided representing the USB device</param>
        /// <returns>The ITemptaleInterfacePnP implementation for the Rennerex.Interfaces framework to use.</returns>
        ITemptaleInterfacePnP BuildFromUSB(ManagementBaseObject usbAddedMBO);

        /// <summary>
        /// The priority of this Rennerex USB interface type, for when multiple types are detected in the USB
        /// tree. Generally this is useful when one interface type is a "superset" of another. If we detect two types
        /// on the same device (say T10, which is an Alerton that presents itself as a Vaxalert), the higher priority
        /// type "wins" and is the type used.
        /// </summary>
        int Priority { get; }
    }

    /// <summary>
    /// The status update handler
    /// </summary>
    /// <param name="sender">The interface</param>
    public delegate void InitHandler(object sender);
}
