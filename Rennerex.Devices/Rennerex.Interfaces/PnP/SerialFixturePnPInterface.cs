/*
 * Wraps a generic USB serial fixture identified by its PnP device ID. Initialize resolves its WMI
 * object and COM port, and BuildTemptaleInterfaces then exposes that port as one interface of
 * unknown type. Initialize must run first, because SerialPort is only set there.
 */
using System;
using System.Collections.Generic;

using Rennerex.Devices;

namespace Rennerex.Interfaces.PnP
{
    public class SerialFixturePnPInterface : PnPInterfaceBase, ITemptaleInterfacePnP
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public string SerialPort { get; private set; }

        public SerialFixturePnPInterface(string usbID)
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
                    // A missing management object becomes an exception, so it takes the same
                    // log-and-fail path as any other error and SerialPort stays unset.
                    if (usbMBO == null)
                        throw new Exception("SerialFixturePnPInterface cannot find ManagementObject.");

                    SerialPort = FindCOMPort(usbMBO, 5000);
                }

                logger.Trace("Initialized (USB Serial Fixture): " + SerialPort + " USB: " + USBDeviceID);

                success = true;
            }
            catch (Exception e)
            {
                logger.Error("SerialFixturePnPInterface initialization error.", e);
            }
            finally
            {
                // Runs whether or not the lookup succeeded, so every StartInitialization call is
                // closed with its outcome.
                EndInitialization(success);
            }
        }

        public IEnumerable<TemptaleInterface> BuildTemptaleInterfaces()
        {
            var friendlyName = SerialPort + " # " + USBDeviceID;

            yield return new TemptaleInterface(SerialPort, friendlyName, RennerexInterfaceType.UNKNOWN, false, this);
        }
    }
}
