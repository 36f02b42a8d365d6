/*
 * Represents the drive half of a USB device whose serial port and mass-storage drive are
 * enumerated separately, with the concrete subclass supplying the interface type. Initialize
 * records the parent USB ID, then looks up the drive letter and USB location for the device ID
 * given to the constructor. It reports the outcome through the base class's initialization events,
 * and BuildTemptaleInterfaces turns those results into a single interface entry.
 */
namespace Rennerex.Interfaces.PnP
{
    using System;
    using System.Collections.Generic;

    using Rennerex.Devices;
    using Rennerex.Interfaces.USB;

    public abstract class BaseSeparatedPortAndDrivePnPDriveInterface : PnPInterfaceBase, ITemptaleInterfacePnP, IUSBListenerDevice
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        protected abstract RennerexInterfaceType DriveType { get; }

        #region Variables

        public string Drive { get; private set; }

        public string DriveUSBID { get; private set; }

        public string DriveUSBLocation { get; private set; }

        #endregion

        public BaseSeparatedPortAndDrivePnPDriveInterface(string usbID)
        {
            USBDeviceID = usbID;
        }

        public void Initialize()
        {
            StartInitialization();

            bool success = false;

            try
            {
                DriveUSBID = USBUtil.GetParentID(USBDeviceID);

                // Exactly one drive must match. Zero or several count as a failure, which the
                // catch below logs rather than rethrows.
                var drives = USBUtil.FindDrivesForID(USBDeviceID, 1, 1, 60000);

                if (drives.Length != 1) { throw new Exception("BaseSeparatedPortAndDrivePnPDriveInterface::BuildDeviceFromUSB() Incorrect number of drives found for device: " + drives.Length); }

                Drive = drives[0].Drive;
                DriveUSBLocation = drives[0].Location;

                logger.Trace("Initialized (Separated Drive): " + this.Drive + " USB: " + USBDeviceID);

                success = true;
            }
            catch (Exception err)
            {
                logger.Error("BaseSeparatedPortAndDrivePnPDriveInterface initialization error.", err);
            }
            finally
            {
                // This sits in finally, so OnInitComplete fires once whether the lookup worked or
                // not, and InitSucceeded is set to match.
                this.EndInitialization(success);
            }
        }

        public IEnumerable<TemptaleInterface> BuildTemptaleInterfaces()
        {
            // Before a successful Initialize, Drive and DriveUSBLocation are null, so the caption
            // reduces to " # " followed by the device ID.
            string locationStr = DriveUSBLocation + " # " + this.USBDeviceID;
            yield return new TemptaleInterface(Drive, locationStr, this.DriveType, false, this);
        }
    }
}
