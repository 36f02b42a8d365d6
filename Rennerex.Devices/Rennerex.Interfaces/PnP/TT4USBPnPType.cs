/*
 * Recognises a TT4 USB storage device from WMI data and creates a TT4USBPnPInterface for it. It
 * returns null for any other device or on any exception.
 */
using System;
using System.Linq;
using System.Management;

using Rennerex.Devices;

namespace Rennerex.Interfaces.PnP
{
    public class TT4USBPnPType : RennerexPnPTypeBase, IRennerexPnPType
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public const string DEVICE_ID_PREFIX = "USBSTOR";

        /// <summary>
        /// Either spelling of the product string is accepted, as a substring anywhere in the
        /// DeviceID.
        /// </summary>
        public static readonly string[] DEVICE_ID_SIGNATURES = new string[]
        {
            "VEN_TEMPTALE&PROD_4USB_RENNEREX",
            "VEN_TEMPTALE&PROD_4_USB_RENNEREX",
        };

        public ITemptaleInterfacePnP BuildFromUSB(ManagementBaseObject usbAddedMBO)
        {
            try
            {
                string pnpDeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "PNPDeviceID");
                string caption = ExtractParameterFromUSBMBO(usbAddedMBO, "Caption");
                string deviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "DeviceID");

                // All three properties must be present, and the DeviceID must also begin with
                // USBSTOR. The same signature under any other prefix is rejected.
                if (caption != null && deviceID != null && pnpDeviceID != null &&
                    DEVICE_ID_SIGNATURES.Any(x => deviceID.Contains(x)) && 
                    deviceID.StartsWith(DEVICE_ID_PREFIX))
                {
                    logger.Trace("Adding TT4 USB Device: [" + caption + "]");
                    // The interface is keyed by PNPDeviceID, not by the DeviceID used for
                    // matching.
                    return new TT4USBPnPInterface(pnpDeviceID);
                }
            }
            catch (Exception e)
            {
                logger.Error("TT4USBPnPType::BuildFromUSB() Exception.", e);
            }

            return null;
        }
    }
}
