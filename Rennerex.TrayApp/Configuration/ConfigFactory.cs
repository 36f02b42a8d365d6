/*
 * Chooses the configuration class for a connected device from the interface type reported by its
 * TemptaleInterface. It hands the device to that class through TTDevice and throws when the type
 * has no configuration class.
 */
using Rennerex.Devices;
using Rennerex.Interfaces;
using Rennerex.TrayApp.Model;
using Rennerex.TrayApp.Model.Configuration;
using System;
using RennerexInterfaceType = Rennerex.TrayApp.Model.RennerexInterfaceType;

namespace Rennerex.TrayApp.Configuration
{
    public class ConfigFactory
    {
        public static AbstractConfig GetDeviceConfig(AbstractTemptale ttDevice, TemptaleInterface ttInterface)
        {
            AbstractConfig retConfig = null;
            RennerexInterfaceType interfaceType = 0;

            // With a null device the interface is never read and the type stays 0. The call then
            // throws below unless 0 is one of the listed types.
            if (ttDevice != null)
            {

                interfaceType = (RennerexInterfaceType)ttInterface.InterfaceType;
            }

            // The serial and drive variants of each device family share one configuration class.
            switch (interfaceType)
            {
                case RennerexInterfaceType.USB_TT4MA_SERIAL:
                case RennerexInterfaceType.USB_TT4MA_DRIVE:
                    retConfig = new TT4MAUSB() { TTDevice = ttDevice };
                    break;
                case RennerexInterfaceType.USB_TTULTRA_SERIAL:
                case RennerexInterfaceType.USB_TTULTRA_DRIVE:
                    retConfig = new TTUltraConfig() { TTDevice = ttDevice };
                    break;
                case RennerexInterfaceType.USB_TTDIRECT_SERIAL:
                case RennerexInterfaceType.USB_TTDIRECT_DRIVE:
                    retConfig = new TTDirectConfig() { TTDevice = ttDevice };
                    break;
            }

            // Any interface type not listed above ends here with an exception naming that type.
            if (retConfig == null)
            {
                throw new Exception(string.Format("Configuration is not supported for Interface Type : {0}", interfaceType));
            }

            return retConfig;
        }
    }
}
