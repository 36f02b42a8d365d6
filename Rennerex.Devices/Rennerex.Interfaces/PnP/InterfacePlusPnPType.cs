/*
 * Recognizes newly added USB devices to be handled as an interface device and builds an
 * InterfacePlusPnPInterface for them. The PNPDeviceID must carry the expected VID and PID terms,
 * and the text after the PID must start with the signature or have a digit as its second
 * character. Anything else, or any exception, produces null so other types can be tried.
 */
namespace Rennerex.Interfaces.PnP
{
    using System;
    using System.Management;

    using Rennerex.Devices;
    using Rennerex.Interfaces.USB;

    public class InterfacePlusPnPType : RennerexPnPTypeBase, IRennerexPnPType
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public const string PID = "819B";

        public const string VID = "10C4";

        public const string DEVICE_ID_SIGNATURE = "\\USB";

        #region IRennerexPnPType Members

        public ITemptaleInterfacePnP BuildFromUSB(ManagementBaseObject usbAddedMBO)
        {
            try
            {
                string pnpDeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "PNPDeviceID");
                string caption = ExtractParameterFromUSBMBO(usbAddedMBO, "Caption");

                string vid = USBUtil.FindTerm(pnpDeviceID, "VID_", "&\\".ToCharArray());
                string pid = USBUtil.FindTerm(pnpDeviceID, "PID_", "&\\".ToCharArray());

                if (caption != null && pnpDeviceID != null && vid == VID && pid == PID)
                {
                    // The suffix is everything after the first occurrence of the PID. For
                    // "USB\VID_10C4&PID_819B\0001" it is "\0001"; its second character '0' is a
                    // digit, so the device matches.
                    string suffix = pnpDeviceID.Substring(pnpDeviceID.IndexOf(PID) + PID.Length);
                    if (suffix.StartsWith(DEVICE_ID_SIGNATURE) || char.IsNumber(suffix[1]))
                    {
                        logger.Trace("Adding Interface Plus Device: [" + caption + "]");
                        return new InterfacePlusPnPInterface(pnpDeviceID);
                    }
                }
            }
            catch (Exception err)
            {
                logger.Error("InterfacePlusPnPType::BuildFromUSB() Exception.", err);
            }

            return null;
        }

        #endregion
    }
}
