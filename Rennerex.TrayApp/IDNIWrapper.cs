/*
 * Declares DetectedInterface, which describes one found interface with its default, running and
 * multi-drop flags, and IDNIWrapper, the contract for listing interfaces and for reading, writing
 * and configuring a monitor by device name or ID.
 */
using System;
using System.Collections.Generic;
using Rennerex.Interfaces;
using Rennerex.TrayApp.Model;
using Rennerex.TrayApp.Model.Configuration;

namespace Rennerex.TrayApp
{
    #region DetectedInterface struct

    public struct  DetectedInterface
    {
        public bool isDefault;
        public TemptaleInterface foundInterface;
        public bool isRunning;
        public bool isMultiDrop;
    }
    #endregion DetectedInterface struct
}

namespace Rennerex.TrayApp.Interfaces
{
    public interface IDNIWrapper
    {
        /// <summary>
        /// Besides returning the list, takes a callback that receives lists of the same element
        /// type.
        /// </summary>
        List<DetectedInterface> GetInterfaces(Action<List<DetectedInterface>> refreshAction);

        string GetMonitorFileName(string deviceName, string xmlData);

        void VerifyMonitorStatus(string deviceName, DownloadStates state);

        Boolean TryConfigure(string deviceName, BasicConfig config);

        /// <summary>
        /// Gives the device state and the multi-drop and running flags through out parameters
        /// instead of a return value.
        /// </summary>
        void ReadConfig(string deviceName, out int deviceState, out bool isMultiDrop, out bool isRunning);
        void ReadInterfaceConfig(string deviceName, RennerexInterface interfaceST);

        string GetConfig(string deviceId);

        BasicConfig GetConfigObj(string deviceId);

        /// <summary>
        /// Takes the configuration as a string and returns a success flag, while TryConfigure takes
        /// a BasicConfig object.
        /// </summary>
        bool WriteConfig(string deviceId, string configData);

        string GetSiblingInterfaceDrive(string deviceId);
    }
}
