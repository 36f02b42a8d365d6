/*
 * Wraps a USB interface device created by InterfacePlusPnPType, resolving the COM port it appears
 * as and exposing it as a single USB_INTERFACE_PLUS entry. Initialize fetches the WMI object,
 * waits for a COM port in its caption, then signals completion through the base class whether or
 * not that worked.
 */
namespace Rennerex.Interfaces.PnP
{
    using System;
    using System.Collections.Generic;
    using System.Management;

    using Rennerex.Devices;
    using Rennerex.Interfaces.USB;

    public class InterfacePlusPnPInterface : PnPInterfaceBase, ITemptaleInterfacePnP, IUSBListenerDevice
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        #region Variables

        public string SerialPort { get; private set; }

        #endregion

        public InterfacePlusPnPInterface(string usbID)
        {
            USBDeviceID = usbID;
        }

        public void Initialize()
        {
            StartInitialization();

            bool success = false;

            try
            {
                using (ManagementBaseObject mbo = this.GetManagementObject(5000))
                {
                    if (mbo == null)
                    {
                        throw new Exception("InterfacePlusPnPInterface cannot find ManagementObject.");
                    }

                    this.SerialPort = this.FindCOMPort(mbo, 5000);
                }

                logger.Trace("Initialized (IP): " + SerialPort + " USB: " + USBDeviceID);

                success = true;
            }
            catch (Exception err)
            {
                logger.Error("InterfacePlusPnPInterface initialization error.", err);
            }
            finally
            {
                // Because this is in finally, subscribers always get one completion callback. A
                // missing management object or COM port yields InitSucceeded false instead of an
                // exception reaching the caller.
                this.EndInitialization(success);
            }
        }

        public IEnumerable<TemptaleInterface> BuildTemptaleInterfaces()
        {
            string caption = SerialPort + " # " + USBDeviceID;
            yield return new TemptaleInterface(SerialPort, caption, RennerexInterfaceType.USB_INTERFACE_PLUS, false, this);
        }
    }
}
