/*
 * Forwards each IDNIWrapper call to the one MonitorManager given at construction. GetInterfaces
 * and WriteConfig do a step of their own first: GetInterfaces registers the caller's refresh
 * callback before returning the current interface list, and WriteConfig parses JSON text into a
 * new BasicConfig before configuring the device.
 */
using System;
using System.Collections.Generic;
using Rennerex.TrayApp.Interfaces;
using Rennerex.TrayApp.Model;
using Rennerex.TrayApp.Model.Configuration;

namespace Rennerex.TrayApp
{
    /// <summary>
    /// The DNI library as the SignalR handler sees it: each member hands on to the <see cref="MonitorManager"/> that holds its logic.
    /// Exceptions go back to the caller.
    /// </summary>
    public class DNIWrapper : IDNIWrapper
    {
        private readonly MonitorManager m_MonitorManager;

        public DNIWrapper(MonitorManager monitorManager)
        {
            m_MonitorManager = monitorManager;
        }

        public List<DetectedInterface> GetInterfaces(Action<List<DetectedInterface>> refreshAction)
        {
            // The callback is handed to the manager before RefreshInterfaces is read, so it is in
            // place by the time the list is returned.
            m_MonitorManager.SetRefreshAction(refreshAction);
            return m_MonitorManager.RefreshInterfaces;
        }

        public string GetMonitorFileName(string deviceName, string xmlData)
        {
            return m_MonitorManager.DownloadMonitorData(deviceName, xmlData);
        }

        public void VerifyMonitorStatus(string deviceName, DownloadStates state)
        {
            m_MonitorManager.VerifyMonitorStatus(deviceName, state);
        }

        public bool TryConfigure(string deviceName, BasicConfig config)
        {
            // MonitorManager takes the config first and the device name second, the reverse of
            // this method's parameter order.
            return m_MonitorManager.TryConfigureMonitor(config, deviceName);
        }

        public void ReadConfig(string deviceName, out int deviceState, out bool isMultiDrop, out bool isRunning)
        {
            m_MonitorManager.ReadConfig(deviceName, out deviceState, out isMultiDrop, out isRunning);
        }

        public void ReadInterfaceConfig(string deviceName, RennerexInterface interfaceST)
        {
            m_MonitorManager.ReadInterfaceConfig(deviceName, interfaceST);
        }

        public string GetConfig(string deviceId)
        {
            // This is the one-argument ReadConfig overload, which returns the configuration as a
            // string; GetConfigObj returns the same device's configuration as a BasicConfig object
            // instead.
            return m_MonitorManager.ReadConfig(deviceId);
        }

        public BasicConfig GetConfigObj(string deviceId)
        {
            return m_MonitorManager.ReadConfigObj(deviceId);
        }

        /// <summary>
        /// Configures the device with the configuration given as JSON.
        /// </summary>
        public bool WriteConfig(string deviceId, string configData)
        {
            BasicConfig config = new BasicConfig();
            // The parsed values reach config through the ref parameter, starting from a default
            // BasicConfig. WriteConfig then uses the same TryConfigureMonitor path as
            // TryConfigure.
            Utility.GetConfigFromString(configData, ref config);
            return m_MonitorManager.TryConfigureMonitor(config, deviceId);
        }

        public string GetSiblingInterfaceDrive(string deviceId)
        {
            return m_MonitorManager.GetSiblingInterfaceDrive(deviceId);
        }
    }
}
