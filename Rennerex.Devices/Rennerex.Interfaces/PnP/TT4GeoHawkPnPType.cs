/*
 * Recognises a device by one of two routes when it is plugged in: a serial-function caption, or a
 * mass-storage caption whose parent device is not a generic composite device. Either route also
 * requires the VID and PID taken from the PNPDeviceID to be in the allowed lists. It then yields a
 * TTGeoHawkPnPInterface tagged with the route it came from. Failures while reading WMI data are
 * logged and give null.
 */
using System;
using System.Linq;
using System.Management;

using Rennerex.Devices;
using Rennerex.Interfaces.USB;
using Rennerex.Interfaces.Modular.TTGeoHawk;

namespace Rennerex.Interfaces.PnP
{
    public class TT4GeoHawkPnPType : RennerexPnPTypeBase, IRennerexPnPType
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        private static readonly string[] PNP_VIDS = new string[]
        {
            "217C"
        };

        private static readonly string[] PNP_PIDS = new string[]
        {
            "2012",
            "4020",
            "4021",
        };

        internal const string SERIAL_SIGNATURE = "Greylock Composite Device";
        internal const string MASS_STORAGE_SIGNATURE = "USB Mass Storage Device";
        internal const string COMPOSITE_SIGNATURE = "USB Composite Device";

        /// <summary>
        /// Both the VID and PID terms, taken from the ID with '&amp;' or '\\' as delimiters, must
        /// appear in their lists. Array Contains uses exact ordinal equality, so a lowercase "217c"
        /// would not match.
        /// </summary>
        private static bool VidPidConfirmed(string pnpDeviceID)
        {
            string vid = USBUtil.FindTerm(pnpDeviceID, "VID_", new char[] { '&', '\\' });
            string pid = USBUtil.FindTerm(pnpDeviceID, "PID_", new char[] { '&', '\\' });

            return PNP_VIDS.Contains(vid) && PNP_PIDS.Contains(pid);
        }

        public ITemptaleInterfacePnP BuildFromUSB(ManagementBaseObject usbAddedMBO)
        {
            try
            {
                string pnpDeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "PNPDeviceID");
                string caption = ExtractParameterFromUSBMBO(usbAddedMBO, "Caption");

                if (caption != null && pnpDeviceID != null)
                {
                    // The serial caption only needs to contain its signature, while the
                    // mass-storage caption below must equal its signature exactly.
                    if (caption.Contains(SERIAL_SIGNATURE) && VidPidConfirmed(pnpDeviceID))
                    {
                        logger.Trace("Adding TTGeo Hawk Device (from Serial): [" + caption + "]");

                        return new TTGeoHawkPnPInterface(pnpDeviceID, TTGeoHawkPnPInterface.PnPIDSource.Serial);
                    }
                    else if (caption == MASS_STORAGE_SIGNATURE && VidPidConfirmed(pnpDeviceID))
                    {
                        var parentID = USBUtil.GetParentID(pnpDeviceID);

                        // Without a parent ID there is nothing to inspect, so the device is
                        // skipped.
                        if (!string.IsNullOrEmpty(parentID))
                        {
                            using (var usbMBO = USBUtil.GetManagementObject(parentID))
                            {
                                var hostCaption = ExtractParameterFromUSBMBO(usbMBO, "Caption");

                                // A mass-storage function whose parent is a composite device is
                                // not accepted here. Any exception from the parent lookup is
                                // caught below.
                                if (!hostCaption.Contains(COMPOSITE_SIGNATURE))
                                {
                                    logger.Trace("Adding TTGeo Hawk Device (from Mass Storage): [" + caption + "]");

                                    return new TTGeoHawkPnPInterface(pnpDeviceID, TTGeoHawkPnPInterface.PnPIDSource.MassStorage);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("TT4GeoHawkPnPType::BuildFromUSB() Exception.", e);
            }

            return null;
        }
    }
}
