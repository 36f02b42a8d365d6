/*
 * Configures the split port-and-drive base type for the TT4MA family. It supplies the drive and
 * serial signature lists and the VID/PID lists through overrides, and its two factory methods
 * choose the TT4MA serial and drive interface classes.
 */
using System.Collections.Generic;

namespace Rennerex.Interfaces.PnP
{
    public class TT4MAUSBPnPType : BaseSeparatedPortAndDrivePnPType, IRennerexPnPType
    {
        private static readonly string[] DRIVE_DEVICE_ID_SIGNATURES = new string[]
        {
            "TT4USBMA"
        };

        private static readonly string[] DRIVE_CAPTION_SIGNATURES = new string[]
        {
            "TT4USB MultiAlarm"
        };

        private static readonly string[] SERIAL_CAPTION_SIGNATURES = new string[]
        {
            "RENNEREX USB"
        };

        private static readonly string[] SERIAL_VIDS = new string[]
        {
            "10C4"
        };

        /// <summary>
        /// Both product IDs are accepted under the one vendor ID listed above.
        /// </summary>
        private static readonly string[] SERIAL_PIDS = new string[]
        {
            "2001", 
            "2002"  
        };

        protected override IEnumerable<string> DriveDeviceIDSignatures { get { return DRIVE_DEVICE_ID_SIGNATURES; } }
        protected override IEnumerable<string> DriveCaptionSignatures { get { return DRIVE_CAPTION_SIGNATURES; } }

        protected override IEnumerable<string> SerialCaptionSignatures { get { return SERIAL_CAPTION_SIGNATURES; } }
        protected override IEnumerable<string> SerialVIDs { get { return SERIAL_VIDS; } }
        protected override IEnumerable<string> SerialPIDs { get { return SERIAL_PIDS; } }

        /// <summary>
        /// Each factory passes the USB ID straight to the constructor of the matching TT4MA class.
        /// </summary>
        public override BaseSeparatedPortAndDrivePnPSerialInterface MakeSerialInterface(string usbID)
        {
            return new TT4MAUSBSerialPnPInterface(usbID);
        }

        public override BaseSeparatedPortAndDrivePnPDriveInterface MakeDriveInterface(string usbID)
        {
            return new TT4MAUSBDrivePnPInterface(usbID);
        }
    }
}
