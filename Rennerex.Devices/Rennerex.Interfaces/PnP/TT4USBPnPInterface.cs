/*
 * Represents a TT4 USB device that appears as a drive. Initialize finds its parent USB ID and the
 * single drive and location found for it. BuildTemptaleInterfaces exposes that drive as one
 * USB_TT4 interface, and GetProtocolDefinitions lists the configure, status and download protocol
 * types. Initialize has to succeed first, or the interface is built from null fields.
 */
using System;
using System.Collections.Generic;

using Rennerex.Devices;
using Rennerex.Interfaces.USB;
using Rennerex.Interfaces.Modular.TT4USB;

namespace Rennerex.Interfaces.PnP
{
    public class TT4USBPnPInterface : PnPProtocolInterfaceBase, ITemptaleInterfacePnP
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public string Drive { get; private set; }
        public string DriveUSBID { get; private set; }

        public string DriveUSBLocation { get; private set; }

        public TT4USBPnPInterface(string usbID)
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
                var drives = USBUtil.FindDrivesForID(USBDeviceID, 1, 1, 60000);

                // Anything other than exactly one drive, including none, counts as a failure. The
                // exception is logged below and success stays false.
                if (drives.Length != 1)
                    throw new Exception("TT4USBPnPInterface::BuildDeviceFromUSB() Incorrect number of drives found for device: " + drives.Length);
                
                Drive = drives[0].Drive;
                DriveUSBLocation = drives[0].Location;

                logger.Trace("Initialized (TT4 USB): " + Drive + " USB: " + USBDeviceID);

                success = true;
            }
            catch (Exception e)
            {
                logger.Error("TT4USBPnPInterface initialization error.", e);
            }
            finally
            {
                EndInitialization(success);
            }
        }

        public IEnumerable<TemptaleInterface> BuildTemptaleInterfaces()
        {
            // Because this is an iterator, the fields are read when the sequence is enumerated.
            // Null parts concatenate as empty text, which gives " # " plus the ID.
            var friendlyName = DriveUSBLocation + " # " + USBDeviceID;

            yield return new TemptaleInterface(Drive, friendlyName, RennerexInterfaceType.USB_TT4, false, this);
        }

        protected override IEnumerable<Type> GetProtocolDefinitions()
        {
            yield return typeof(TT4USBConfigureProtocol);
            yield return typeof(TT4USBStatusProtocol); 
            yield return typeof(TT4USBDownloadProtocol);
        }
    }
}
