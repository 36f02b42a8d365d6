/*
 * Finds connected monitors, reads and writes their configuration, and downloads their recorded
 * data to files in the temp folder, all through the device library's interface collector. Detected
 * interfaces are kept in one static list that every instance shares. RefreshInterfaces polls the
 * collector and merges new IDs into that list, while the collector's update event adds and removes
 * entries and reports the list through the callback given to SetRefreshAction. Per-device
 * operations first resolve an active interface by ID, through ReadConfigFromConnectedDevice or
 * GetTempTaleInterface, and keep it in m_TempTaleInterface, which the later steps of the same call
 * use. When the ForTesting app setting is "true", most public operations answer from
 * TestingMonitorList and its files instead of a device.
 */
using NLog;
using Rennerex.Devices;
using Rennerex.Interfaces;
using Rennerex.TrayApp.Configuration;
using Rennerex.TrayApp.Model;
using Rennerex.TrayApp.Model.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using Rennerex.TraditionalMonitorWrapper;
using RennerexInterfaceType = Rennerex.Interfaces.RennerexInterfaceType;

namespace Rennerex.TrayApp
{
    /// <summary>
    /// This class represents the high level interactions with the monitors using DNI library.
    /// </summary>
    public class MonitorManager
    {
        private static Logger LOGGER = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Interface of the device being worked on. It is set by ReadConfigFromConnectedDevice and
        /// cleared or set by GetTempTaleInterfaceFromHandler. Later steps in the same call, such as
        /// ReadAll, StopDevice, TryConfigure and GetSiblingInterfaces, act on whatever it holds at
        /// that moment.
        /// </summary>
        private TemptaleInterface m_TempTaleInterface;
        /// <summary>
        /// Monitor type recorded from the last GetTempTaleInterface lookup by DownloadMonitorData,
        /// ReadConfig and ReadInterfaceConfig.
        /// </summary>
        private Model.RennerexInterfaceType m_nMonitorType;

        /// <summary>
        /// Static, so every MonitorManager instance and its event handler read and change the same
        /// list. Entries are keyed by foundInterface.ID, and the code adds an ID only when no entry
        /// with it exists yet.
        /// </summary>
        private static List<DetectedInterface> m_DetectedInterfaces = new List<DetectedInterface>();
        /// <summary>
        /// Static lock object, taken only by the RefreshInterfaces getter. Two threads calling that
        /// getter therefore run their polling and merging one after the other.
        /// </summary>
        private static object s_detection = new object();
        /// <summary>
        /// Callback that receives the shared detected list after each addition or removal made by
        /// the collector event handler. It stays null, and is skipped, until SetRefreshAction is
        /// called.
        /// </summary>
        private Action<List<DetectedInterface>> refreshAction;
        private List<RennerexInterfaceType> m_UnSupportedInterfaceTyps;

        /// <summary>
        /// Constructor
        /// </summary>
        public MonitorManager()
        {
            // Initializes the collector singleton, then subscribes this instance's handler to it.
            // Each new instance adds one more subscription to the same singleton event.
            TemptaleInterfaceCollector.Instance.Initialize();
            TemptaleInterfaceCollector.Instance.InterfaceCollectionUpdate += Instance_InterfaceCollectionUpdate;
            m_UnSupportedInterfaceTyps = new List<RennerexInterfaceType>();
        }

        /// <summary>
        /// Read from app settings on every access. A missing key counts as "false", and the
        /// comparison ignores case: "True" gives true, while "yes" or "1" gives false.
        /// </summary>
        static bool IsForTesting
        {
            get
            {
                string forTesting = ConfigurationManager.AppSettings.Get("ForTesting");
                return ("true" == (forTesting ?? "false").ToLower());
            }
        }

        /// <summary>
        /// Gets the interfaces.
        /// </summary>
        /// <returns>List of discovered interfaces</returns>
        public List<DetectedInterface> RefreshInterfaces
        {
            get
            {
                if (IsForTesting)
                {
                    // Testing path: a new list is built on each call from the configured test
                    // monitors, each wrapped as a non-default entry. The static detected list is
                    // neither read nor changed here.
                    List<RennerexMonitor> testingMonitors = TestingMonitorList.Monitors;
                    List<DetectedInterface> monitorList = new List<DetectedInterface>();
                    // return a list
                    foreach (RennerexMonitor testingMonitor in testingMonitors)
                    {
                        TemptaleInterface ttI = new TemptaleInterface(testingMonitor.ID, testingMonitor.ID, testingMonitor.Type, false, null);
                        monitorList.Add(new DetectedInterface { foundInterface = ttI, isDefault = false });
                    }
                    return monitorList;
                }
                else
                {
                    // Only one thread at a time can poll the collector and merge into the shared
                    // list through this getter.
                    lock (s_detection)
                    {
                        // This instance's handler is detached while the getter activates
                        // interfaces and merges results, so the handler does not change
                        // m_DetectedInterfaces during this pass. It is attached again before the
                        // list is returned.
                        TemptaleInterfaceCollector.Instance.InterfaceCollectionUpdate -= Instance_InterfaceCollectionUpdate;
                        ReadOnlyCollection<TemptaleInterface> interfacesFound = null;

                        // Up to 10 passes. Each pass asks the collector to activate every
                        // interface it still lists as inactive, then stops early once any active
                        // interface exists. If none appears, the loop costs about 10 seconds in
                        // sleeps.
                        for (int retry = 0; retry < 10; retry++)
                        {
                            //To Find the detected device , pulse again until device detected
                            ReadOnlyCollection<TemptaleInterface> interfaceList = TemptaleInterfaceCollector.Instance.InactiveInterfaces();
                            // The inactive interfaces are copied into an array first. The
                            // activation loop then walks a fixed snapshot even if activating
                            // entries changes the collector's own collections.
                            TemptaleInterface[] arrInterfaceList = new TemptaleInterface[interfaceList.Count];
                            interfaceList.CopyTo(arrInterfaceList, 0);
                            foreach (TemptaleInterface ttI in arrInterfaceList)
                                TemptaleInterfaceCollector.Instance.SetInterfaceActive(ttI.ID, false);
                            interfacesFound = TemptaleInterfaceCollector.Instance.ActiveInterfaces();
                            if (interfacesFound.Count > 0)
                                break;
                            // The wait and the retry log also happen after the tenth failed pass.
                            // interfacesFound then holds the last empty result, and the merge
                            // below adds nothing.
                            Thread.Sleep(1000);
                            LOGGER.Info(" Retrying {0} to GetInterfaces", retry);
                        }
                        // Merge step: active interfaces whose ID is not yet in the shared list are
                        // added as non-default entries. Existing entries are kept unchanged, and
                        // entries no longer active are not removed here.
                        foreach (TemptaleInterface ttI in interfacesFound)
                        {
                            DetectedInterface item = m_DetectedInterfaces.FirstOrDefault(x => x.foundInterface.ID == ttI.ID);
                            // FirstOrDefault yields default(DetectedInterface) when no entry has
                            // this ID, so equality with that default marks the interface as new.
                            if (item.Equals(default(DetectedInterface)))
                            {
                                m_DetectedInterfaces.Add(new DetectedInterface
                                {
                                    foundInterface = ttI,
                                    isDefault = false
                                });
                            }
                        }
                        TemptaleInterfaceCollector.Instance.InterfaceCollectionUpdate += Instance_InterfaceCollectionUpdate;
                        LOGGER.Info(" Returning the interfaces from RefreshInterfaces get : {0}", m_DetectedInterfaces.Count);
                        // Returns the shared static list itself, not a copy. The caller therefore
                        // sees later additions and removals made by the event handler.
                        return m_DetectedInterfaces;
                    }
                }
            }
        }

        /// <summary>
        /// Same activation polling as in RefreshInterfaces: up to 10 passes with a 1-second wait.
        /// Nothing is merged or returned; it only leaves newly seen interfaces active in the
        /// collector.
        /// </summary>
        private void ReadActiveInterfaces()
        {
            for (int retry = 0; retry < 10; retry++)
            {
                //To Find the detected device , pulse again until device detected
                ReadOnlyCollection<TemptaleInterface> interfaceList = TemptaleInterfaceCollector.Instance.InactiveInterfaces();
                TemptaleInterface[] arrInterfaceList = new TemptaleInterface[interfaceList.Count];
                interfaceList.CopyTo(arrInterfaceList, 0);
                foreach (TemptaleInterface ttI in arrInterfaceList)
                    TemptaleInterfaceCollector.Instance.SetInterfaceActive(ttI.ID, false);
                if (TemptaleInterfaceCollector.Instance.ActiveInterfaces().Count > 0)
                    break;
                Thread.Sleep(1000);
                LOGGER.Info(" Retrying {0} to GetInterfaces", retry);
            }
        }

        /// <summary>
        /// Instance_s the interface collection update.
        /// </summary>
        /// <param name="added">The added.</param>
        /// <param name="removed">The removed.</param>
        private void Instance_InterfaceCollectionUpdate(ReadOnlyCollection<TemptaleInterface> added, List<string> removed)
        {
            LOGGER.Info("****************  Auto Detect interfaces  **************");
            LOGGER.Info("  Collection item is notified with added :{0} and removed: {1} items", added.Count, removed.Count);
            LOGGER.Info(" Current detected interfaces list : {0}", m_DetectedInterfaces.Count);
            // Runs when the collector reports changes. Each added item is processed first, then
            // each removed ID, and the callback fires once per entry actually added or removed.
            // For example, two new devices give two callback calls.
            added.ToList().ForEach(item =>
            {
                LOGGER.Info("  Monitor Details Id:{0} Type:{1}", item.ID, item.InterfaceType);
                // Drive objects are ignored here, so only device interfaces enter the detected
                // list. GetSiblingInterfaceDrive finds drives separately.
                if (item.IsDriveObject)
                    return;
                LOGGER.Info("  Checking if device exists in list");
                var existingInterface = m_DetectedInterfaces.Where(x => x.foundInterface.ID == item.ID).FirstOrDefault();
                // Only IDs not already in the list are added. A repeated notification for a known
                // ID causes no second entry and no callback.
                if (existingInterface.Equals(default(DetectedInterface)))
                {
                    LOGGER.Info("  Trying to add the details.");
                    m_DetectedInterfaces.Add(new DetectedInterface
                    {
                        foundInterface = item,
                        isDefault = false
                    });
                    // After adding, inactive interfaces are activated so the new device is usable.
                    // This can block for up to about 10 seconds while polling.
                    ReadActiveInterfaces();
                    LOGGER.Info("  Successfully added a device. New Count {0}", m_DetectedInterfaces.Count);
                    if (null != refreshAction)
                        refreshAction(m_DetectedInterfaces);
                }
            });

            // Removal is by ID. An ID not found in the list is ignored without a callback.
            removed.ForEach(item =>
            {
                var existingInterface = m_DetectedInterfaces.Where(x => x.foundInterface.ID == item).FirstOrDefault();
                if (!existingInterface.Equals(default(DetectedInterface)))
                {
                    LOGGER.Info("  Removing the item from list with id {0}", existingInterface.foundInterface.ID);
                    m_DetectedInterfaces.Remove(existingInterface);
                    LOGGER.Info("  Successfully removed a device. New Count {0}", m_DetectedInterfaces.Count);
                    if (null != refreshAction)
                        refreshAction(m_DetectedInterfaces);
                }
            });
            LOGGER.Debug("--------------------------------------------------------------------------");
        }

        /// <summary>
        /// Sets the refresh action.
        /// </summary>
        /// <param name="refreshAction">The refresh action.</param>
        public void SetRefreshAction(Action<List<DetectedInterface>> refreshAction)
        {
            LOGGER.Info("  Refresh Action is set for Monitor Manager.");
            // Replaces any earlier callback. Only one callback is held per instance.
            this.refreshAction = refreshAction;
        }

        /// <summary>
        /// Makes deviceId active and returns its AbstractTemptale after the device's configuration
        /// has been read into it. It also leaves m_TempTaleInterface pointing at that device, which
        /// callers use right after. It throws DNIException if the device is not active, cannot be
        /// identified, or its configuration cannot be read.
        /// </summary>
        private AbstractTemptale ReadConfigFromConnectedDevice(string deviceId)
        {
            LOGGER.Info("  Inside ReadConfigFromConnectedDevice({0})", deviceId);
            ReadOnlyCollection<TemptaleInterface> interfaces = null;
            // The loop runs with i from 1 to 9, so there are up to nine attempts about one second
            // apart.
            for (int i = 1; i < 10; ++i)
            {
                //In case, user removes the USB monitor while reconfiguring,we will not able to get active interface object in this condition.
                //Trying 9 times until data is read from the device.
                interfaces = TemptaleInterfaceCollector.Instance.ActiveInterfaces();
                // The active list is captured before deviceId is activated. A device activated in
                // this pass therefore shows up only in the next pass's capture. The loop stops as
                // soon as any interface is active, even if it is not deviceId; the ID match is
                // checked below.
                TemptaleInterfaceCollector.Instance.InactiveInterfaces();
                TemptaleInterfaceCollector.Instance.SetInterfaceActive(deviceId, false);
                TemptaleInterfaceCollector.Instance.ActiveInterfaces();
                if (interfaces != null && interfaces.Count > 0)
                {
                    break;
                }
                Thread.Sleep(1000);
                LOGGER.Info(string.Format("  Retrying ReadConfigFromConnectedDevice '{0}' : {1}", deviceId, i));
            }

            if (interfaces.Count == 0)
            {
                LOGGER.Info("  No Active Interfaces found for device : {0}", deviceId);
                throw new DNIException("TRAYAPP_ERROR_100");
            }

            // The interface for this ID is picked from the captured active list and stored in the
            // field. If another device is active but this one is not, the null check below throws.
            m_TempTaleInterface = interfaces.Where(x => x.ID.Equals(deviceId)).FirstOrDefault();
            if (null == m_TempTaleInterface)
            {
                LOGGER.Info("  No Active Interfaces found for device : {0}", deviceId);
                throw new DNIException("TRAYAPP_ERROR_100");
            }

            LOGGER.Info("  Guessing the connected device : {0}", deviceId);
            // The library identifies the attached monitor model and returns it in Item2.
            // ReadConfiguration then fills that same object with the device's stored settings.
            System.Tuple<TemptaleInterface.Status, AbstractTemptale> status = m_TempTaleInterface.GuessConnectedDevice();
            if (status.Item1 == TemptaleInterface.Status.Success)
            {
                LOGGER.Info(string.Format("  Reading configuration from connected device Type : {0}", status.Item2.MonitorType));
                TemptaleInterface.Status readStatus = m_TempTaleInterface.ReadConfiguration(status.Item2);
                if (readStatus != TemptaleInterface.Status.Success)
                {
                    LOGGER.Error("  Failed to read the device configuration. Device : {0}, Status : {1}", deviceId, readStatus);
                    throw new DNIException("Unable to read the configuration.");
                }
                LOGGER.Info("  Successfully read the configuration for Device : {0}, Status : {1}", deviceId, readStatus);

                return status.Item2;
            }
            else
            {
                throw new DNIException("  Unable detect the device : " + deviceId);
            }
        }

        /// <summary>
        /// Reads the config.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        public string ReadConfig(string deviceId)
        {
            // Serializes the result of ReadConfigObj to JSON, so it follows the same testing and
            // device paths.
            return Utility.GetJSONFromConfig(ReadConfigObj(deviceId));
        }

        /// <summary>
        /// Builds a BasicConfig from the device's stored configuration. In testing mode it is
        /// loaded from the monitor's ConfigFilePath, and it is null when the test monitor or its
        /// path is missing.
        /// </summary>
        public BasicConfig ReadConfigObj(string deviceId)
        {
            BasicConfig basicConfig = new BasicConfig();
            if (IsForTesting)
            {
                RennerexMonitor testingMonitor = TestingMonitorList.Monitors.Where(x => x.ID == deviceId).FirstOrDefault();
                if (testingMonitor == null || string.IsNullOrEmpty(testingMonitor.ConfigFilePath))
                {
                    LOGGER.Error(string.Format("  Unable to get the file path for device : {0}, Path = {1}", deviceId, testingMonitor?.ConfigFilePath));
                    return null;
                }
                LOGGER.Info(string.Format("  Reading Config for Device : {0}, path : {1}", deviceId, testingMonitor.ConfigFilePath));
                // Fills basicConfig in place from the test monitor's ConfigFilePath.
                Utility.GetConfigFromString(ref basicConfig, testingMonitor.ConfigFilePath);
                return basicConfig;
            }

            // Arguments are evaluated left to right. ReadConfigFromConnectedDevice therefore runs
            // first and refreshes m_TempTaleInterface, and then the field is passed to the
            // factory.
            AbstractConfig config = ConfigFactory.GetDeviceConfig(ReadConfigFromConnectedDevice(deviceId), m_TempTaleInterface);
            config.GetConfig(basicConfig);
            config.GetAlarms(basicConfig);
            // The shipment flag is tested after GetConfig and GetAlarms have filled basicConfig,
            // so the value read from the device decides whether shipment details are loaded.
            if (basicConfig.IsShipmentTagsEnabled)
                config.GetShipmentDetails(basicConfig);

            // Logs the configuration just read. "R" marks it as a read, as opposed to the "W" used
            // when writing.
            Utility.WritetoJSONToLog(basicConfig, "R", "");
            return basicConfig;
        }

        /// <summary>
        /// Downloads the monitor data.
        /// </summary>
        /// <param name="deviceName">Name of the device.</param>
        /// <param name="xmlData">The XML data.</param>
        /// <exception cref="Rennerex.TrayApp.Model.DownloadException"></exception>
        public string DownloadMonitorData(string deviceName, string xmlData)
        {
            // Downloads a device's full data and saves it into the temp folder, returning the
            // saved file's path. Any exception, including DNIException from the lookup or ReadAll,
            // is logged and rethrown as TrayAppException with the original as inner exception.
            LOGGER.Info("  Inside Donwload Monitor Data for device : {0}", deviceName);
            AbstractTemptale deviceInfo = null;

            try
            {
                if (IsForTesting)
                {
                    // Testing path: the test monitor's FilePath is decrypted into xmlData, and
                    // that path is returned without creating a new file. A missing monitor or an
                    // empty path returns an empty string.
                    RennerexMonitor testingMonitor = TestingMonitorList.Monitors.Where(x => x.ID == deviceName).FirstOrDefault();

                    if (testingMonitor == null || string.IsNullOrEmpty(testingMonitor.FilePath))
                    {
                        LOGGER.Error("  Unable to get the file path for device : {0}", deviceName);
                        return string.Empty;
                    }
                    using (FileStream ftmpStream = new FileStream(testingMonitor.FilePath, FileMode.Open, FileAccess.Read))
                    {
                        xmlData = DNIDecryptor.DecryptFile(ftmpStream, Constants.DECRYPT_KEY);
                    }
                    return testingMonitor.FilePath;
                }
                Model.RennerexInterfaceType monitorType = Model.RennerexInterfaceType.UNKNOWN;
                LOGGER.Info("  Getting the Monitor Type.");
                // GetTempTaleInterface throws DNIException when the device is not found after its
                // retries, so control reaches the null check only with an interface set.
                GetTempTaleInterface(deviceName, out monitorType);
                m_nMonitorType = monitorType;
                if (null == m_TempTaleInterface)
                {
                    return null;
                }

                // The configuration is read again here. This re-resolves the interface by ID and
                // supplies the AbstractTemptale that ReadAll then fills with the recorded data.
                deviceInfo = ReadConfigFromConnectedDevice(deviceName);
                LOGGER.Info(string.Format("  Serial Number : {0}, Trip Number : {1}, Reset Count : {2}", deviceInfo.SerialNumber, deviceInfo.TripNumber.ToString(), deviceInfo.CustomerResets.ToString()));

                LOGGER.Info("  ReadAll ...");
                TemptaleInterface.Status status = m_TempTaleInterface.ReadAll(deviceInfo);
                if (status != TemptaleInterface.Status.Success)
                {
                    LOGGER.Error(string.Format("  ReadAll '{0}' status : {1}", deviceName, status));
                    throw new DNIException("Read All - Interface status is un dertermined by DnI Library.");
                }

                LOGGER.Info("  Writing data to the file.");
                string path = Path.GetTempPath();
                string ft = Constants.FILETYPE_TTX;
                // The extension depends on the detected model: TT4, TT4Plus, TT4USB, TTMini and
                // TTDirect get .ttx, and every other model gets .ttv.
                if (deviceInfo is TT4 || deviceInfo is TT4Plus || deviceInfo is TT4USB || deviceInfo is TTMini || deviceInfo is TTDirect)
                {
                    ft = ".ttx";
                }
                else
                {
                    ft = ".ttv";
                }

                // Name pattern: trip-or-serial, serial, reset count. Trip number 7, serial "A100"
                // and 3 resets give "7_A100_3". A trip number of 0 uses the serial instead, giving
                // "A100_A100_3".
                string fName = ((deviceInfo.TripNumber == 0 ? deviceInfo.SerialNumber : deviceInfo.TripNumber.ToString()) + "_" + deviceInfo.SerialNumber + "_" + deviceInfo.CustomerResets.ToString());
                string fileName = path + fName + ft;

                string xmlDataBuffer = DataConverter.AbstractTemptaleToOldXml(deviceInfo);
                LOGGER.Info(string.Format("  Saving XML to file '{0}'...", fileName));
                // A file from an earlier download keeps its read-only flag. The flag is cleared
                // first so the file can be overwritten.
                if (File.Exists(fileName))
                {
                    LOGGER.Info("  File already exists, unmarking as read-only...");
                    FileInfo fileInfo = new FileInfo(fileName);
                    fileInfo.IsReadOnly = false;
                }

                xmlData = xmlDataBuffer;
                // The data is written twice: encrypted to the .ttx or .ttv file, and as text to a
                // .txt file with the same base name in the temp folder.
                DNIDecryptor.EncryptFile(xmlDataBuffer, fileName);
                DNIDecryptor.WritetoFile(xmlDataBuffer, path + fName + ".txt");
                FileInfo fInfo = new FileInfo(fileName);
                // Only the encrypted file is marked read-only after writing. The .txt copy keeps
                // default attributes.
                fInfo.IsReadOnly = true;
                LOGGER.Info(string.Format("  File Save successful {0}", fileName));
                return fileName;
            }
            catch (Exception ex)
            {
                LOGGER.Error(string.Format("  Exception in DownloadMonitorData({0}) : {1} {2}", deviceName, ex.Message, ex.StackTrace));
                throw new TrayAppException("Exception during download monitor data.", ex);
            }
        }

        /// <summary>
        /// Tries to verify the monitor status before performing a Download.
        /// </summary>
        public void VerifyMonitorStatus(String deviceName, DownloadStates state)
        {
            // Checks the device state before a download and stops a running device when a stop
            // option is requested. Returning normally means the download may go ahead.
            try
            {
                // Reads the current state from the device; this also refreshes
                // m_TempTaleInterface.
                AbstractTemptale.State deviceState = ReadConfigFromConnectedDevice(deviceName).CommandByte;
                switch (deviceState)
                {
                    case AbstractTemptale.State.RUNNING:
                        {
                            // For a running device, both stop options send StopDevice, and its
                            // returned status is not checked. ContinueMultiUse, and any other
                            // DownloadStates value, leave the device running.
                            switch (state)
                            {
                                case DownloadStates.StopSingleUse:
                                    LOGGER.Info("  StopSingleUse state has been received. Trying to stop the monitor.");
                                    m_TempTaleInterface.StopDevice();
                                    break;
                                case DownloadStates.StopMultiUse:
                                    LOGGER.Info("  StopMultiUse state has been received. Trying to stop the monitor.");
                                    m_TempTaleInterface.StopDevice();
                                    break;
                                case DownloadStates.ContinueMultiUse:
                                    LOGGER.Info("  ContinueMultiUse state has been received. Do nothing..");
                                    break;
                            }
                            break;
                        }
                    case AbstractTemptale.State.STOPPED:
                        {
                            //OK. We can proceed with Download.
                            break;
                        }
                    // SLEEPING, STARTUPDELAY, NEW and any other state all throw.
                    case AbstractTemptale.State.SLEEPING:
                        {
                            //This is a non-supported state.
                            throw new DNIException("Cannot download when device is in SLEEPING state.");
                        }
                    case AbstractTemptale.State.STARTUPDELAY:
                        {
                            //This is a non-supported state.
                            throw new DNIException("Cannot download when device is in STARTUP DELAY state.");
                        }
                    case AbstractTemptale.State.NEW:
                        {
                            //This is a non-supported state.
                            throw new DNIException("Cannot download when device is in NEW state.");
                        }
                    default:
                        {
                            throw new Exception();
                        }
                }
            }
            catch (Exception e)
            {
                // Every exception from the block above, including the state-specific messages, is
                // replaced by one DNIException that names only the device. The caller cannot tell
                // the states apart.
                throw new DNIException(string.Format("Unable to verify the monitor status for {0}", deviceName));
            }
        }

        /// <summary>
        /// Gets the temp tale interface.
        /// </summary>
        private TemptaleInterface GetTempTaleInterface(string deviceName, out Model.RennerexInterfaceType MonitorType)
        {            
            // Looks up deviceName among the already active interfaces, with up to four attempts
            // two seconds apart, so about 8 seconds at most. It returns the interface and also
            // leaves it in m_TempTaleInterface. It throws DNIException when nothing is found, with
            // MonitorType reset to UNKNOWN.
            MonitorType = Model.RennerexInterfaceType.UNKNOWN;
            for (int retry = 1; retry < 5; retry++)
            {
                GetTempTaleInterfaceFromHandler(deviceName, out MonitorType);
                if (null == m_TempTaleInterface)
                {
                    LOGGER.Info("  No Monitor found; retry count = {0}", retry);
                    Thread.Sleep(2000);
                    continue;
                }
                else
                {
                    LOGGER.Info("  Monitor type found : {0} for the device : {1}", m_TempTaleInterface.InterfaceType, deviceName);
                    break;
                }
            }

            if (null == m_TempTaleInterface)
            {
                MonitorType = Model.RennerexInterfaceType.UNKNOWN;
                LOGGER.Error("  Unable to read the monitor type.");
                throw new DNIException("TRAYAPP_ERROR_100");
            }
            return m_TempTaleInterface;
        }

        /// <summary>
        /// Gets the temporary tale interface from handler.
        /// </summary>
        private void GetTempTaleInterfaceFromHandler(string deviceName, out Model.RennerexInterfaceType MonitorType)
        {
            // Does not activate anything. It only searches interfaces the collector already
            // reports as active, and outputs UNKNOWN when none matches.
            MonitorType = Model.RennerexInterfaceType.UNKNOWN;
            LOGGER.Info(string.Format("  Entering GetTempTaleInterfaceFromHandler for {0}, as {1}", deviceName, MonitorType));
            var tempTaleInterfaces = TemptaleInterfaceCollector.Instance.ActiveInterfaces();
            // Cleared before the search so a device from an earlier call cannot be mistaken for
            // this one. Null after the loop means no match.
            m_TempTaleInterface = null;

            foreach (TemptaleInterface tempTaleInterface in tempTaleInterfaces)
            {
                if (tempTaleInterface.ID == deviceName)
                {
                    // An ID match counts only if its interface type is one of these 12 serial, USB
                    // or mini types. A match of another type, such as a drive object with the same
                    // ID, is skipped and the search goes on.
                    if (tempTaleInterface.InterfaceType == RennerexInterfaceType.SERIAL_INTERFACE_PLUS ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.SERIAL_FIXTURE ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.USB_INTERFACE_PLUS ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.USB_RENNEREX_RF_CABLE ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.USB_TT4 ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.USB_TT4MA_SERIAL ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.USB_TTDIRECT_SERIAL ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.USB_TTULTRA_SERIAL ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.USB_VAXALERT_SERIAL ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.USB_TTGEO_SERIAL ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.USB_TT_MINI_CABLE ||
                        tempTaleInterface.InterfaceType == RennerexInterfaceType.TT_MINI)
                    {
                        m_TempTaleInterface = tempTaleInterface;
                        // The library's enum value is cast into the Model enum by its underlying
                        // number, so the two enums must keep matching values.
                        MonitorType = (Model.RennerexInterfaceType)tempTaleInterface.InterfaceType;
                        break;
                    }
                }
            }
            LOGGER.Info(string.Format("  Returning from GetTempTaleInterfaceFromHandler for {0}, as {1}", deviceName, MonitorType));
        }

        /// <summary>
        /// Reads the configuration from the selected device in the HyperTerminal window.
        /// </summary>
        /// <param name="deviceName">Name of the device.</param>
        public void ReadConfig(string deviceName, out int deviceState, out bool isMultiDrop, out bool isRunning)
        {
            // Reports the device's state as an int, plus its multi-drop and running flags. It does
            // not throw: lookup failures, failed library reads and exceptions all end with a log
            // entry and the defaults set below.
            AbstractTemptale deviceInfo = null;
            // Defaults for every early return: state 0, not multi-drop, not running.
            deviceState = 0;
            isMultiDrop = false;
            isRunning = false;
            LOGGER.Info(string.Format("Entering ReadConfig {0}", deviceName));
            try
            {
                // Testing path: the flags come from the matching test monitor. An unknown ID keeps
                // the defaults.
                if (IsForTesting)
                {
                    var testingMonitor = TestingMonitorList.Monitors.Where(x => x.ID == deviceName).FirstOrDefault();
                    if (testingMonitor == null)
                    {
                        LOGGER.Error(string.Format("  Unable to find the device '{0}' in the test monitors list.", deviceName));
                        return;
                    }
                    deviceState = testingMonitor.DeviceState;
                    isMultiDrop = testingMonitor.IsMultiDrop;
                    isRunning = testingMonitor.IsRunning;
                    return;
                }

                Model.RennerexInterfaceType monitorType = Model.RennerexInterfaceType.UNKNOWN;
                // Unlike ReadConfigFromConnectedDevice, this path does not activate the device
                // first. GetTempTaleInterface only finds it if it is already active.
                GetTempTaleInterface(deviceName, out monitorType);
                m_nMonitorType = monitorType;
                if (null == m_TempTaleInterface)
                {
                    return;
                }
                LOGGER.Info("GuessConnectedDevice ...");
                System.Tuple<TemptaleInterface.Status, AbstractTemptale> status = m_TempTaleInterface.GuessConnectedDevice();
                TemptaleInterface.Status readStatus = status.Item1;
                if (readStatus != TemptaleInterface.Status.Success)
                {
                    LOGGER.Error(string.Format("GuessConnectedDevice '{0}' status : {1}", deviceName, readStatus));
                    return;
                }
                deviceInfo = status.Item2;

                LOGGER.Info("ReadConfiguration ...");
                readStatus = m_TempTaleInterface.ReadConfiguration(deviceInfo);
                if (readStatus != TemptaleInterface.Status.Success)
                {
                    LOGGER.Error(string.Format("GuessConnectedDevice '{0}' status : {1}", deviceName, readStatus));
                    return;
                }
                isMultiDrop = deviceInfo.MultiDrop;
                isRunning = deviceInfo.CommandByte == AbstractTemptale.State.RUNNING;
                // The five known states pass through as their int values. Any other CommandByte
                // value is reported as 0, the same as the default.
                switch (deviceInfo.CommandByte)
                {
                    case AbstractTemptale.State.RUNNING:
                    case AbstractTemptale.State.STOPPED:
                    case AbstractTemptale.State.SLEEPING:
                    case AbstractTemptale.State.STARTUPDELAY:
                    case AbstractTemptale.State.NEW:
                        deviceState = (int)deviceInfo.CommandByte;
                        break;
                    default:
                        deviceState = 0;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including the DNIException from GetTempTaleInterface, are only
                // logged, so the caller sees the defaults.
                LOGGER.Error(string.Format("Exception ReadConfig({0}),  Message : {1}", deviceName, ex.Message));
            }
        }

        /// <summary>
        /// Reads the interface configuration.
        /// </summary>
        /// <param name="deviceName">Name of the device.</param>
        /// <param name="stInterface">The st interface.</param>
        public void ReadInterfaceConfig(string deviceName, RennerexInterface stInterface)
        {
            // Same lookup and read as ReadConfig with out parameters, but the results are written
            // into stInterface, including trip number, serial, reset count and primary sensor ID.
            // Failures and exceptions are logged and swallowed.
            AbstractTemptale deviceInfo = null;
            LOGGER.Info(string.Format("Entering ReadInterfaceConfig {0}", deviceName));
            try
            {
                // The state and flags are reset first, so any early return leaves stInterface
                // showing state 0, not multi-drop and not running.
                if (stInterface != null)
                {
                    stInterface.DeviceState = 0;
                    stInterface.isMultiDrop = false;
                    stInterface.isRunning = false;
                }
                if (IsForTesting)
                {
                    var testingMonitor = TestingMonitorList.Monitors.Where(x => x.ID == deviceName).FirstOrDefault();
                    if (testingMonitor == null)
                    {
                        LOGGER.Error(string.Format("  Unable to find the device '{0}' in the test monitors list.", deviceName));
                        return;
                    }
                    stInterface.DeviceState = testingMonitor.DeviceState;
                    stInterface.isMultiDrop = testingMonitor.IsMultiDrop;
                    stInterface.isRunning = testingMonitor.IsRunning;
                    return;
                }
                Model.RennerexInterfaceType monitorType = Model.RennerexInterfaceType.UNKNOWN;
                GetTempTaleInterface(deviceName, out monitorType);
                m_nMonitorType = monitorType;
                if (null == m_TempTaleInterface)
                {
                    return;
                }
                LOGGER.Info("GuessConnectedDevice ...");
                System.Tuple<TemptaleInterface.Status, AbstractTemptale> status = m_TempTaleInterface.GuessConnectedDevice();
                TemptaleInterface.Status readStatus = status.Item1;
                if (readStatus != TemptaleInterface.Status.Success)
                {
                    LOGGER.Error(string.Format("GuessConnectedDevice '{0}' status : {1}", deviceName, readStatus));
                    return;
                }
                deviceInfo = status.Item2;

                LOGGER.Info("ReadConfiguration ...");
                readStatus = m_TempTaleInterface.ReadConfiguration(deviceInfo);
                if (readStatus != TemptaleInterface.Status.Success)
                {
                    LOGGER.Error(string.Format("GuessConnectedDevice '{0}' status : {1}", deviceName, readStatus));
                    return;
                }
                stInterface.TripNumber = deviceInfo.TripNumber;
                stInterface.SerialNumber = deviceInfo.SerialNumber;
                stInterface.ResetCount = deviceInfo.CustomerResets;
                stInterface.isMultiDrop = deviceInfo.MultiDrop;
                stInterface.isRunning = deviceInfo.CommandByte == AbstractTemptale.State.RUNNING;
                // Only the five known states are copied as their int values, and anything else
                // becomes 0. The primary sensor type ID is then stored as an int.
                switch (deviceInfo.CommandByte)
                {
                    case AbstractTemptale.State.RUNNING:
                    case AbstractTemptale.State.STOPPED:
                    case AbstractTemptale.State.SLEEPING:
                    case AbstractTemptale.State.STARTUPDELAY:
                    case AbstractTemptale.State.NEW:
                        stInterface.DeviceState = (int)deviceInfo.CommandByte;
                        break;
                    default:
                        stInterface.DeviceState = 0;
                        break;
                }
                //Reading Device type
                stInterface.PrimarySensorID = (int)deviceInfo.PrimarySensorTypeID;
                LOGGER.Error(string.Format("Returing ReadInterfaceConfig for Device({0}),  TripNumber : {1} SerialNumber : {2} ResetCount : {3}", deviceName, stInterface.TripNumber, stInterface.SerialNumber, stInterface.ResetCount) + string.Format(" isMultiDrop : {0} isRunning : {1} DeviceState : {2}", stInterface.isMultiDrop, stInterface.isRunning, stInterface.DeviceState));
            }
            catch (Exception ex)
            {
                LOGGER.Error(string.Format("Exception ReadInterfaceConfig({0}),  Message : {1}", deviceName, ex.Message));
            }
        }

        /// <summary>
        /// Tries to configure the monitor using the information received from the shipper.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public bool TryConfigureMonitor(BasicConfig config, string deviceName, bool forceStop = true)
        {
            // Writes the shipper's configuration to a device and, unless manual launch is set,
            // starts it. It returns true on success and false only when stopping a running device
            // fails. Every other failure, including refusal of a single-use device, is thrown as
            // TrayAppException.
            LOGGER.Info("  Inside TryConfigureMonitor for device : {0}", deviceName);
            AbstractTemptale deviceInfo = null;
            bool bIsConfigured = false;
            TemptaleInterface.Status status = TemptaleInterface.Status.None;

            try
            {
                // Testing path: the configuration is logged as a write against the test monitor's
                // ConfigFilePath, and no device is touched.
                if (IsForTesting)
                {
                    RennerexMonitor testingMonitor = TestingMonitorList.Monitors.Where(x => x.ID == deviceName).FirstOrDefault();
                    if (testingMonitor == null || string.IsNullOrEmpty(testingMonitor.ConfigFilePath))
                    {
                        LOGGER.Error(string.Format("  Unable to get the file path for device : {0}, Path = {1}", deviceName, testingMonitor?.ConfigFilePath));
                        return false;
                    }
                    LOGGER.Info(string.Format("  Write Config for Device : {0}, path : {1}", deviceName, testingMonitor.ConfigFilePath));
                    Utility.WritetoJSONToLog(config, "W", testingMonitor.ConfigFilePath);
                    return true;
                }
                // Reading the device first both gives its current state and sets
                // m_TempTaleInterface, which the stop, configure and start calls below use.
                deviceInfo = ReadConfigFromConnectedDevice(deviceName);

                Utility.WritetoJSONToLog(deviceInfo, "R", "");
                // Check if the device is single use and unused.
                if (deviceInfo.CustomerResets == 0 && deviceInfo.CommandByte != AbstractTemptale.State.NEW
                    && deviceInfo.CommandByte != AbstractTemptale.State.SLEEPING)
                {
                    // Zero customer resets, with a state other than NEW or SLEEPING, counts as a
                    // single-use device already in use and is refused. For example, resets 0 and
                    // STOPPED throws, while resets 0 and NEW continues.
                    LOGGER.Error(string.Format("  Cannot configure the Singe-Use device : {0}, SerialNumber :{1}, Reset Count : {2}, Running State : {3}",
                        deviceName, deviceInfo.SerialNumber, deviceInfo.CustomerResets, deviceInfo.CommandByte));
                    throw new DNIException("Cannot configure the Single-Use Device");
                }
                LOGGER.Info(string.Format("  Configuring device : {0}, SerialNumber :{1}, Reset Count : {2}, Running State : {3}",
                    deviceName, deviceInfo.SerialNumber, deviceInfo.CustomerResets, deviceInfo.CommandByte));

                // If device is running, need to stop it.
                if (deviceInfo.CommandByte == AbstractTemptale.State.RUNNING & forceStop)
                {
                    // A running device is stopped before configuring only when forceStop is true.
                    // A failed stop, thrown or returned as a non-success status, makes the method
                    // return false instead of throwing.
                    try
                    {
                        var stopStatus = m_TempTaleInterface.StopDevice();
                        if (stopStatus != TemptaleInterface.Status.Success)
                        {
                            LOGGER.Info(string.Format("  Cannot StopDevice running Device {0}, Error : {1}", deviceName, stopStatus.ToString()));
                            throw new Exception(stopStatus.ToString());
                        }
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                // The factory picks a config handler for this device model. Alarms, main settings
                // and, when enabled, shipment details are then copied from config into the device
                // object.
                AbstractConfig iConfig = ConfigFactory.GetDeviceConfig(deviceInfo, m_TempTaleInterface);
                iConfig.PopulateAlarms(config);
                iConfig.PopulateConfig(config);
                if (config.IsShipmentTagsEnabled)
                    iConfig.PopulateShipmentDetails(config);
                LOGGER.Info(string.Format("Writing Config : {0}", Utility.GetJSONFromConfig(config)));
                Utility.WritetoJSONToLog(config, "W", "");
                Utility.WritetoJSONToLog(deviceInfo, "W", "");
                // Process the information received from the shipper.
                if (deviceInfo.CustomerResets == 0)
                {
                    // Devices with zero resets are written with UpdateConfiguration. Others go
                    // through TryConfigure, which also takes the lockConfig setting.
                    status = m_TempTaleInterface.UpdateConfiguration();
                }
                else
                {
                    status = m_TempTaleInterface.TryConfigure(config.lockConfig);
                }

                // The device is started only when configuring succeeded and manual launch is off.
                // The start status then becomes the result.
                if (!config.IsLaunchManual && status == TemptaleInterface.Status.Success)
                {
                    LOGGER.Info("Writing Config Completed, Starting Device");
                    status = m_TempTaleInterface.StartDevice();
                }
                if (status == TemptaleInterface.Status.Success)
                {
                    bIsConfigured = true;
                }
                else
                {
                    // A non-success status throws here. The catch below wraps it again, so callers
                    // receive a TrayAppException whose inner exception is this one.
                    throw new TrayAppException(string.Format("Configureation Faliled {0}",status.ToString()));
                }
                return bIsConfigured;
            }
            catch (Exception ex)
            {
                LOGGER.Error(string.Format("  Exception in TryConfigureMonitor({0}) : {1} {2}", deviceName, ex.Message, ex.StackTrace));
                throw new TrayAppException("Exception during TryConfigureMonitor.", ex);
            }
        }

        /// <summary>
        /// Gets the sibling interfaces.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        public String GetSiblingInterfaceDrive(String deviceId)
        {
            // Returns the ID of a drive-type sibling of the device's interface, or an empty string
            // when there is none.
            var driveLetter = string.Empty;
            // The current interface is reused only if it belongs to deviceId. Otherwise the device
            // is read again, which activates it and resets m_TempTaleInterface, and may throw
            // DNIException.
            if (null == m_TempTaleInterface || m_TempTaleInterface.ID != deviceId)
            {
                ReadConfigFromConnectedDevice(deviceId);
            }
            ReadOnlyCollection<TemptaleInterface> siblingInterfaces = TemptaleInterfaceCollector.Instance.GetSiblingInterfaces(m_TempTaleInterface);
            if (siblingInterfaces.Count > 0)
            {
                // Among the siblings, the first one that is a drive object supplies the returned
                // ID.
                var siblingInterface = siblingInterfaces.Where(x => x.IsDriveObject).FirstOrDefault();
                driveLetter = null != siblingInterface ? siblingInterface.ID : string.Empty;
            }
            return driveLetter;
        }
    }
}
