/*
 * Resolves the COM port of one USB cable and exposes it as a single TemptaleInterface. Initialize
 * looks up the management object for the stored USB ID and asks for its COM port. It reports
 * success or failure to the base through StartInitialization and EndInitialization, and it logs
 * errors rather than rethrowing them.
 */
using System;
using System.Collections.Generic;
using Rennerex.Devices;
using System.Management;
using Rennerex.Interfaces.USB;

namespace Rennerex.Interfaces.PnP
{
    public class TTMiniPnPInterface : PnPInterfaceBase, ITemptaleInterfacePnP
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        #region Properties
        public string SerialPort { get; private set; }
        #endregion

        #region Constructor
        public TTMiniPnPInterface(string usbID)
        {
            this.USBDeviceID = usbID;
        }
        #endregion

        #region Initialization
        public void Initialize()
        {
            base.StartInitialization();
            bool success = false;

            try
            {
                // The using block disposes the management object once the port is found. A null
                // lookup throws, which the catch logs, leaving SerialPort null and success false.
                using (var usbCableMBO = GetManagementObject(5000))
                {
                    if (usbCableMBO == null) throw new Exception("TTMiniPnPInterface cannot find ManagementObject.");
                    this.SerialPort = FindCOMPort(usbCableMBO, 5000);
                }

                logger.Trace("Initialized (TTMini): " + SerialPort + " USB: " + USBDeviceID);
                success = true;
            } 
            catch (Exception ex)
            {
                logger.Error("TTMiniPnPInterface initialization error.", ex);
            }
            finally
            {
                base.EndInitialization(success);
            }
        }
        #endregion
        #region ITemptaleInterfacePnP
        /// <summary>
        /// Always yields one interface, even if Initialize found no port. With SerialPort null, the
        /// location starts with " # " followed by the USB ID.
        /// </summary>
        public IEnumerable<TemptaleInterface> BuildTemptaleInterfaces()
        {
            string location = this.SerialPort + " # " + this.USBDeviceID;
            yield return new TemptaleInterface(SerialPort, location, RennerexInterfaceType.USB_TT_MINI_CABLE, false, this);
        }
        #endregion
    }
}
