/*
 * Serial-side interface for the TT4MA device; it only fixes the interface type that the base class
 * reports.
 */
namespace Rennerex.Interfaces.PnP
{
    public class TT4MAUSBSerialPnPInterface : BaseSeparatedPortAndDrivePnPSerialInterface, ITemptaleInterfacePnP
    {
        protected override RennerexInterfaceType SerialPortType { get { return RennerexInterfaceType.USB_TT4MA_SERIAL; } }

        public TT4MAUSBSerialPnPInterface(string usbID) : base(usbID) { }
    }
}
