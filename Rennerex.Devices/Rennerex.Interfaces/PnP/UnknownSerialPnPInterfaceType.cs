/*
 * Catch-all recogniser that accepts a device as a generic serial interface when its class GUID
 * equals a fixed value and neither exclusion list matches. It returns null otherwise or when an
 * exception occurs. Its priority of -1000 is set through the Priority override.
 */
using System;
using System.Management;
using Rennerex.Devices;
using Rennerex.Interfaces.USB;
using System.Linq;

namespace Rennerex.Interfaces.PnP
{
    public class UnknownSerialPnPInterfaceType : RennerexPnPTypeBase, IRennerexPnPType
    {
        #region Constants
        /// <summary>
        /// A caption containing any of these fragments is rejected.
        /// </summary>
        public static readonly string[] SIGNATURE_EXCLUSIONS = new string[] { "(LPT" };
        /// <summary>
        /// A PnP device ID containing any of these fragments is rejected, checked by plain
        /// substring match.
        /// </summary>
        public static readonly string[] PNP_ID_EXCLUSIONS = new string[] { @"VEN_8086&DEV_9C3D", @"VEN_8086&DEV_A13D" };
        /// <summary>
        /// Compared with == to the ClassGuid property, so letter case and braces must match
        /// exactly.
        /// </summary>
        private const string USB_ENTITY_CLASS_GUID = "{4d36e978-e325-11ce-bfc1-08002be10318}";
        #endregion

        #region Properties
        public override int Priority { get { return -1000; } }
        #endregion

        #region Fields
        static DnILogger logger = DnILogger.GetCurrentClassLogger();
        #endregion

        #region Implementation
        public ITemptaleInterfacePnP BuildFromUSB(ManagementBaseObject usbAddedMBO)
        {
            try
            {
                string pnpDeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "PNPDeviceID");
                string caption = ExtractParameterFromUSBMBO(usbAddedMBO, "Caption");
                string classGuid = ExtractParameterFromUSBMBO(usbAddedMBO, "ClassGuid");

                // All five checks must pass: caption present, ID present, class GUID equal, no
                // caption exclusion, no ID exclusion. For example, a port captioned "Printer Port
                // (LPT1)" fails the caption exclusion.
                if (caption != null && pnpDeviceID != null && classGuid == USB_ENTITY_CLASS_GUID && !SIGNATURE_EXCLUSIONS.Any(x => caption.Contains(x)) && !PNP_ID_EXCLUSIONS.Any(x => pnpDeviceID.Contains(x)))
                {
                    logger.Trace("Adding Generic Unknown Serial Device: [" + caption + "]");
                    return new UnknownSerialPnPInterface(pnpDeviceID);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and becomes a null result, the same as a rejected
                // device.
                logger.Error("UnknownSerialPnPInterfaceType::BuildFromUSB() Exception.", ex);
            }

            return null;
        }
        #endregion
    }
}
