/*
 * Locates the serial port and the two mass-storage drives of one composite USB device, starting
 * from either its serial or its storage PnP ID, and exposes each endpoint it finds as a
 * TemptaleInterface. Initialize must run first. It resolves both PnP IDs, fills the port and drive
 * properties, and brackets the work with StartInitialization and EndInitialization, passing
 * whether it succeeded. BuildTemptaleInterfaces then reads those properties and skips any that
 * stayed empty. GetProtocolDefinitions returns the three protocol types to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennerex.Devices;
using System.Management;
using Rennerex.Interfaces.Modular;
using Rennerex.Interfaces.Modular.TTGeoHawk;
using Rennerex.Interfaces.USB;

namespace Rennerex.Interfaces.PnP
{
    public class TTGeoHawkPnPInterface : PnPProtocolInterfaceBase, ITemptaleInterfacePnP
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        #region Properties

        public string SerialPort { get; private set; }
        public string SerialUSBDeviceID { get; private set; }
        public string DataDrive { get; private set; }
        public string DataDriveUSBLocation { get; private set; }
        public string DataDrivePnPLocation { get; private set; }
        public string FirmwareDrive { get; private set; }
        public string FirmwareDriveUSBLocation { get; private set; }
        public string FirmwareDrivePnPLocation { get; private set; }
        public string CustomerDriveUSBLocation { get; private set; }
        public string CustomerDrivePnPLocation { get; private set; }

        /// <summary>
        /// Tells Initialize which of the two PnP IDs USBDeviceID holds.
        /// </summary>
        private PnPIDSource USBIDType { get; set; }

        #endregion

        public enum PnPIDSource { Serial, MassStorage };

        /// <summary>
        /// Only stores the ID and its source; no device lookup happens until Initialize runs.
        /// </summary>
        public TTGeoHawkPnPInterface(string usbID, PnPIDSource usbIDSource)
        {
            this.USBDeviceID = usbID;
            this.USBIDType = usbIDSource;
        }

        /// <summary>
        /// Lazily yields the protocol types in a fixed order: configure, status, download.
        /// </summary>
        protected override IEnumerable<Type> GetProtocolDefinitions()
        {
            yield return typeof(TTGeoHawkConfigureProtocol);
            yield return typeof(TTGeoHawkStatusProtocol);
            yield return typeof(TTGeoHawkDownloadProtocol);
        }

        #region Initialization

        // Call from initialize.
        private void InitializeFindSerialPort(string serialPnP)
        {
            // A null or empty ID, which is what the MassStorage source passes, leaves SerialPort
            // unset, so no serial interface is built later.
            if (!String.IsNullOrEmpty(serialPnP))
                using (ManagementBaseObject MBO = USBUtil.GetManagementObject(serialPnP))
                {
                    string caption = RennerexPnPTypeBase.ExtractParameterFromUSBMBO(MBO, "Caption");
                    // Only a device whose caption contains this text is taken as the serial
                    // function. Otherwise SerialPort and SerialUSBDeviceID stay null.
                    if (caption.Contains("Greylock Composite Device"))
                    {
                        this.SerialUSBDeviceID = serialPnP;
                        this.SerialPort = FindCOMPort(MBO, 5000);
                    }

                } // end using(MBO)
        }

        // Call from initialize.
        private void InitializeFindMassStorage(string storagePnP)
        {
            // An empty ID leaves all six drive properties null.
            if(!String.IsNullOrEmpty(storagePnP))
            {
                string[] childrenIDs = USBUtil.GetChildrenIDs(storagePnP);
                // The storage device must have exactly one child. That child's ID is recorded as
                // the PnP location of both drives.
                if (childrenIDs.Length != 1)
                {
                    throw new Exception("TTGeoHawkPnPInterface::BuildDeviceFromUSB() Incorrect number of children for mass storage device.");
                }
                string siblingID = childrenIDs[0];
                // Asks for two drives under the child. Any other count throws, which Initialize
                // catches, so a partial result assigns no drive at all.
                Rennerex.Interfaces.USB.USBUtil.DriveData[] results = USBUtil.FindDrivesForID(siblingID, 2, new int[] { 1, 1, 0 }, 60000);
                if (results.Length != 2)
                {
                    throw new Exception("TTGeoHawkPnPInterface::BuildDeviceFromUSB() Incorrect number of drives found for device: " + results.Length);
                }
                // Result order decides the roles: index 0 becomes the data drive and index 1 the
                // firmware drive.
                this.DataDrive = results[0].Drive;
                this.DataDriveUSBLocation = results[0].Location;
                this.DataDrivePnPLocation = siblingID;
                this.FirmwareDrive = results[1].Drive;
                this.FirmwareDriveUSBLocation = results[1].Location;
                this.FirmwareDrivePnPLocation = siblingID;
            }
        }

        // Utility function locates the storage USB PnP ID based on the serial PnP ID.
        private static string GetMassStorageFromSerial(string serialPnP)
        {
            // Goes up to the serial device's parent and scans that parent's other children,
            // returning the first whose caption contains the mass-storage text. An exception or no
            // match is logged and returns null, and InitializeFindMassStorage then skips the
            // drives.
            try
            {
                string hubID = USBUtil.GetParentID(serialPnP);
                string[] children = USBUtil.GetChildrenIDs(hubID);
                foreach (string childID in children)
                {
                    // The serial device is itself one of the parent's children, so it is skipped.
                    if (childID == serialPnP) continue;
                    using (ManagementBaseObject MBO = USBUtil.GetManagementObject(childID))
                    {
                        string caption = RennerexPnPTypeBase.ExtractParameterFromUSBMBO(MBO, "Caption");
                        if (caption.Contains("USB Mass Storage Device")) return childID;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("TTGeoHawk could not find mass storage from serial.", ex);
                return null;
            }

            // Reached only when no sibling matched.
            logger.Error("TTGeoHawk could not find mass storage from serial. (0)");
            return null;
        }

        /// <summary>
        /// Errors are logged, not rethrown. EndInitialization always runs from finally, with
        /// success true only when the whole try block completed.
        /// </summary>
        public void Initialize()
        {
            base.StartInitialization();
            bool success = false;

            try
            {
                string serialPnP, storagePnP;
                // A Serial source derives the storage ID from the serial one. A MassStorage source
                // skips the serial lookup, so SerialPort stays null and at most the two drive
                // interfaces can be built.
                switch (this.USBIDType)
                {
                    case PnPIDSource.Serial:
                        serialPnP = USBDeviceID;
                        storagePnP = GetMassStorageFromSerial(USBDeviceID);
                        break;
                    case PnPIDSource.MassStorage:
                        serialPnP = null;
                        storagePnP = USBDeviceID;
                        break;
                    default:
                        throw new Exception("Unknown type of PnPIDSource.");
                }
                InitializeFindSerialPort(serialPnP);
                // The serial port is resolved first, so if the storage step throws, a port already
                // found stays set while failure is still reported.
                InitializeFindMassStorage(storagePnP);

                // "Missing" is logged for any value that was never set; for the drives, only the
                // PnP location is logged.
                string porttext = (String.IsNullOrEmpty(this.SerialPort)) ? "Missing" : this.SerialPort;
                string drivetext = (String.IsNullOrEmpty(this.DataDrivePnPLocation)) ? "Missing" : this.DataDrivePnPLocation;
                logger.Trace("Initialized (TTGeo Hawk). Serial: " + porttext + " Drives: " + drivetext);
                success = true;

            } catch (Exception ex)
            {
                logger.Error("TTGeoHawkPnPInterface initialization error.", ex);
            } finally
            {
                base.EndInitialization(success);
            }
        }
        #endregion

        #region ITemptaleInterfacePnP
        /// <summary>
        /// Yields up to three interfaces, in the order data drive, firmware drive, serial port,
        /// each only if its property was set. Each location joins the USB location (or port) to the
        /// PnP ID with " # ", for example port COM5 and ID X give "COM5 # X".
        /// </summary>
        public IEnumerable<TemptaleInterface> BuildTemptaleInterfaces()
        {
            if(!String.IsNullOrEmpty(this.DataDrive))
            {
                string location = this.DataDriveUSBLocation + " # " + this.DataDrivePnPLocation;
                yield return new TemptaleInterface(DataDrive, location, RennerexInterfaceType.USB_TTGEOHAWK_DATA_DRIVE, false, this);
            }
            if (!String.IsNullOrEmpty(this.FirmwareDrive))
            {
                string location = this.FirmwareDriveUSBLocation + " # " + this.FirmwareDrivePnPLocation;
                yield return new TemptaleInterface(FirmwareDrive, location, RennerexInterfaceType.USB_TTGEOHAWK_FIRMWARE_DRIVE, false, this);
            }
            if (!String.IsNullOrEmpty(this.SerialPort))
            {
                string location = this.SerialPort + " # " + this.SerialUSBDeviceID;
                yield return new TemptaleInterface(SerialPort, location, RennerexInterfaceType.USB_TTGEOHAWK_SERIAL, false, this);
            }
        }

        /// <summary>
        /// Unset values show as empty brackets, because concatenating null in C# gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            return "TTGeoHawk Interface: [" + SerialPort + "][" + DataDrive + "][" + FirmwareDrive + "]";
        }
        #endregion
    }
}
