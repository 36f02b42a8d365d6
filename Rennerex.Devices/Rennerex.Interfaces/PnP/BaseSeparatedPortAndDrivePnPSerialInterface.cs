/*
 * Represents the serial-port half of a USB device whose port and drive are enumerated separately,
 * with subclasses supplying the interface type. Initialize waits up to five seconds for the
 * device's WMI object, then up to five more for its caption to show a COM port, and stores that
 * port name. Failures are logged and reported through EndInitialization, and
 * BuildTemptaleInterfaces yields one interface entry keyed by the port.
 */
namespace Rennerex.Interfaces.PnP
{
    using System;
    using System.Collections.Generic;
    using System.Management;

    using Rennerex.Devices;
    using Rennerex.Interfaces.USB;

    public abstract class BaseSeparatedPortAndDrivePnPSerialInterface : PnPInterfaceBase, ITemptaleInterfacePnP, IUSBListenerDevice
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        protected abstract RennerexInterfaceType SerialPortType { get; }

        #region Variables

        public string SerialPort { get; private set; }

        #endregion

        public BaseSeparatedPortAndDrivePnPSerialInterface(string usbID)
        {
            USBDeviceID = usbID;
        }

        public void Initialize()
        {
            StartInitialization();

            bool success = false;

            try
            {
                // The management object is disposed as soon as the port name has been read from
                // it. A null result is turned into an exception so the catch reports failure.
                using (ManagementBaseObject mbo = this.GetManagementObject(5000))
                {
                    if (mbo == null)
                    {
                        throw new Exception("BaseSeparatedPortAndDrivePnPSerialInterface cannot find ManagementObject.");
                    }

                    this.SerialPort = this.FindCOMPort(mbo, 5000);
                }

                logger.Trace("Initialized (Separated Serial): " + SerialPort + " USB: " + USBDeviceID);

                success = true;
            }
            catch (Exception err)
            {
                logger.Error("BaseSeparatedPortAndDrivePnPSerialInterface initialization error.", err);
            }
            finally
            {
                this.EndInitialization(success);
            }
        }

        public IEnumerable<TemptaleInterface> BuildTemptaleInterfaces()
        {
            string caption = SerialPort + " # " + USBDeviceID;
            yield return new TemptaleInterface(SerialPort, caption, SerialPortType, false, this);
        }
    }
}
