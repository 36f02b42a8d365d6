/*
 * Declares the contract for device-specific configuration classes, each of which takes a
 * BasicConfig in every operation and works against the device held in TTDevice; TTDevice must be
 * set before any of them is called.
 */
using Rennerex.Devices;

using Rennerex.TrayApp.Model.Configuration;
using NLog;


namespace Rennerex.TrayApp.Configuration
{
    public abstract class AbstractConfig
    {
        protected static Logger LOGGER = LogManager.GetCurrentClassLogger();
        public AbstractTemptale TTDevice { get; set; }
        public abstract void PopulateAlarms(BasicConfig config);

        public abstract void PopulateConfig(BasicConfig config);

        public abstract void GetAlarms(BasicConfig config);

        public abstract void GetConfig(BasicConfig config);

        public abstract void GetShipmentDetails(BasicConfig config);

        public abstract void PopulateShipmentDetails(BasicConfig config);

        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void GetMoitorCertification(BasicConfig config)
        {
        }

        /// <summary>
        /// Returns a failed status on every call; nothing is read from or sent to the device.
        /// </summary>
        public ConfigStatus UpdateConfigData()
        {
            return new ConfigStatus() { IsSuccessful = false, StatusMessage = "Not Confiugred" };
        }

        /// <summary>
        /// MonitorType is set for any Temptale, subclasses included, but MonitorSubType only when
        /// the runtime type is exactly TT4Plus. In every other case it is left unchanged. TTDevice
        /// must be non-null, since GetType is called on it.
        /// </summary>
        public void PopulateType(BasicConfig config)
        {
            if (this.TTDevice is Temptale)
            {
                config.MonitorType = "Temptale";
            }
            else if (this.TTDevice is Temptale)
            {
                config.MonitorType = "Temptale";
            }

            if (this.TTDevice.GetType() == typeof(TT4Plus))
            {
                config.MonitorSubType = "TT4Plus";
            }
        }
    }
}
