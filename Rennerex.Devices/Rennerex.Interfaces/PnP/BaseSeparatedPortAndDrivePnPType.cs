/*
 * Classifies a USB arrival event as either the serial half or the drive half of a device whose two
 * functions appear as separate PnP entities. The serial test runs first and needs a caption
 * signature plus a listed VID and a listed PID. If it fails, a caption signature alone selects the
 * drive factory. Subclasses supply the signature lists and both factories. Null is returned when
 * nothing matches or an exception occurs.
 */
using Rennerex.Devices;
using Rennerex.Interfaces.USB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;

namespace Rennerex.Interfaces.PnP
{
    public abstract class BaseSeparatedPortAndDrivePnPType : RennerexPnPTypeBase, IRennerexPnPType
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        protected abstract IEnumerable<string> DriveDeviceIDSignatures { get; }
        protected abstract IEnumerable<string> DriveCaptionSignatures { get; }
        protected abstract IEnumerable<string> SerialCaptionSignatures { get; }
        protected abstract IEnumerable<string> SerialVIDs { get; }
        protected abstract IEnumerable<string> SerialPIDs { get; }

        public abstract BaseSeparatedPortAndDrivePnPSerialInterface MakeSerialInterface(string usbID);
        public abstract BaseSeparatedPortAndDrivePnPDriveInterface MakeDriveInterface(string usbID);

        public ITemptaleInterfacePnP BuildFromUSB(System.Management.ManagementBaseObject usbAddedMBO)
        {
            try
            {
                var PNPDeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "PNPDeviceID");
                var Caption = ExtractParameterFromUSBMBO(usbAddedMBO, "Caption");
                if (Caption != null && PNPDeviceID != null)
                {
                    // Any one signature occurring anywhere in the caption is enough.
                    if (SerialCaptionSignatures.Any(x => Caption.Contains(x)))
                    {
                        string vid = USBUtil.FindTerm(PNPDeviceID, "VID_", "&\\".ToCharArray());
                        string pid = USBUtil.FindTerm(PNPDeviceID, "PID_", "&\\".ToCharArray());

                        // VID and PID are checked against their lists independently, so any listed
                        // VID paired with any listed PID passes. A missing term gives "", which
                        // passes only if a list holds "".
                        if (SerialVIDs.Contains(vid) && SerialPIDs.Contains(pid))
                        {
                            logger.Trace("Adding Separated Serial Device: [" + Caption + "]");
                            return MakeSerialInterface(PNPDeviceID);
                        }
                    }

                    var DeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "DeviceID");
                    // This is also reached when a serial caption matched but the VID/PID did not,
                    // so such an event can still become a drive interface if a drive signature
                    // also appears in its caption.
                    if (DriveCaptionSignatures.Any(x => Caption.Contains(x)))
                    {
                        logger.Trace("Adding Separated Drive Device: [" + Caption + "]");
                        return MakeDriveInterface(PNPDeviceID);
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error("BaseSeparatedPortAndDrivePnPType::BuildFromUSB() Exception.", ex);
            }
            return null;
        }
    }
}
