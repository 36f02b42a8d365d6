/*
 * Supplies the matching strings that BaseSeparatedPortAndDrivePnPType reads through overridden
 * properties for one device family: drive device-ID and caption fragments, plus serial caption,
 * vendor and product IDs. It also overrides the two factory methods, so a matched USB ID becomes
 * either a TTGeoSerialPnPInterface or a TTGeoDrivePnPInterface.
 */
using System.Collections.Generic;
using System.Management;

namespace Rennerex.Interfaces.PnP
{
    /// <summary>
    /// Represents all TT4Geo devices.
    /// </summary>
    public class TT4GeoPnPType : BaseSeparatedPortAndDrivePnPType, IRennerexPnPType
    {
        // Data/Firmware drive identifiers.
        private static readonly string[] DRIVE_DEVICE_ID_SIGNATURES = new string[] { "TTGEO" };
        private static readonly string[] DRIVE_CAPTION_SIGNATURES = new string[] { "TTGeo Rennerex Inc. USB Device" };
        protected override IEnumerable<string> DriveDeviceIDSignatures { get { return DRIVE_DEVICE_ID_SIGNATURES; } }
        protected override IEnumerable<string> DriveCaptionSignatures { get { return DRIVE_CAPTION_SIGNATURES; } }
        // Serial port interface identifiers
        private static readonly string[] SERIAL_CAPTION_SIGNATURES = new string[] { "RENNEREX USB" };
        /// <summary>
        /// Vendor and product IDs are written as bare hex digits. TTUltraPnPType uses the same
        /// vendor 217C, and the two differ only in product ID (2011 here, 4011 there).
        /// </summary>
        private static readonly string[] SERIAL_VIDS = new string[] { "217C" };
        private static readonly string[] SERIAL_PIDS = new string[] { "2011" };
        protected override IEnumerable<string> SerialCaptionSignatures { get { return SERIAL_CAPTION_SIGNATURES; } }
        protected override IEnumerable<string> SerialVIDs { get { return SERIAL_VIDS; } }
        protected override IEnumerable<string> SerialPIDs { get { return SERIAL_PIDS; } }

        /// <summary>
        /// Each call returns a new object and passes the USB ID through unchanged.
        /// </summary>
        public override BaseSeparatedPortAndDrivePnPSerialInterface MakeSerialInterface(string usbID)
        {
            return new TTGeoSerialPnPInterface(usbID);
        }

        /// <summary>
        /// Same pattern as the serial factory, but for the drive side of the device.
        /// </summary>
        public override BaseSeparatedPortAndDrivePnPDriveInterface MakeDriveInterface(string usbID)
        {
            return new TTGeoDrivePnPInterface(usbID);
        }
    }
}
