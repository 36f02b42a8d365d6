/*
 * Combined serial-port and drive interface for the TTDirect device. The base class does the work;
 * this class only supplies the two interface types it reports.
 */
using Rennerex.Devices;

namespace Rennerex.Interfaces.PnP
{
    public class TTDirectPnPInterface : BasePortAndDrivePnPInterface, ITemptaleInterfacePnP
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        protected override RennerexInterfaceType SerialPortType { get { return RennerexInterfaceType.USB_TTDIRECT_SERIAL; } }
        protected override RennerexInterfaceType DriveType { get { return RennerexInterfaceType.USB_TTDIRECT_DRIVE; } }

        public TTDirectPnPInterface(string usbID) : base(usbID) { }
    }
}
