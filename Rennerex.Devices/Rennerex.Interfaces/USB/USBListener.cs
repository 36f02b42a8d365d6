using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Rennerex.Devices;

namespace Rennerex.Interfaces.USB
{
    /// <summary>
    /// Subclasses own the list of connected devices. This base turns WMI PnP events into AddDevice
    /// and RemoveDeviceAt calls and matches entries by PNPDeviceID.
    /// </summary>
    public abstract class USBListener
    {
        public enum USBAction
        {
            None, Add, Remove, Modification
        }

        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        /// <summary>
        /// Watcher class is a thread-safe singleton that watches for USB events.It allows only 1 USB event subscriber
        /// in instance of this class.
        /// </summary>
        private class Watcher
        {
            /// <summary>
            /// One shared watcher serves every listener in the process, and WMI detection runs only
            /// while at least one handler is attached.
            /// </summary>
            private static Object instanceLock = new Object();
            private static Watcher instance;
            protected ManagementEventWatcher usbOpMEW;
            private bool usbDetectionRunning = false;
            private EventArrivedEventHandler usbEvent;

            public static Watcher Instance
            {
                get
                {
                    // Only creation is locked, which is enough for concurrent first calls to build
                    // a single Watcher.
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new Watcher();
                        }
                    }
                    return instance;
                }
            }

            // event is thread-safe
            public event EventArrivedEventHandler USBEvent
            {
                // Synchronized locks on the Watcher instance, so add and remove cannot interleave
                // while detection starts or stops.
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add
                {
                    usbEvent += value;
                    // If an earlier start failed, the flag is still false, so the next subscriber
                    // retries the start.
                    if (!usbDetectionRunning)
                    {
                        AddUSBDetection();
                    }
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove
                {
                    usbEvent -= value;
                    if (usbDetectionRunning)
                    {
                        // Detection stops only once the last handler is removed. Removing one of
                        // two identical handlers leaves one attached, so detection keeps running.
                        if ((usbEvent == null) || (usbEvent.GetInvocationList().Length == 0))
                        {
                            RemoveUSBDetection();
                        }
                    }
                }
            }

            private Watcher()
            {
            }

            //Listen for USB events
            private void AddUSBDetection()
            {
                try
                {
                    ManagementScope usbOpMS = new ManagementScope("root\\CIMV2");
                    WqlEventQuery usbOpQuery = new WqlEventQuery();
                    usbOpQuery.EventClassName = "__InstanceOperationEvent";
                    // WMI polls for these intrinsic events, so a change can be reported up to
                    // about one second late.
                    usbOpQuery.WithinInterval = new TimeSpan(0, 0, 1);
                    // Matches every PnP entity, not only USB ones. The class name of each arriving
                    // event tells creation, deletion and modification apart.
                    usbOpQuery.Condition = @"TargetInstance ISA 'Win32_PnPEntity'";

                    usbOpMEW = new ManagementEventWatcher(usbOpMS, usbOpQuery);

                    usbOpMEW.EventArrived += new EventArrivedEventHandler(usbOpMEW_EventArrived);
                    usbOpMEW.Start();
                    usbDetectionRunning = true;
                }
                catch (Exception ex)
                {
                    logger.Error("USBListener AddUSBDetection Exception: " + ex.Message, ex);
                    // usbOpMEW may already hold the watcher if Start threw. The running flag stays
                    // false in that case.
                    if (usbOpMEW != null)
                    {
                        usbOpMEW.Stop();
                    }
                }
            }

            protected void RemoveUSBDetection()
            {
                if (usbOpMEW != null)
                {
                    // Errors while stopping are ignored, so the field and the flag are always
                    // reset.
                    try
                    {
                        usbOpMEW.Stop();
                        usbOpMEW.Dispose();
                    }
                    catch (Exception Ex2) { }

                    usbOpMEW = null;
                }
                usbDetectionRunning = false;
            }

            private void usbOpMEW_EventArrived(object sender, EventArrivedEventArgs e)
            {
                // Copying to a local keeps a handler removed on another thread from making the
                // field null between the check and the call.
                EventArrivedEventHandler handler = usbEvent;
                if (handler != null)
                {
                    handler(sender, e);
                }
            }

        }

        #region abstract methods

        /**
         * Derivatives of this class should create an implementation of 
         * IUSBListenerDevice, and call the various USBListener methods
         * to manage connected USB devices. 
         */
        protected abstract IUSBListenerDevice AddDevice(ManagementBaseObject obj, USBAction action);
        
        /**
         * Remove the device from the list of connected USB devices, and call
         * USBListener methods to manage the action.  Not all USB event handlers
         * require this method.
         */ 
        protected abstract void RemoveDeviceAt(int index, USBAction action);
        /**
         * Get device at index in the list of connected USB devices
         */ 
        protected abstract IUSBListenerDevice GetConnectedDeviceAt(int index);
        /**
         * Return the COUNT of the number of connected USB devices
         */ 
        protected abstract int GetConnectedDeviceCount();

        #endregion

        #region Non-Abstract methods
        /// <summary>
        /// Locks for event notifications.
        /// </summary>
        private Object eventLock = new Object();

        /// <summary>
        /// USBListener
        /// </summary>
        public USBListener()
        {
            // Unsubscribes at process exit so the shared watcher can stop once no listener
            // remains.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => { RemoveUSBDetection(); };          
        }

        /// <summary>
        /// Detect currently connected STLog USB devices.
        /// </summary>
        protected void DetectCurrentDevices()
        {
            // Runs without the event lock; wrap it in RunWithEventLock to keep it from
            // interleaving with arriving events. An exception ends the scan, and devices added
            // before it stay in the list.
            try
            {
                foreach (ManagementObject currentUSBDevice in USBUtil.GetAllPnPDevices())
                {
                    AddDeviceUnique(currentUSBDevice, USBListener.USBAction.None);
                }
            }
            catch (Exception Ex)
            {
                logger.Error("USBListener::DetectCurrentDevices error:" + Ex.Message, Ex);
            }
        }

        //Listen for USB events
        protected void AddUSBDetection()
        {
            // Each call attaches another handler. Each RemoveUSBDetection call detaches one,
            // because delegates for the same method and instance compare equal.
            Watcher.Instance.USBEvent += new EventArrivedEventHandler(EventArrived);
        }

        protected void RemoveUSBDetection()
        {
            Watcher.Instance.USBEvent -= new EventArrivedEventHandler(EventArrived);
        }

        //Locate STLog device in device list, and remove
        private void RemoveDeviceWithMBO(ManagementBaseObject obj, USBAction action)
        {
            int index = FindIndexOfDeviceWithMBO(obj);
            if (index >= 0)
            {
                RemoveDeviceAt(index, action);
            }
        }

        private int FindIndexOfDeviceWithMBO(ManagementBaseObject obj)
        {
            // A null object or a missing PNPDeviceID gives a null ID, which matches an entry whose
            // USBDeviceID is null.
            string pnpDeviceID = (obj == null || obj["PNPDeviceID"] == null) ? null : obj["PNPDeviceID"].ToString();
            // Searching from the end returns the highest index when several entries share an ID,
            // and -1 when none match.
            for (int i = GetConnectedDeviceCount() - 1; i >= 0; i--)
            {
                if (GetConnectedDeviceAt(i).USBDeviceID == pnpDeviceID)
                {
                    return i;
                }
            }
            return -1;
        }

        //Add a USB device that is connected
        private void AddDeviceUnique(ManagementBaseObject obj, USBAction action)
        {
            // Add skips the duplicate check, so the same ID can be listed twice. None and
            // Modification add only when the ID is absent.
            if (FindIndexOfDeviceWithMBO(obj) < 0 || action == USBAction.Add)
                //don't check if we're expliciting trying to add a new device beceause
                //the same device can produce two different add events after after connect first
            {
                AddDevice(obj, action);
            }
        }


        //Event signalling a change has occured to USB device list connected to PC
        private void EventArrived(object sender, EventArrivedEventArgs e)
        {
            try
            {
                // Read outside the lock. An empty type falls to the default case and leaves the
                // device list unchanged.
                String usbAction = GetEventType(e);

                // RunWithEventLock takes the same lock, so subclass actions never run alongside
                // event handling.
                lock (eventLock)
                {
                    logger.Trace("usbOpMEW_EventArrived():" + usbAction);
                    foreach (PropertyData pd in e.NewEvent.Properties)
                    {
                        if (pd.Name == "TargetInstance")
                        { //device that is changed is handled here

                            ManagementBaseObject mbo = (ManagementBaseObject)pd.Value;
                            //action determined for change to USB device
                            switch (usbAction)
                            {
                                case "__InstanceCreationEvent":
                                    AddDeviceUnique(mbo, USBAction.Add);
                                    break;
                                case "__InstanceDeletionEvent": //device removed 
                                    RemoveDeviceWithMBO(mbo, USBAction.Remove);
                                    break;
                                case "__InstanceModificationEvent": //device reset
                                    AddDeviceUnique(mbo, USBAction.Modification); //the modification appears before the actual connect. AddDeviceUnique won't do anything (assumign Add already happened).
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (pd.Name == "PreviousInstance" && usbAction == "__InstanceModificationEvent")
                        {
                            //second leg of device modification (reset)
                            ManagementBaseObject oldMbo = (ManagementBaseObject)pd.Value;
                            // The device matching the old instance's ID is removed with the
                            // Modification action.
                            RemoveDeviceWithMBO(oldMbo, USBAction.Modification);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and dropped so that none reach the WMI callback thread.
                logger.Error("USBListener usbAddedMEW_EventArrived Exception: " + ex.Message, ex);
            }
        }

        //Return USB event type
        private String GetEventType(EventArrivedEventArgs e)
        {
            if (e == null || e.NewEvent == null || e.NewEvent.ClassPath == null || e.NewEvent.ClassPath.ClassName == null)
            {
                return "";
            }
            return e.NewEvent.ClassPath.ClassName;
        }


        private static string ExtractParameterFromProperties(ManagementBaseObject mbo, string parameter, bool getValue = false)
        {
            if (mbo != null && mbo.Properties[parameter] != null && mbo.Properties[parameter].Value != null)
            {
                return mbo.Properties[parameter].Value.ToString();
            }
            return null;
        }

        /// <summary>
        /// Run this method within the context defining the lock for events, allowing serialization
        /// 
        /// This blocks any pending events (adds/removes) from being handled by this class while the action runs
        /// </summary>
        /// <param name="action"></param>
        protected void RunWithEventLock(Action action)
        {
            // Monitor locks are reentrant, so calling this from AddDevice or RemoveDeviceAt during
            // event handling does not deadlock.
            lock (eventLock)
            {
                action();
            }
        }
        #endregion

    }

}
