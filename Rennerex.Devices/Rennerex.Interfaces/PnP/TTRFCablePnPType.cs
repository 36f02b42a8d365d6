/*
 * Recognizes newly added USB devices that carry the same VID and PID as the interface-plus type
 * but whose PNPDeviceID contains the cable signature, and creates a TTRFCablePnPInterface for
 * them. Non-matching devices, and any exception during the check, yield null so
 * ModularPnPIdentifier can try the next type.
 */
namespace Rennerex.Interfaces.PnP
{
    using System;
    using System.Management;

    using Rennerex.Devices;
    using Rennerex.Interfaces.USB;

    public class TTRFCablePnPType : RennerexPnPTypeBase, IRennerexPnPType
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public const string PID = "819B";

        public const string VID = "10C4";

        public const string DEVICE_ID_SIGNATURE = "TTRF";

        #region IRennerexPnPType Members

        public ITemptaleInterfacePnP BuildFromUSB(ManagementBaseObject usbAddedMBO)
        {
            try
            {
                string pnpDeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "PNPDeviceID");
                string caption = ExtractParameterFromUSBMBO(usbAddedMBO, "Caption");

                string vid = USBUtil.FindTerm(pnpDeviceID, "VID_", "&\\".ToCharArray());
                string pid = USBUtil.FindTerm(pnpDeviceID, "PID_", "&\\".ToCharArray());

                // The signature may appear anywhere in the device ID. The interface-plus check, by
                // contrast, inspects only the text after the PID.
                if (caption != null && pnpDeviceID != null && vid == VID && pid == PID && pnpDeviceID.Contains(DEVICE_ID_SIGNATURE))
                {
                    logger.Trace("Adding TTRF Cable: [" + caption + "]");
                    return new TTRFCablePnPInterface(pnpDeviceID);
                }
            }
            catch (Exception err)
            {
                logger.Error("TTRFCablePnPType::BuildFromUSB() Exception.", err);
            }

            return null;
        }

        #endregion
    }
}
