/*
 * Drive side of the TTGeo family: it hands its USB ID to the base class and reports
 * USB_TTGEO_DRIVE as its interface type, adding no logic of its own.
 */
namespace Rennerex.Interfaces.PnP
{
    public class TTGeoDrivePnPInterface : BaseSeparatedPortAndDrivePnPDriveInterface, ITemptaleInterfacePnP
    {
        #region Constructor
        protected override RennerexInterfaceType DriveType { get { return RennerexInterfaceType.USB_TTGEO_DRIVE; } }

        public TTGeoDrivePnPInterface(string usbID)
            : base(usbID)
        {
        }
        #endregion
    }
}
