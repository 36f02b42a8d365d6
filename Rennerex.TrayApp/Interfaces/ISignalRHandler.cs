/*
 * Declares the calls a SignalR handler exposes: joining a group, with or without an explicit hub
 * URL, disconnecting, and device operations with IDNIWrapper-like names that all return void.
 */
using System;

namespace Rennerex.TrayApp.Interfaces
{
    public interface ISignalRHandler
    {
        void Connect(string groupId);
        void Connect(string groupId, string hubServerURL);
        void Disconnect();
        void GetInterfaces();

        void DownloadMonitor_Old(string deviceID, string deviceType, string accessToken);

        void ExitTrayApp();

        void SetCulture(string cultureInfo);

        void TryConfigure(string deviceName, Model.Configuration.BasicConfig config);

        /// <summary>
        /// An overload that takes the configuration as a string instead of a BasicConfig.
        /// </summary>
        void TryConfigure(string deviceName, String config);

        void GetConfig(string deviceId);

        void GetConfigObj(string deviceId);

        void WriteConfig(string deviceId, string configData);
    }
}
