/*
 * Decides whether a newly added USB device is a generic serial fixture and, if so, creates a
 * SerialFixturePnPInterface for it. Any other device, or any exception while reading WMI
 * properties, yields null.
 */
using System;
using System.Linq;
using System.Management;

using Rennerex.Devices;

namespace Rennerex.Interfaces.PnP
{
    public class SerialFixturePnPInterfaceType : RennerexPnPTypeBase, IRennerexPnPType
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        private const string USB_ENTITY_CLASS_GUID = "{4d36e978-e325-11ce-bfc1-08002be10318}";
        private const string USB_SIGNATURE = "USB Serial Port";

        /// <summary>
        /// These substrings disqualify a device when found anywhere in its PNPDeviceID. For
        /// example, an ID containing VEN_8086&amp;DEV_9C3D is rejected even when its caption
        /// matches.
        /// </summary>
        public static readonly string[] PNP_ID_EXCLUSIONS = new string[]
        {
            "VEN_8086&DEV_9C3D",
            "VEN_8086&DEV_A13D",
        };

        /// <summary>
        /// Below the base default of zero.
        /// </summary>
        public override int Priority 
        { 
            get { return -100; }
        }

        public ITemptaleInterfacePnP BuildFromUSB(ManagementBaseObject usbAddedMBO)
        {
            try
            {
                string pnpDeviceID = ExtractParameterFromUSBMBO(usbAddedMBO, "PNPDeviceID");
                string caption = ExtractParameterFromUSBMBO(usbAddedMBO, "Caption");
                string classGuid = ExtractParameterFromUSBMBO(usbAddedMBO, "ClassGuid");

                // All checks are case-sensitive: the class GUID must equal the lowercase constant
                // exactly, and the caption must contain the signature as a substring.
                if (caption != null && pnpDeviceID != null && 
                    classGuid == USB_ENTITY_CLASS_GUID && 
                    caption.Contains(USB_SIGNATURE)  &&
                    !(PNP_ID_EXCLUSIONS.Any(x => pnpDeviceID.Contains(x))))
                {
                    logger.Trace("Adding Generic USB Serial Fixture: [" + caption + "]");

                    return new SerialFixturePnPInterface(pnpDeviceID);
                }
            }
            catch (Exception e)
            {
                logger.Error("SerialFixturePnPInterface::BuildFromUSB() Exception.", e);
            }

            return null;
        }
    }
}
