/*
 * Port-and-drive interface for the TTUltra family: it forwards its USB ID to the base and names
 * its serial and drive interface types, adding no logic of its own.
 */
using Rennerex.Devices;

namespace Rennerex.Interfaces.PnP
{
    public class TTUltraPnPInterface : BasePortAndDrivePnPInterface
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        protected override RennerexInterfaceType SerialPortType { get { return RennerexInterfaceType.USB_TTULTRA_SERIAL; } }
        protected override RennerexInterfaceType DriveType { get { return RennerexInterfaceType.USB_TTULTRA_DRIVE; } }

        #region Constructor

        public TTUltraPnPInterface(string usbID)
            : base(usbID)
        {
        }
        #endregion

    }
}
