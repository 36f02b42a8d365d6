using NLog;
using Rennerex.TraditionalMonitorWrapper;
using Rennerex.TrayApp.Interfaces;
using Rennerex.TrayApp.Model;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Unity;
using System.Globalization;

namespace Rennerex.TrayApp
{
    /// <summary>
    /// Entry point to the tray application. This class will initialize the classes, show the tray icon and connect to the hub server.
    /// </summary>
    public class Program
    {
        #region Private Variables.

        #region Static

        /// <summary>
        /// Unity containter to resolve the dependencies.
        /// </summary>
        private static IUnityContainer container;

        /// <summary>
        /// Icon in the System Tray.
        /// </summary>
        private static NotifyIcon trayIcon;

        /// <summary>
        /// SignalR Handler to handle the singalR communication
        /// </summary>
        private static ISignalRHandler signalRHandler;

        /// <summary>Base URL of the Monitor Server. will be filled in by the Arguments</summary>
        public static string monitorServiceBaseUrl;

        /// <summary>Should the PDF should be attached</summary>
        public static bool attachPDF;

        /// <summary>
        /// True, when a debugger is attached.
        /// </summary>
        private static bool isRunningDebug;

        private static Model.Configuration.BasicConfig config;

        #endregion

        #region Instance.

        private static Logger LogFile = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Mutex to allow a single instance of the tray app.
        /// </summary>
        private static Mutex mutex = new Mutex(true, "{8F6F0AC4-B9A1-45fd-A8CF-43F04E6BDE8F}");
        #endregion

        #endregion

        #region Static Methods.

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // With a debugger attached, the command line is ignored and the group id is read from
            // a file. ConnectToSignalR then reads a configuration instead of connecting.
            isRunningDebug = System.Diagnostics.Debugger.IsAttached;
            LogFile.Debug(Environment.NewLine);
            LogFile.Debug(string.Format("****************   Entering Main method of the Program. version : {0} Build:{1} Process Id : {2} Debug? : {3} ***********************************", Constants.TRAYAPP_VERSION, Constants.TRAYAPP_BUILDNO, Process.GetCurrentProcess().Id, isRunningDebug));
            try
            {
                string groupId, baseUrl, culture, hubServerURL;
                if (isRunningDebug)
                {
                    string debugGroupId = string.Empty;
                    using (StreamReader reader = new StreamReader("D:\\GroupID.txt"))
                    {
                        debugGroupId = reader.ReadToEnd();
                    }
                    // This builds one argument in the trayapp:key=value;... form that
                    // ExtractGroupIdFromArgs receives. The file text goes in as read, including
                    // any trailing line break.
                    args = new string[] { string.Format("trayapp:groupid={0};hubserverurl=http://hubserver-test.example/;baseurl=http://hubserver-test.example/;culture=en-US;attachpdf=false", debugGroupId) };
                    config = new Model.Configuration.BasicConfig();
                }
                LogFile.Info("Extracting the parameters from arguments : {0} with Process Id : {1}", args?.Length, Process.GetCurrentProcess().Id);

                if (args == null || args.Length == 0)
                {
                    Console.WriteLine("Empty Arguments cannot start the tray app.");
                    LogFile.Debug("Empty Arguments cannot start the tray app.");
                    Console.Read();
                    return;                  
                }
                // This runs before the single-instance check, so a second instance still parses
                // and logs its arguments.
                Utility.ExtractGroupIdFromArgs(args, out groupId, out baseUrl, out culture, out hubServerURL, out attachPDF);
                LogFile.Info("Extracted parameters. Group Id: {0}, BaseUrl : {1}, Default Culture : {2} HubServerURL : {3} AttachPDF : {4}", groupId, baseUrl, culture, hubServerURL, attachPDF);

                // The zero timeout never blocks. The named mutex is shared across processes, so
                // the first instance gets it (it created the mutex with initial ownership) and any
                // later instance gets false and returns. The static field keeps the mutex for the
                // life of the process.
                if (!mutex.WaitOne(TimeSpan.Zero, true))
                {
                    LogFile.Debug("XXXXXXXXX    Exiting Tray app, as another instance is already running. XXXXXXXXXXXXXXXXXXXXXXXXX");
                    return;
                }

                // The base URL is stored before validation, because CallApiWithStream builds the
                // upload URL from it.
                monitorServiceBaseUrl = baseUrl;

                // A missing group id or base URL ends Main before any icon thread starts, so the
                // process exits.
                if (string.IsNullOrEmpty(groupId))
                {
                    LogFile.Debug("Returning in Tray app, groupId is empty.");
                    return;
                }
                if (string.IsNullOrEmpty(baseUrl))
                {
                    LogFile.Debug("Returning in Tray app, baseUrl is empty.");
                    return;
                }
                // An unknown culture name throws CultureNotFoundException below. That happens
                // before the icon exists, so the catch only logs it. Only the main thread's
                // cultures change.
                if (string.IsNullOrEmpty(culture))
                {
                    LogFile.Info("Cannot find the culture in the arguments. Assigning the default language en-US");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                }
                else
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                }

                LogFile.Info("Initializing the tray icon");
                // The icon is built on another thread, so trayIcon can still be null when
                // UpdateTrayIcon runs below. In that case no balloon appears.
                InitializeTrayIcon();
                // This must run before ConnectToSignalR, which resolves the handler from this
                // container.
                InitializeDependencies();
                LogFile.Info("Connect to signalR");
                ConnectToSignalR(groupId, hubServerURL);
                UpdateTrayIcon(Resources.TrayAppMessages.Connected);

                GC.Collect();
            }
            catch (SignalRException signalREx)
            {
                // Connect replaces any failure with a SignalRException carrying a fixed message.
                UpdateTrayIcon(signalREx.Message);
            }
            catch (TrayAppException trayEx)
            {
                UpdateTrayIcon(trayEx.Message);
            }
            catch (Exception ex)
            {
                LogFile.Error(ex.Message);
                UpdateTrayIcon(Resources.TrayAppMessages.ConnectionError);
            }
        }

        /// <summary>
        /// This method will take the groupId and will start the signalR connection with Monitor Service.
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="hubServerURL"></param>
        private static void ConnectToSignalR(string groupId, string hubServerURL)
        {
            try
            {
                signalRHandler = (ISignalRHandler)container.Resolve(typeof(ISignalRHandler), null);
                if (isRunningDebug)
                {
                    // myHub is never set on this path, so GetConfig's result is logged but not
                    // sent.
                    signalRHandler.GetConfig("COM7");
                    return;
                }
                signalRHandler.Connect(groupId, hubServerURL);
            }
            catch (Exception ex)
            {
                LogFile.Error($"Exception in ConnectToSignalR : {ex.Message}");
                // The exception is rethrown so Main can show the failure in the balloon tip.
                throw;
            }
        }

        /// <summary>
        /// Method to Initialize the Tray Icon and Displays it on the System Tray.
        /// </summary>
        private static void InitializeTrayIcon()
        { // moved to new thread as the icon was not loading properly
            string iconPath = AppDomain.CurrentDomain.BaseDirectory + "cs.ico";
            Thread thread = new Thread(() =>
            {
                trayIcon = new NotifyIcon();
                trayIcon.Text = Constants.TRAYAPP_NAME + "\n" + Constants.TRAYAPP_VERSION;
                trayIcon.Icon = Icon.ExtractAssociatedIcon(iconPath);

                // ContextMenu
                ContextMenu contextMenu = new ContextMenu();
                MenuItem settingsMenuItem = new MenuItem(Resources.TrayAppMessages.Exit);
                // Exit must stay at index 0, because UpdateMenuItems rewrites the text of item 0.
                contextMenu.MenuItems.Add(0, settingsMenuItem);

                // Add menu to tray icon and show it.
                settingsMenuItem.Click += new EventHandler(mnuExit_Click);
                trayIcon.ContextMenu = contextMenu;
                trayIcon.Visible = true;
                Application.Run();
            });
            // The new thread is a foreground thread running a message loop, so the process stays
            // alive after Main returns. Environment.Exit in mnuExit_Click is what ends it.
            thread.Start();
        }

        /// <summary>
        /// Method to update the message in the Balloon Tip of the tray icon of the System Tray.
        /// Will Show the Info Balloon Tip.
        /// </summary>
        /// <param name="message"></param>
        private static void UpdateTrayIcon(string message)
        {
            if (trayIcon != null)
            {
                Console.WriteLine("Updating the ballon tip.");
                trayIcon.BalloonTipIcon = ToolTipIcon.Info;
                trayIcon.BalloonTipTitle = Resources.TrayAppMessages.Title;
                trayIcon.BalloonTipText = message;
                trayIcon.ShowBalloonTip(2000);
            }
        }

        /// <summary>
        /// Will Initialize the Dependencies and will register the types with the Unity container.
        /// </summary>
        private static void InitializeDependencies()
        {
            LogFile.Debug("Initializing the container and registering the types and classes.");
            container = new UnityContainer();
            // These three are single instances per container. SignalRHandler and DNIWrapper get a
            // new instance on each resolve.
            container.RegisterType<DNIDecryptor>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            container.RegisterType<MonitorManager>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            container.RegisterType<Utility>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            container.RegisterType<ISignalRHandler, SignalRHandler>();
            container.RegisterType<IDNIWrapper, DNIWrapper>();
        }

        /// <summary>
        /// Will handle the exit click in the Context menu of the System Tray Icon.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void mnuExit_Click(object sender, EventArgs e)
        {
            bool callSignelrDisconnect = true;
            // When SignalRHandler calls this, sender is a boxed bool: true from ExitTrayApp, and
            // false after a Disconnected state change, when the connection is already gone. A menu
            // click passes the MenuItem, so Disconnect is called.
            if (sender.GetType() == typeof(bool))
            {
                callSignelrDisconnect = (bool)sender;
            }
            if (signalRHandler != null & callSignelrDisconnect)
            {
                // Environment.Exit below does not wait for this task.
                Task.Run(() =>
                {
                    signalRHandler.Disconnect();
                });
            }
            trayIcon.Dispose();
            LogFile.Info("Finally Exiting Tray app..");
            Environment.Exit(0);
        }

        /// <summary>
        /// Method to update the text of the Menu item.
        /// </summary>
        public static void UpdateMenuItems()
        {
            if (trayIcon != null && trayIcon.ContextMenu != null)
            {
                // The resource is read with the calling thread's UI culture, which SetCulture has
                // just set on that thread.
                trayIcon.ContextMenu.MenuItems[0].Text = Resources.TrayAppMessages.Exit;
            }
        }
        #endregion
    }

    public class RennerexMonitor
    {
        public String ID { get; set; }
        public Rennerex.Interfaces.RennerexInterfaceType Type { get; set; }
        public String FilePath { get; set; }
        public String PDFFilePath { get; set; }
        public String ConfigFilePath { get; set; }
        public int DeviceState { get; set; }
        public Boolean IsRunning { get; set; }
        public Boolean IsMultiDrop { get; set; }

    }
}
