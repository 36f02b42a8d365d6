/*
 * Connects the tray app to a SignalR hub and answers the hub's requests about locally attached
 * monitor interfaces. Connect opens a HubConnection tagged with a group id and client type,
 * registers handlers that route each incoming hub call to a method here, and then blocks until the
 * connection has started. The methods work through the injected DNI wrapper and keep the last
 * detected devices in rennerexInterfaces. They report results or error codes back by invoking hub
 * methods such as SetInterfaces, DownloadFailed and WriteConfigDone. A monitor download reads the
 * monitor file and an optional PDF and posts both as multipart form data to the monitor service
 * under a bearer token. Any move of the connection into the Disconnected state calls
 * Program.mnuExit_Click.
 */
using Microsoft.AspNet.SignalR.Client;
using NLog;
using Rennerex.TraditionalMonitorWrapper;
using Rennerex.TrayApp.Interfaces;
using Rennerex.TrayApp.Model;
using Rennerex.TrayApp.Model.Configuration;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Unity;

namespace Rennerex.TrayApp
{
    /// <summary>
    /// I/F to provide Connection, Hub methods, Retriving the interfaces, Download monitors and set the culture. 
    /// </summary>
    public class SignalRHandler : ISignalRHandler
    {
        #region Private Members

        /// <summary>
        /// Replaced on every Connect call. Disconnect and the state-change log read it, so it
        /// always refers to the most recent connection only.
        /// </summary>
        private HubConnection hubConnection;
        /// <summary>
        /// Static, so it is shared by every instance. Outgoing calls go through the
        /// null-conditional operator, so hub invocations made before Connect are skipped without
        /// error.
        /// </summary>
        private static IHubProxy myHub;
        /// <summary>
        /// Starts as the HubServerUrl app setting. Connect uses it when given an empty URL and then
        /// overwrites it with the URL it actually used, so a later empty-URL Connect reuses the
        /// last address.
        /// </summary>
        private string hubURL = ConfigurationManager.AppSettings.Get("HubServerUrl");
        private readonly IDNIWrapper dniWrapper;
        private readonly DNIDecryptor dniDecryptor;
        /// <summary>
        /// Cache of mapped devices. MapToRennerexInterfaces rebuilds it in place when called from
        /// GetInterfaces or the refresh callback, and DownloadMonitor_Old and
        /// GetInterfaceByDeviceId fill it lazily when it is empty; this same list instance is sent
        /// to the hub.
        /// </summary>
        private List<RennerexInterface> rennerexInterfaces = new List<RennerexInterface>();
        private static Logger LOGGER = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the dependencies; no connection exists until Connect is called.
        /// </summary>
        public SignalRHandler(IDNIWrapper aDNIWrapper, DNIDecryptor aDNIDecryptor)
        {
            dniWrapper = aDNIWrapper;
            dniDecryptor = aDNIDecryptor;
        }

        #endregion

        #region Public Methods

        public void Connect(string groupId)
        {
            // The empty string makes the overload fall back to hubURL.
            Connect(groupId, "");
        }

        public void Connect(string groupId, string hubServerURL)
        {
            try
            {
                LOGGER.Info(string.Format(" Inside Connect Method of SignalR Handler. Group Id : {0}, hubServerURL : {1}", groupId, hubServerURL));
                // Example: with HubServerUrl set to X, Connect("g1", "") connects to X and leaves
                // X in hubURL.
                if (string.IsNullOrEmpty(hubServerURL))
                {
                    hubServerURL = hubURL;
                }
                hubURL = hubServerURL;
                // The dictionary becomes query string values, so the hub learns this client's
                // group id and that it is a tray app client.
                hubConnection = new HubConnection(hubServerURL, new Dictionary<string, string>() {
                    { Constants.GROUP_ID, groupId }, { Constants.CLIENT_TYPE, Constants.TRAYAPP_CLIENT }
                });
                myHub = hubConnection.CreateHubProxy(Constants.HUB_NAME);
                // The handlers are attached to the new connection object; a connection left from
                // an earlier Connect keeps its own handlers.
                hubConnection.StateChanged += HubConnection_StateChanged;
                hubConnection.Closed += HubConnection_Closed;
                // All handlers are registered before Start, so calls that arrive once the
                // connection is up are dispatched.
                myHub?.On("GetInterfaces", () =>
                {
                    GetInterfaces();
                });
                // The interface type sent by the hub arrives as deviceType, which
                // DownloadMonitor_Old only writes to the log.
                myHub?.On<string, string, string>("DownloadMonitor", (deviceID, interfaceType, accessToken) =>
                {
                    DownloadMonitor_Old(deviceID, interfaceType, accessToken);
                });
                myHub?.On("ExitTrayApp", () =>
                {
                    ExitTrayApp();
                });
                myHub?.On<string>("SetCulture", (cultureInfo) =>
                {
                    SetCulture(cultureInfo);
                });
                myHub?.On<string>("GetConfig", (deviceId) =>
                {
                    GetConfig(deviceId);
                });
                myHub?.On<string, string>("WriteConfig", (deviceId, basicConfg) =>
                {
                    WriteConfig(deviceId, basicConfg);
                });
                // The hub's TryBasicConfigure call goes to the string overload of TryConfigure,
                // which parses the configuration text.
                myHub?.On<string, string>("TryBasicConfigure", (deviceId, basicConfg) =>
                {
                    TryConfigure(deviceId, basicConfg);
                });
                LOGGER.Info(" Connecting to Hub Server : {0}", hubServerURL);
                // Wait blocks the caller until the start completes. A failed start surfaces as an
                // AggregateException, which the catch below handles.
                hubConnection.Start().Wait();
            }
            catch (Exception ex)
            {
                LOGGER.Error("Exception occured during SignalR Connect - {0}", ex.Message);
                // The caught exception's message goes only to the log; callers receive a
                // SignalRException with a fixed message.
                throw new SignalRException("Unable to connect to hub server.");
            }
        }

        private void HubConnection_Closed()
        {
            LOGGER.Info(" HubConnection_Closed");
        }

        public void Disconnect()
        {
            LOGGER.Debug("Inside Disconnect method of SignalR Handler.");
            try
            {
                // If Stop moves the connection to Disconnected, the StateChanged handler then
                // calls Program.mnuExit_Click with false.
                if (hubConnection != null)
                {
                    LOGGER.Info("Disconnecting the session to Hub Server : {0}", hubConnection.ConnectionId);
                    hubConnection?.Stop();
                    LOGGER.Info("hubConnection Stopped");
                }
                else
                {
                    LOGGER.Info("hubConnection is NULL");
                }
            }
            catch (Exception ex)
            {
                LOGGER.Error("Exception occured during SignalR Disconnect - {0}", ex.Message);
                // Same wrapping as in Connect: the details stay in the log and callers see only
                // SignalRException.
                throw new SignalRException("Unable to disconnect from hub server.");
            }
        }

        public void GetInterfaces()
        {
            LOGGER.Debug("************  Get Interfaces  ************");
            LOGGER.Debug("Entering GetInterfaces Hub Method");
            try
            {
                LOGGER.Info("1.1 Retrieving the Interfaces.");
                // RefreshMonitors is passed as a callback. Whenever the wrapper invokes it with a
                // new list, the cache is rebuilt and RefreshInterfaces is pushed to the hub.
                List<DetectedInterface> detectedInterfaces = dniWrapper.GetInterfaces(RefreshMonitors);
                // Clears and rebuilds the cache before sending, so SetInterfaces receives the
                // result of this detection.
                MapToRennerexInterfaces(detectedInterfaces);
                LOGGER.Info("1.2 Detected {0} interfaces in GetInterfaces Method. Invoking Set Interface on Hub Server", rennerexInterfaces.Count);
                myHub?.Invoke<List<RennerexInterface>>("SetInterfaces", rennerexInterfaces);
            }
            catch (Exception ex)
            {
                LOGGER.Error("Exception occured during GetInterfaces - {0}", ex.Message);
                // The hub gets the fixed code SIGNALR_ERROR_100, not the exception text.
                myHub?.Invoke<string>("RequestFailed", "SIGNALR_ERROR_100");
            }
            LOGGER.Debug("--------------------------------------------------------------------------");
        }

        /// <summary>
        /// Fills the cache if needed, looks up the device, rejects unknown types, gets the monitor
        /// file name, optionally locates and reads a PDF, then uploads through CallApiWithStream.
        /// Early rejections send DownloadFailed with the device id, while exceptions send
        /// SIGNALR_ERROR_101 instead.
        /// </summary>
        public void DownloadMonitor_Old(string deviceID, string deviceType, string accessToken)
        {
            LOGGER.Debug("*************  Download Monitor  ************");
            LOGGER.Debug("Entering the Download Monitor Hub method.");
            string pdfFilePath = string.Empty;
            string drive = string.Empty;
            try
            {
                LOGGER.Info("2.1 Entering DownloadMonitor({0},{1})", deviceID, deviceType);
                // Detection runs only when the cache is empty; a non-empty cache is used as it
                // stands, even if devices have changed since.
                if (rennerexInterfaces == null || rennerexInterfaces.Count == 0)
                {
                    List<DetectedInterface> detectedInterfaces = dniWrapper.GetInterfaces(RefreshMonitors);
                    MapToRennerexInterfaces(detectedInterfaces);
                }
                LOGGER.Info("2.2 Get the device from the list. Device Id : {0}", deviceID);
                // string.Equals is an ordinal, case-sensitive match. MapToRennerexInterfaces keeps
                // ids unique, so at most one entry matches.
                var device = rennerexInterfaces?.FirstOrDefault(x => x.deviceId.Equals(deviceID));
                if (device == null)
                {
                    LOGGER.Info("  Unable to detect the device : {0}", deviceID);
                    myHub?.Invoke<string>("DownloadFailed", deviceID);
                    return;
                }
                LOGGER.Info("  Interface type for the selected device is {0}", device.interfaceType);
                if (device.interfaceType == RennerexInterfaceType.UNKNOWN)
                {
                    LOGGER.Info("  Unknown interface type for the device {0}.", deviceID);
                    myHub?.Invoke<string>("DownloadFailed", deviceID);
                    return;
                }
                LOGGER.Info("2.3 Get the monitor file name");
                string deviceReadFilePath = string.Empty;
                // deviceReadFilePath is passed as an empty string. The returned name is later
                // opened as a file path by CallApiWithStream.
                string MonitorFileName = dniWrapper.GetMonitorFileName(device.deviceId, deviceReadFilePath);
                if (string.IsNullOrEmpty(MonitorFileName))
                {
                    LOGGER.Info("  Unable to get the download file name.");
                    myHub?.Invoke<string>("DownloadFailed", deviceID);
                    return;
                }
                LOGGER.Info("  Monitor file name for the device : {0} is {1}", deviceID, MonitorFileName);
                // Without Program.attachPDF, pdfFilePath stays empty and the upload carries no PDF
                // part.
                if (Program.attachPDF)
                {
                    LOGGER.Info("2.4 Get the PDf file");
                    // In testing mode the PDF path comes from the TestingMonitorList entry whose
                    // ID matches the device, not from a drive.
                    if (IsForTesting)
                    {
                        var monitor = TestingMonitorList.Monitors.Where(x => x.ID == deviceID).FirstOrDefault();
                        if (monitor == null || String.IsNullOrEmpty(monitor.PDFFilePath))
                        {
                            LOGGER.Error("  Unable to get the file path for device : {0}", deviceID);
                        }
                        // The path is kept only if the file exists; otherwise the error is logged
                        // and the download continues without a PDF.
                        if (File.Exists(monitor.PDFFilePath))
                        {
                            pdfFilePath = monitor.PDFFilePath;
                        }
                        else
                        {
                            LOGGER.Error(string.Format("  Specifile PDF File '{0}' doesn't exist", monitor.PDFFilePath));
                        }
                    }
                    else
                    {
                        // An empty drive makes Directory.Exists false in GetPdfFileNameIfExists,
                        // so no PDF is found and the upload goes ahead without one.
                        drive = dniWrapper.GetSiblingInterfaceDrive(device.deviceId);
                        if (string.IsNullOrEmpty(drive))
                        {
                            LOGGER.Info("  Unable to find the sibling interface drive for device : {0}", device.deviceId);
                        }
                        pdfFilePath = GetPdfFileNameIfExists(drive);
                    }
                }
                // Stays an empty array when there is no PDF, so CallApiWithStream never receives
                // null PDF bytes.
                var pdfFile = new byte[0];
                if (!string.IsNullOrEmpty(pdfFilePath))
                {
                    using (var fileStream = File.OpenRead(pdfFilePath))
                    {
                        pdfFile = new byte[fileStream.Length];
                        fileStream.Read(pdfFile, 0, pdfFile.Length);
                    }
                }
                try
                {
                    LOGGER.Debug("  Creating the Stream Content after decryption.");
                    StreamContent content = CreateStreamContent(MonitorFileName, deviceReadFilePath);
                    LOGGER.Info("2.5 Upload stream to monitor micro service");
                    // TrimStart strips leading characters found in the drive string. Example:
                    // drive "E:\" and path "E:\report.pdf" give "report.pdf". With an empty path
                    // the name is empty and CallApiWithStream adds no PDF part.
                    CallApiWithStream(MonitorFileName, MonitorFileName, content, accessToken, pdfFile, pdfFilePath.TrimStart(drive.ToCharArray()));
                }
                catch (Exception fileException)
                {
                    LOGGER.Error(string.Format("  Exception occured during Download Monitor - EX: {0} ST: {1}", fileException.Message, fileException.StackTrace));
                    myHub?.Invoke<string>("DownloadFailed", "SIGNALR_ERROR_101");
                }
            }
            catch (Exception ex)
            {
                LOGGER.Error(string.Format("  Exception occured during Download Monitor - EX: {0} ST: {1}", ex.Message, ex.StackTrace));
                myHub?.Invoke<string>("DownloadFailed", "SIGNALR_ERROR_101");
            }
            LOGGER.Debug("--------------------------------------------------------------------------");
        }

        /// <summary>
        /// Read from configuration on every access and compared case-insensitively. "True" gives
        /// true, and a missing setting counts as "false".
        /// </summary>
        private static bool IsForTesting { get { return "true" == (ConfigurationManager.AppSettings.Get("ForTesting")?.ToLower() ?? "false"); } }

        /// <summary>
        /// Searches only the top directory of the drive and returns the first *.pdf that
        /// Directory.GetFiles reports, whose order is not specified; otherwise it returns an empty
        /// string.
        /// </summary>
        private string GetPdfFileNameIfExists(string drive)
        {
            string pdfFilePath = string.Empty;
            if (Directory.Exists(drive))
            {
                pdfFilePath = Directory.GetFiles(drive, "*.pdf").FirstOrDefault() ?? string.Empty;
            }
            LOGGER.Info("  PDF file name for the monitor : {0}", pdfFilePath);
            return pdfFilePath;
        }

        public void ExitTrayApp()
        {
            LOGGER.Debug("Entering the Exit Tray App Hub method.");
            // Passes true, whereas the disconnect path in HubConnection_StateChanged passes false.
            Program.mnuExit_Click(true, null);
        }

        public void SetCulture(string cultureInfo)
        {
            try
            {
                LOGGER.Info($"Entering set culture method with culture info : {cultureInfo}");
                // CultureInfo throws for an unknown culture name; the catch then sends that
                // message to the hub through RequestFailed. Both culture settings apply only to
                // the thread running this handler, and Program.UpdateMenuItems runs after them.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureInfo);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureInfo);
                Program.UpdateMenuItems();
            }
            catch (Exception ex)
            {
                LOGGER.Error("Exception occured during Set Culture - {0}", ex.Message);
                myHub?.Invoke<string>("RequestFailed", ex.Message);
            }
        }

        #endregion

        #region API Calls

        /// <summary>
        /// Builds a multipart form from a timezone field, the monitor file bytes and the optional
        /// PDF bytes, then posts it with a bearer token. On success the response body is taken as a
        /// download id and sent to the hub through DownloadDone.
        /// </summary>
        private void CallApiWithStream(string filePath, string filename, StreamContent fileContent, string accessToken, byte[] pdfFileContent, string pdfFileName)
        {
            HttpClient httpClient = new HttpClient();
            MultipartFormDataContent content = new MultipartFormDataContent();
            byte[] download_data = null;
            // This read sits outside the try below, so a failure here propagates to the inner
            // catch of DownloadMonitor_Old, which sends SIGNALR_ERROR_101.
            using (FileStream fs = File.OpenRead(filePath))
            {
                download_data = new byte[fs.Length];
                fs.Read(download_data, 0, (int)fs.Length);
            }
            content.Add(new StringContent("8"), "timezone");
            // The filename argument sets the file name in this part's Content-Disposition header.
            content.Add(new ByteArrayContent(download_data), "MonitorName", filename);
            if (!string.IsNullOrEmpty(pdfFileName))
            {
                // Uses the same form field name as the monitor file, so the service receives both
                // files under "MonitorName".
                content.Add(new ByteArrayContent(pdfFileContent), "MonitorName", pdfFileName);
            }
            // Plain string concatenation, so the base URL and the API path must join correctly
            // without an added separator.
            string apiUrl = $"{Program.monitorServiceBaseUrl}{Constants.MONITOR_SERVICE_API}";
            var request = new HttpRequestMessage(HttpMethod.Post, apiUrl);
            request.Content = content;
            try
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                LOGGER.Debug("  Invoking the Monitor API. Post Url : {0}", apiUrl);
                // Result blocks until the response arrives. Transport failures arrive wrapped in
                // an AggregateException and map to SIGNALR_ERROR_103.
                var httpResponse = httpClient.SendAsync(request).Result;
                HttpStatusCode httpStatusCode = httpResponse.StatusCode;
                if (httpResponse.IsSuccessStatusCode)
                {
                    string downloadID = httpResponse.Content.ReadAsStringAsync().Result;
                    // DownloadDone runs on a separate thread; the hub receives the response body
                    // as the download id.
                    var downloadThread = new Thread(async () => await DownloadDone("deviceId", downloadID));
                    downloadThread.Start();
                    LOGGER.Info("  Successfully uploaded to Monitor Service and notified signalR method DownloadDone");
                }
                else
                {
                    string errorString = httpResponse.Content.ReadAsStringAsync().Result;
                    LOGGER.Info(string.Format("  Unable to upload to Monitor Service; {0} - {1}", httpStatusCode, errorString));
                    // A non-success status maps to SIGNALR_ERROR_102, while an exception during
                    // sending maps to SIGNALR_ERROR_103.
                    myHub?.Invoke<string>("DownloadFailed", "SIGNALR_ERROR_102");
                }
            }

            catch (Exception hcEx)
            {
                LOGGER.Error("  Exception when calling API : " + hcEx.Message);
                myHub?.Invoke<string>("DownloadFailed", "SIGNALR_ERROR_103");
            }
        }

        /// <summary>
        /// Any State change of this DNI will raise this event. Tray App shutdown based on this event.
        /// </summary>
        /// <param name="obj"></param>
        private void HubConnection_StateChanged(StateChange obj)
        {
            // The format arguments are out of order on purpose for the output: {3} prints hubURL
            // and {2} prints the connection id.
            LOGGER.Debug("State changed from {0} to {1} URL:{3} ConnId : {2}  ", obj.OldState, obj.NewState, hubConnection?.ConnectionId, hubURL);
            // Every transition into Disconnected triggers the exit, whether it comes from
            // Disconnect or from a lost connection.
            if (obj.NewState.Equals(ConnectionState.Disconnected))
            {
                LOGGER.Debug("Detected Disconnect calling mnuExit_Click");
                Program.mnuExit_Click(false, null);
            }
        }

        /// <summary>
        /// Wraps the UTF-8 bytes of result in an in-memory stream and labels it as an attachment
        /// named fileName. For example, an empty result gives an empty stream.
        /// </summary>
        private StreamContent CreateStreamContent(string fileName, string result)
        {
            StreamContent content = new StreamContent(new MemoryStream(Encoding.UTF8.GetBytes(result)));
            content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = fileName };
            content.Headers.ContentType = new MediaTypeHeaderValue("multipart/form-data");
            return content;
        }

        /// <summary>
        /// The hub receives only the download id.
        /// </summary>
        private async Task DownloadDone(string deviceID, string downloadID)
        {
            if (myHub != null)
            {
                await myHub?.Invoke<string>("DownloadDone", downloadID);
            }
        }

        /// <summary>
        /// The hub receives the status text, for example "sWriteConfig_Success".
        /// </summary>
        private async Task WriteConfigDone(string deviceID, string status)
        {
            if (myHub != null)
            {
                await myHub?.Invoke<string[]>("WriteConfigDone", status);
            }
        }

        /// <summary>
        /// Clears the cache and adds one entry per distinct device ID, keeping the first
        /// occurrence. Example: detections A, B, A give two entries, A and B. Each entry gets a
        /// display name and is filled by ReadInterfaceConfig before it is added.
        /// </summary>
        private void MapToRennerexInterfaces(List<DetectedInterface> detectedInterfaces)
        {
            rennerexInterfaces?.Clear();
            foreach (var interfaceItem in detectedInterfaces)
            {
                if (rennerexInterfaces.Find(foundIntr => foundIntr.deviceId == interfaceItem.foundInterface.ID) == null)
                {
                    RennerexInterface senInterface = new RennerexInterface();
                    senInterface.deviceId = interfaceItem.foundInterface.ID;
                    senInterface.deviceName = interfaceItem.foundInterface.DeviceName;
                    // Casts the wrapper's numeric type value; values without a matching case
                    // display as "Unknown" in GetInterfaceName.
                    senInterface.interfaceType = (RennerexInterfaceType)interfaceItem.foundInterface.InterfaceType;
                    string driveLetter = interfaceItem.foundInterface.IsDriveObject ? interfaceItem.foundInterface.ID : "";
                    // Example: a drive object with ID "E:" and type USB_TT4 gets "E: " plus the
                    // USB_TT4 resource text. A non-drive object gets the same text with a leading
                    // space.
                    senInterface.interfaceName = string.Format("{0} {1}", driveLetter, GetInterfaceName(senInterface.interfaceType));
                    dniWrapper.ReadInterfaceConfig(interfaceItem.foundInterface.ID, senInterface);
                    rennerexInterfaces?.Add(senInterface);
                }
            }
        }

        /// <summary>
        /// Fills the cache lazily the same way DownloadMonitor_Old does, and returns null when no
        /// device matches. Any failure is replaced by a bare Exception that carries no message or
        /// inner exception.
        /// </summary>
        private RennerexInterface GetInterfaceByDeviceId(string deviceId)
        {
            try
            {
                LOGGER.Info("Get Interface by Device Id : {0}", deviceId);
                if (rennerexInterfaces == null || rennerexInterfaces.Count == 0)
                {
                    List<DetectedInterface> detectedInterfaces = dniWrapper.GetInterfaces(RefreshMonitors);
                    MapToRennerexInterfaces(detectedInterfaces);
                }
                return rennerexInterfaces?.FirstOrDefault(x => x.deviceId.Equals(deviceId));
            }
            catch (Exception)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Maps each listed type to its TrayAppResource text; every other value yields "Unknown".
        /// </summary>
        private string GetInterfaceName(RennerexInterfaceType interfaceType)
        {
            string interfaceName = "Unknown";
            switch (interfaceType)
            {
                case RennerexInterfaceType.SERIAL_INTERFACE_PLUS:
                    interfaceName = TrayAppResource.s_sSERIAL_INTERFACE_PLUS;
                    break;
                case RennerexInterfaceType.SERIAL_FIXTURE:
                    interfaceName = TrayAppResource.s_sSERIAL_FIXTURE;
                    break;
                case RennerexInterfaceType.USB_INTERFACE_PLUS:
                    interfaceName = TrayAppResource.s_sUSB_INTERFACE_PLUS;
                    break;
                case RennerexInterfaceType.USB_RENNEREX_RF_CABLE:
                    interfaceName = TrayAppResource.s_sUSB_RENNEREX_RF_CABLE;
                    break;
                case RennerexInterfaceType.USB_TT4:
                    interfaceName = TrayAppResource.s_sUSB_TT4;
                    break;
                case RennerexInterfaceType.USB_TT4MA_SERIAL:
                    interfaceName = TrayAppResource.s_sUSB_TT4MA_SERIAL;
                    break;
                case RennerexInterfaceType.USB_TT4MA_DRIVE:
                    interfaceName = TrayAppResource.s_sUSB_TT4MA_DRIVE;
                    break;
                case RennerexInterfaceType.TT_MINI:
                    interfaceName = TrayAppResource.s_sTT_MINI;
                    break;
                case RennerexInterfaceType.USB_VAXALERT_SERIAL:
                    interfaceName = TrayAppResource.s_sUSB_VAXALERT_SERIAL;
                    break;
                case RennerexInterfaceType.USB_VAXALERT_DRIVE:
                    interfaceName = TrayAppResource.s_sUSB_VAXALERT_DRIVE;
                    break;
                case RennerexInterfaceType.USB_TTGEO_SERIAL:
                    interfaceName = TrayAppResource.s_sUSB_TTGEO_SERIAL;
                    break;
                case RennerexInterfaceType.USB_TTGEO_DRIVE:
                    interfaceName = TrayAppResource.s_sUSB_TTGEO_DRIVE;
                    break;
                case RennerexInterfaceType.USB_TTDIRECT_DRIVE:
                    interfaceName = TrayAppResource.s_sUSB_TTDIRECT_DRIVE;
                    break;
                case RennerexInterfaceType.USB_TTDIRECT_SERIAL:
                    interfaceName = TrayAppResource.s_sUSB_TTDIRECT_SERIAL;
                    break;
                case RennerexInterfaceType.USB_TT_MINI_CABLE:
                    interfaceName = TrayAppResource.s_sUSB_TT_MINI_CABLE;
                    break;
                case RennerexInterfaceType.USB_TTULTRA_DRIVE:
                    interfaceName = TrayAppResource.s_sUSB_TTULTRA_DRIVE;
                    break;
                case RennerexInterfaceType.USB_TTULTRA_SERIAL:
                    interfaceName = TrayAppResource.s_sUSB_TTULTRA_SERIAL;
                    break;
                default:
                    interfaceName = "Unknown";
                    break;
            }
            return interfaceName;
        }

        /// <summary>
        /// Callback handed to the wrapper. It rebuilds the cache from the new detections and pushes
        /// them to the hub through RefreshInterfaces.
        /// </summary>
        private void RefreshMonitors(List<DetectedInterface> detectedInterfaces)
        {
            LOGGER.Info("  Inside Refresh Monitors method with count {0}", detectedInterfaces.Count);
            MapToRennerexInterfaces(detectedInterfaces);
            myHub?.Invoke<List<RennerexInterface>>("RefreshInterfaces", rennerexInterfaces);
        }

        /// <summary>
        /// Hands the configuration straight to the wrapper, with no logging and no hub
        /// notification, and ignores the result.
        /// </summary>
        public void TryConfigure(string deviceName, BasicConfig config)
        {
            dniWrapper.TryConfigure(deviceName, config);
        }

        public void TryConfigure(string deviceName, string configString)
        {
            try
            {
                LOGGER.Info(string.Format("  Entering  TryConfigure {0} Config : {1}", deviceName, configString));
                BasicConfig configObj = new BasicConfig();
                // GetConfigFromString fills configObj through the ref parameter.
                Utility.GetConfigFromString(configString, ref configObj);
                var success = dniWrapper.TryConfigure(deviceName, configObj);
                if (success)
                {
                    // On success WriteConfigDone runs on a separate thread. On failure the hub
                    // gets WriteConfigFailed with "SIGNALR_ERROR_XXX", and exceptions are only
                    // logged.
                    var downloadThread = new Thread(async () => await WriteConfigDone(deviceName, "sWriteConfig_Success"));
                    downloadThread.Start();
                    LOGGER.Info("  Successfully Configured Monitorand notified signalR method DownloadDone");
                }
                else
                {
                    LOGGER.Info(string.Format("  TryConfigure() - Unable configure Monitor {0}", deviceName));
                    myHub?.Invoke<string>("WriteConfigFailed", "SIGNALR_ERROR_XXX");
                }
            }
            catch (Exception ex)
            {
                LOGGER.Error(string.Format("  Exception in SignalRHandler.TryConfigureMonitor({0}) : {1} {2}", deviceName, ex.Message, ex.StackTrace));
            }
        }
        #endregion

        #region Monitor Config

        /// <summary>
        /// Passes the wrapper's configuration text to SetConfig. Failures send SIGNALR_ERROR_100,
        /// the same code GetInterfaces uses.
        /// </summary>
        public void GetConfig(string deviceId)
        {
            LOGGER.Debug("************  Get GetConfig  ************");
            LOGGER.Debug("Entering GetConfig Hub Method");
            try
            {
                LOGGER.Info("1.1 Retrieving the Configuration.");
                string configObj = dniWrapper.GetConfig(deviceId);
                LOGGER.Info(string.Format("1.2 Invoking SetConfig on Hub Server {0} Config is : {1}", Environment.NewLine, configObj));
                myHub?.Invoke<string>("SetConfig", configObj);
            }
            catch (Exception ex)
            {
                LOGGER.Error(string.Format("Exception occured during GetConfig - {0}", ex.Message));
                myHub?.Invoke<string>("RequestFailed", "SIGNALR_ERROR_100");
            }
            LOGGER.Debug("--------------------------------------------------------------------------");
        }

        /// <summary>
        /// Like GetConfig, but it fetches a BasicConfig object and sends it through SetConfigObj.
        /// </summary>
        public void GetConfigObj(string deviceId)
        {
            LOGGER.Debug("************  Get GetConfigObj  ************");
            LOGGER.Debug("Entering GetConfigObj Hub Method");
            try
            {
                LOGGER.Info("1.1 Retrieving the Configuration.");
                BasicConfig configObj = dniWrapper.GetConfigObj(deviceId);
                LOGGER.Info(string.Format("1.2 Invoking SetConfig on Hub Server {0} Config is : {1}", Environment.NewLine, configObj));
                myHub?.Invoke<string>("SetConfigObj", configObj);
            }
            catch (Exception ex)
            {
                LOGGER.Error(string.Format("Exception occured during GetConfig - {0}", ex.Message));
                myHub?.Invoke<string>("RequestFailed", "SIGNALR_ERROR_100");
            }
            LOGGER.Debug("--------------------------------------------------------------------------");
        }

        /// <summary>
        /// On success the hub gets WriteConfigDone on a separate thread. A false result sends
        /// WriteConfigFailed with a fixed marker. An exception sends its message plus any inner
        /// message; for example, "Timeout" with no inner exception gives " Timeout, Inner Ex : ".
        /// </summary>
        public void WriteConfig(string deviceId, string configData)
        {
            string error = string.Empty;
            LOGGER.Info(string.Format("  Entering  WriteConfig {0} Config : {1}", deviceId, configData));
            try
            {
                var success = dniWrapper.WriteConfig(deviceId, configData);
                if (success)
                {
                    var downloadThread = new Thread(async () => await WriteConfigDone(deviceId, "sWriteConfig_Success"));
                    downloadThread.Start();
                    LOGGER.Info("  Successfully Configured Monitorand notified signalR method DownloadDone");
                }
                else
                {
                    error = "XXX_TRAY_APP_ERROR_XXX";
                    LOGGER.Info(string.Format("  WriteConfig() -Unable configure Monitor {0}", deviceId));
                    myHub?.Invoke<string[]>("WriteConfigFailed", error);
                }
            }
            catch (Exception ex)
            {
                error = string.Format(" {0}, Inner Ex : {1}", ex.Message, ex.InnerException?.Message);
                LOGGER.Info(string.Format("  Exception Unable configure Monitor {0}; Ex.Message = {1} ST : {2}", deviceId, ex.Message, ex.StackTrace));
                myHub?.Invoke<string[]>("WriteConfigFailed", error);
            }
        }

        #endregion
    }
}
