/*
 * Supplies the shared lifecycle and device-lookup helpers for PnP interface objects identified by
 * a USB device ID. Subclasses call StartInitialization, do their work, then call
 * EndInitialization, which records success and raises OnInitComplete. GetManagementObject polls
 * for the device's WMI object, and FindCOMPort polls its caption until a COM port appears,
 * extracting the name with GetCOMFromCaption.
 */
namespace Rennerex.Interfaces.PnP
{
    using System;
    using System.Management;

    using Rennerex.Devices;
    using Rennerex.Interfaces.USB;

    public abstract class PnPInterfaceBase
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public bool Initializing { get; private set; }
        public bool Initialized { get; private set; }
        public bool InitSucceeded { get; private set; }
        public string USBDeviceID { get; protected set; }

        public DateTime CreatedAt { get; private set; }

        public event InitHandler OnInitComplete;

        protected virtual void StartInitialization()
        {
            this.Initializing = true;
            this.Initialized = false;
            this.CreatedAt = DateTime.Now;
        }

        protected virtual void EndInitialization(bool initSucceeded = true)
        {
            // Completion is accepted only after a matching StartInitialization. A second call is
            // logged and ignored, so OnInitComplete fires at most once per start.
            if (this.Initializing && !this.Initialized)
            {
                this.Initializing = false;
                this.Initialized = true;
                this.InitSucceeded = initSucceeded;

                DispatchInitComplete();
            }
            else
            {
                logger.Error("Cannot end initialization again.");
            }
        }

        protected void DispatchInitComplete()
        {
            if (this.OnInitComplete != null) { this.OnInitComplete(this); }
        }

        public PnPInterfaceBase() 
        {
            this.Initializing = false;
            this.Initialized = false;
        }

        protected static string GetCOMFromCaption(string deviceCaption)
        {
            // Expects a non-null caption. It returns an empty string when the caption is blank or
            // lacks the "(COM" marker.
            if (string.IsNullOrEmpty(deviceCaption.Trim()) || !deviceCaption.Contains("(COM"))
            {
                return "";
            }

            // The last "(COM" is used, so only the final parenthesised group counts. "USB Serial
            // Port (COM7)" becomes "(COM7)", then "COM7" once both parentheses are removed.
            return deviceCaption.Substring(deviceCaption.LastIndexOf("(COM"))
                                .Replace("(", string.Empty)
                                .Replace(")", string.Empty);
        }

        protected string FindCOMPort(ManagementBaseObject mbo, int timeoutOnRetry)
        {
            DateTime startTime = DateTime.Now;
            string caption = RennerexPnPTypeBase.ExtractParameterFromUSBMBO(mbo, "Caption");

            // The caption is re-read every 50 ms from a freshly fetched object, without waiting,
            // until it names a COM port or timeoutOnRetry milliseconds have passed since entry.
            while (!caption.Contains("(COM") && DateTime.Now < startTime + TimeSpan.FromMilliseconds(timeoutOnRetry))
            {
                System.Threading.Thread.Sleep(50);

                using (ManagementBaseObject newMbo = this.GetManagementObject(0))
                {
                    caption = RennerexPnPTypeBase.ExtractParameterFromUSBMBO(newMbo, "Caption");
                }
            }

            if (!caption.Contains("(COM"))
            {
                throw new Exception("No COM port found for device.");
            }

            string serialPort = GetCOMFromCaption(caption);

            if (string.IsNullOrEmpty(serialPort))
            {
                throw new Exception("No COM port found for device.");
            }

            return serialPort;
        }

        protected ManagementBaseObject GetManagementObject(int timeout)
        {
            ManagementBaseObject returnMBO = USBUtil.GetManagementObject(this.USBDeviceID.ToString());

            // With a timeout of 0 the lookup is tried once. Otherwise it is retried every 50 ms
            // until found or until timeout milliseconds pass, and null is returned if it never
            // appears.
            if (timeout > 0 && returnMBO == null)
            {
                DateTime exitTime = DateTime.Now + TimeSpan.FromMilliseconds(timeout);

                while (returnMBO == null && DateTime.Now < exitTime)
                {
                    System.Threading.Thread.Sleep(50);
                    returnMBO = USBUtil.GetManagementObject(this.USBDeviceID.ToString());
                }
            }

            return returnMBO;
        }
    }
}
