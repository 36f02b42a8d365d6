/*
 * Supplies the monitor types a user can configure as a fixed list of interface-type and
 * display-name pairs; the private constructor means instances come only from the static factory.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.TrayApp
{
    public class ConfigurableMonitorType
    {
        public TrayApp.Model.RennerexInterfaceType MonitorTypeID { get; private set; }

        public string MonitorTypeName { get; private set; }

        private ConfigurableMonitorType(Model.RennerexInterfaceType monitorTypeID, string monitorTypeName)
        {
            MonitorTypeID = monitorTypeID;
            MonitorTypeName = monitorTypeName;
        }

        /// <summary>
        /// Builds a new list on every call, so callers may change it freely; the TT4MA_BASIC entry
        /// carries an empty display name.
        /// </summary>
        public static List<ConfigurableMonitorType> GetConfigurableMonitorTypes(Boolean bNeedTTMini)
        {
            return new List<ConfigurableMonitorType>()
            {
                new ConfigurableMonitorType(Model.RennerexInterfaceType.TT4MA_BASIC, string.Empty),
                new ConfigurableMonitorType(Model.RennerexInterfaceType.TT4PLUS, "TempTale 4")
            };

        }
    }
}
