/*
 * Contract for reading and writing a monitor's named configuration values, listing the names and
 * reporting each value's runtime type.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.Devices.Modular
{
    public interface IModularConfigurationMonitor
    {
        IEnumerable<string> ConfigurationProperties { get; }

        object GetConfigValue(string name);
        void SetConfigValue(string name, object value);
        Type GetTypeOfConfigValue(string name);
    }
}
