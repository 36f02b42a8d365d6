/*
 * Serial side of the TTGeo family: it hands its USB ID to the base class and reports
 * USB_TTGEO_SERIAL as its interface type, adding no logic of its own.
 */
namespace Rennerex.Interfaces.PnP
{
    public class TTGeoSerialPnPInterface : BaseSeparatedPortAndDrivePnPSerialInterface, ITemptaleInterfacePnP
    {
        #region Constructor
        protected override RennerexInterfaceType SerialPortType { get { return RennerexInterfaceType.USB_TTGEO_SERIAL; } }

        public TTGeoSerialPnPInterface(string usbID)
            : base(usbID)
        {
        }
        #endregion
    }
}
