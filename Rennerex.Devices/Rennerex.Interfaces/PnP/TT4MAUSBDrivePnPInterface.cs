/*
 * Drive-side interface for the TT4MA device; it only fixes the interface type that the base class
 * reports.
 */
namespace Rennerex.Interfaces.PnP
{
    public class TT4MAUSBDrivePnPInterface : BaseSeparatedPortAndDrivePnPDriveInterface, ITemptaleInterfacePnP
    {
        protected override RennerexInterfaceType DriveType { get { return RennerexInterfaceType.USB_TT4MA_DRIVE; } }

        public TT4MAUSBDrivePnPInterface(string usbID) : base(usbID) { }
    }
}
