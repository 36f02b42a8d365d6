/*
 * Recognises a USB device that shows up as both a serial port and a disk drive, and turns it into
 * two interfaces. BasePortAndDrivePnPType.BuildFromUSB checks an arrival event's caption and
 * VID/PID against the values a subclass supplies, and passes a matching PNPDeviceID to the
 * subclass's MakeInterface. On the resulting interface, Initialize reads the COM port from the
 * device's own management object and finds the drive below a sibling node in the USB tree.
 * BuildTemptaleInterfaces then yields one serial interface and one drive interface from what
 * Initialize stored, so it must run after Initialize or the port and drive values are still null.
 */
using Rennerex.Devices;
using Rennerex.Interfaces.USB;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Management;
using System.Diagnostics;
using System.Linq;

namespace Rennerex.Interfaces.PnP
{
    public abstract class BasePortAndDrivePnPType : RennerexPnPTypeBase, IRennerexPnPType
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();
        public abstract string VID { get; }
        public abstract string PID { get; }
        public abstract string PortSignature { get; }

        public abstract BasePortAndDrivePnPInterface MakeInterface(string usbID);

        public ITemptaleInterfacePnP BuildFromUSB(System.Management.ManagementBaseObject usbAddedMBO)
        {
            try
            {
                var PNPDeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "PNPDeviceID");
                var Caption = ExtractParameterFromUSBMBO(usbAddedMBO, "Caption");
                // The null checks come before Contains so an event without a caption or device ID
                // is rejected without throwing.
                if (Caption != null
                    && PNPDeviceID != null
                    && Caption.Contains(PortSignature))
                {
                    // FindTerm takes the text after "VID_" up to the next '&' or '\', so
                    // "USB\VID_1234&PID_5678\ABC" yields "1234" here and "5678" for the PID.
                    string vid = USBUtil.FindTerm(PNPDeviceID, "VID_", "&\\".ToCharArray());
                    string pid = USBUtil.FindTerm(PNPDeviceID, "PID_", "&\\".ToCharArray());

                    // This is an exact, case-sensitive string comparison. An ID without the term
                    // yields "" and fails unless the subclass's value is also "".
                    if (vid == VID && pid == PID)
                    {
                        logger.Trace("Adding Port and Drive Device: [" + Caption + "]");
                        return MakeInterface(PNPDeviceID);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception is logged and treated like a non-matching device, so the caller
                // gets null in both cases.
                logger.Error("BasePortAndDrivePnPType::BuildFromUSB() Exception.", ex);
            }
            return null;
        }
    }

    public abstract class BasePortAndDrivePnPInterface : PnPInterfaceBase, ITemptaleInterfacePnP, USB.IUSBListenerDevice
    {
        protected abstract RennerexInterfaceType SerialPortType { get; }
        protected abstract RennerexInterfaceType DriveType { get; }

        public string SerialPort { get; private set; }
        public string Drive { get; private set; }
        public string DriveUSBID { get; private set; }
        public string DriveUSBLocation { get; private set; }

        public BasePortAndDrivePnPInterface(string usbID)
        {
            USBDeviceID = usbID;
        }

        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public void Initialize()
        {
            StartInitialization();

            bool success = false;
            try
            {
                // The management object is disposed as soon as the COM port has been read from it.
                using (ManagementBaseObject mbo = GetManagementObject(5000))
                {
                    if (mbo == null)
                    {
                        throw new System.Exception("BasePortAndDrivePnPInterface cannot find ManagementObject.");
                    }
                    SerialPort = FindCOMPort(mbo, 5000);
                }

                // Drive is child device
                string parentId = USBUtil.GetParentID(USBDeviceID);
                var getSiblingIds = USBUtil.GetChildrenIDs(parentId);
                // The parent is expected to have at least two children, and whichever of the first
                // two is not this device is taken as the drive's branch. With fewer children, the
                // indexing throws and the catch below ends initialization as unsuccessful.
                string targetId = (getSiblingIds[0] == USBDeviceID) ? getSiblingIds[1] : getSiblingIds[0];
                var relativeDriveIDs = USBUtil.GetChildrenIDs(targetId);
                // The first child of that sibling is treated as the disk whose drive letter is
                // wanted.
                DriveUSBID = relativeDriveIDs[0];

                // Waits up to 60 seconds for one partition carrying one drive letter. Fewer or
                // more letters fail the check below.
                var driveData = USBUtil.FindDrivesForID(DriveUSBID, 1, 1, 60000);
                if (driveData.Length != 1)
                {
                    throw new System.Exception("BasePortAndDrivePnPInterface::BuildDeviceFromUSB() Incorrect number of drives found for device: " + driveData.Length);
                }

                Drive = driveData[0].Drive;
                DriveUSBLocation = driveData[0].Location;

                logger.Trace("Initialized (Port and Drive): " + SerialPort
                    + " Drive: " + Drive
                    + " USB: " + USBDeviceID);

                success = true;

            }
            catch (System.Exception e)
            {
                logger.Error("BasePortAndDrivePnPInterface initialization error.", e);
            }
            finally
            {
                // Runs in finally so EndInitialization is told the outcome even when a step above
                // threw.
                EndInitialization(success);
            }
        }

        public IEnumerable<TemptaleInterface> BuildTemptaleInterfaces()
        {
            // The serial description pairs the COM port with this device's USB ID. The drive
            // description pairs the disk's WMI DeviceID with the drive's USB ID.
            string serialInterfaceStr = SerialPort + " # " + USBDeviceID;
            yield return new TemptaleInterface(SerialPort, serialInterfaceStr, SerialPortType, false, this);

            string diskInterfaceStr = DriveUSBLocation + " # " + DriveUSBID;
            yield return new TemptaleInterface(Drive, diskInterfaceStr, DriveType, false, this);
        }
    }
}
