/*
 * Wraps an RF cable that appears as a USB serial device. Initialize resolves its WMI object and
 * COM port, and BuildTemptaleInterfaces then exposes that port as one USB_RENNEREX_RF_CABLE
 * interface named from the port and USB ID.
 */
using System;
using System.Collections.Generic;

using Rennerex.Devices;

namespace Rennerex.Interfaces.PnP
{
    public class TTRFCablePnPInterface : PnPInterfaceBase, ITemptaleInterfacePnP
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public string SerialPort { get; private set; }

        public TTRFCablePnPInterface(string usbID)
        {
            USBDeviceID = usbID;
        }

        public void Initialize()
        {
            StartInitialization();

            bool success = false;

            try
            {
                using (var usbMBO = GetManagementObject(5000))
                {
                    // A missing object is turned into an exception, so it follows the same logging
                    // path and leaves success false.
                    if (usbMBO == null)
                        throw new Exception("TTRFCablePnPInterface cannot find ManagementObject.");

                    SerialPort = FindCOMPort(usbMBO, 5000);
                }

                logger.Trace("Initialized (TTRF Cable): " + SerialPort + " USB: " + USBDeviceID);

                success = true;
            }
            catch (Exception e)
            {
                logger.Error("TTRFCablePnPInterface initialization error.", e);
            }
            finally
            {
                EndInitialization(success);
            }
        }

        public IEnumerable<TemptaleInterface> BuildTemptaleInterfaces()
        {
            // This is read lazily when the sequence is enumerated, so it reflects whatever
            // SerialPort Initialize set. Before that, the name is just " # " plus the ID.
            var friendlyName = SerialPort + " # " + USBDeviceID;

            yield return new TemptaleInterface(SerialPort, friendlyName, RennerexInterfaceType.USB_RENNEREX_RF_CABLE, false, this);
        }
    }
}
