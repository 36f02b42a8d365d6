/*
 * Recognises a USB cable by its vendor and product IDs and returns a TTMiniPnPInterface for it.
 * Any other device, and any failure, gives null.
 */
using System;
using System.Management;
using Rennerex.Devices;
using Rennerex.Interfaces.USB;

namespace Rennerex.Interfaces.PnP
{
    public class TTMiniPnPType : RennerexPnPTypeBase, IRennerexPnPType
    {
        #region Fields
        static DnILogger logger = DnILogger.GetCurrentClassLogger();
        #endregion

        #region IRennerexPnPType
        public ITemptaleInterfacePnP BuildFromUSB(ManagementBaseObject usbAddedMBO)
        {
            try
            {
                string USBDeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "PNPDeviceID");
                string caption = ExtractParameterFromUSBMBO(usbAddedMBO, "Caption");
                string vid = USBUtil.FindTerm(USBDeviceID, "VID_", "&\\".ToCharArray());
                string pid = USBUtil.FindTerm(USBDeviceID, "PID_", "&\\".ToCharArray());

                // The caption and ID must both be present, so a device with matching IDs but no
                // caption is still skipped. The IDs are compared with ==, so letter case must
                // match exactly.
                if (caption != null && USBDeviceID != null && vid == VID && pid == PID)
                {
                    logger.Trace("Adding TTMini Cable: [" + caption + "]");
                    return new TTMiniPnPInterface(USBDeviceID);
                }
            }
            catch (Exception ex)
            {
                logger.Error("TTMiniPnPType::BuildFromUSB() Exception.", ex);
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Bare hex digits, compared against the terms pulled out after the "VID_" and "PID_"
        /// prefixes.
        /// </summary>
        public const string PID = "8249";
        public const string VID = "10C4";
    }
}
