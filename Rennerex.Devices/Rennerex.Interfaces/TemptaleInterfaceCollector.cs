using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Collections.ObjectModel;
using System.Management;

using Rennerex.Devices;
using Rennerex.Interfaces.USB;
using Rennerex.Interfaces.PnP;

namespace Rennerex.Interfaces
{
    /// <summary>
    /// Collects all available Temptale interfaces that are plugged in.
    /// Static interface to USBListener class
    /// </summary>
    public class TemptaleInterfaceCollector : USBListener
    {
        #region Nested Classes, Enums

        /// <summary>
        /// Return status for operations on temptale interfaces
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// Operation worked
            /// </summary>
            Success = 0,
            /// <summary>
            /// Unknown result
            /// </summary>
            Unknown,
            /// <summary>
            /// Interface requested does not exist
            /// </summary>
            InterfaceNotFound,
            /// <summary>
            /// An interface change was requested but this interface
            /// never appeared in the inactive interfaces list
            /// </summary>
            InterfaceNeverInactivated,
            /// <summary>
            /// Cannot move from inactive to active because this name is already taken
            /// </summary>
            InterfaceAlreadyExists,
            /// <summary>
            /// The interface failed to init during activation
            /// </summary>
            InterfaceInitFail
        }

        /// <summary>
        /// Event handler for when the interface collection changes
        /// </summary>
        /// <param name="added">The list interfaces that have been added</param>
        /// <param name="removed">IDs of the interfaces that have been removed</param>
        public delegate void InterfaceCollectionChanged(ReadOnlyCollection<TemptaleInterface> added, List<string> removed);

        #endregion

        #region Members

        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        // Singleton private instance.
        private static TemptaleInterfaceCollector instance = null;
        private static object instanceLock = new object();

        // Private members for initialization
        private static object initLock = new object();

        // Members for interfaces and serial ports
        private bool isInitialized = false;
        private bool isShutdown = false;

        /// <summary>
        /// Minimum age of a PnP object before SetInterfaceActive will identify and init it again.
        /// </summary>
        private static readonly TimeSpan MINIMUM_TIME_TO_ACTIVATION = TimeSpan.FromMilliseconds(500);

        // Singleton event hook for subscribing to an interface change
        /// <summary>
        /// This event is dispatched whenever an interface is added or removed to the collector.
        /// The dispatch occurs on its own thread that need not be the thread to subscribe.
        /// </summary>
        public event InterfaceCollectionChanged InterfaceCollectionUpdate;    // triggered when the collection is changed (e.g. after rescan)

        /// <summary>
        /// Static event hook for when the interface collection changes
        /// </summary>
        [Obsolete("OnInterfaceCollectionChanged is deprecated, please use the singleton event InterfaceCollectionUpdate instead")]
        public static new InterfaceCollectionChanged OnInterfaceCollectionChanged = null;

        // Instance-wide singleton members
        private ObservableCollectionPlus<ITemptaleInterfacePnP> connectedDevices = new ObservableCollectionPlus<ITemptaleInterfacePnP>();
        /// <summary>
        /// Guards activeInterfaces and inactiveInterfaces; connectedDevices is not protected by
        /// this lock.
        /// </summary>
        private object interfaceCollectionLocker = new object();
        private List<TemptaleInterface> activeInterfaces = new List<TemptaleInterface>();
        private List<TemptaleInterface> inactiveInterfaces = new List<TemptaleInterface>();

        #endregion

        #region Singleton Members

        /// <summary>
        /// Instance Property of the singleton object.
        /// Implemented with double-checked locking pattern.
        /// </summary>
        public static TemptaleInterfaceCollector Instance
        {
            get
            {
                // The unlocked check avoids taking the lock on every access once the instance
                // exists.
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        // Checked again under the lock so only one thread constructs the instance.
                        if (instance == null)
                        {
                            instance = new TemptaleInterfaceCollector();
                        }
                    }
                }

                return instance;
            }
        }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// singleton constructor
        /// </summary>
        private TemptaleInterfaceCollector()
            : base()
        {
        }

        #endregion

        #region Overrides of USB-listening functions

        /// <summary>
        /// Adds a device to the collection.
        /// Called in response to a USB change event, implemented from USBListener.
        /// </summary>
        /// <param name="obj">Management object associated with the change, to be dissected for device info</param>
        /// <param name="action">The USB action that caused the change</param>
        protected override IUSBListenerDevice AddDevice(ManagementBaseObject obj, USBAction action)
        {
            ITemptaleInterfacePnP inf = ModularPnPIdentifier.Instance.GetInterfaceForUSBAdd(obj);

            if (inf != null)
            {
                logger.Trace("Initting new device");

                if (!inf.Initialized && !inf.Initializing)
                {
                    // The handler is attached before Initialize is queued, so completion cannot
                    // fire before anyone is listening. A device that is already initialized or
                    // initializing gets no handler here, and none of its interfaces are built by
                    // this path.
                    inf.OnInitComplete += dev_OnInitComplete;

                    ThreadPool.QueueUserWorkItem(new WaitCallback(StartInitDevice), inf);
                }

                // Queued whether or not init was started, so a device is tracked even before its
                // interfaces exist.
                connectedDevices.QueueAdd(inf);
            }

            return inf;
        }

        private void StartInitDevice(object state)
        {
            // Anything that is not an ITemptaleInterfacePnP is ignored.
            ITemptaleInterfacePnP inf = state as ITemptaleInterfacePnP;

            if (inf != null)
            {
                // Runs on a pool thread; the result arrives through OnInitComplete, not through a
                // return value here.
                inf.Initialize();
            }
        }

        /// <summary>
        /// Remove the device at the previously retrieved index i
        /// </summary>
        /// <param name="index">The index returned from IndexOfDevice</param>
        protected override void RemoveDeviceAt(int index, USBAction action)
        {
            // index must come from the base class lookup against connectedDevices; an index out of
            // range throws here.
            ITemptaleInterfacePnP dev = connectedDevices[index];
            connectedDevices.QueueRemove(dev);

            lock (interfaceCollectionLocker)
            {
                // remove any associated interfaces, which may not be contiguous
                List<TemptaleInterface> removedInterfaces = new List<TemptaleInterface>();

                // A device can own several interfaces spread through both lists, so both are
                // scanned, and removal happens after scanning rather than while iterating.
                activeInterfaces.ForEach(inf =>
                {
                    if (inf.InterfacePnP == dev)
                        removedInterfaces.Add(inf);
                });

                inactiveInterfaces.ForEach(inf =>
                {
                    if (inf.InterfacePnP == dev)
                        removedInterfaces.Add(inf);
                });

                if (removedInterfaces.Count > 0)
                {
                    foreach (var removedInf in removedInterfaces)
                    {
                        // The message is formatted before Dispose so the interface's properties
                        // are read while it is still live.
                        string msg = string.Format(Properties.Resources.InterfaceRemoved, removedInf.InterfaceType, removedInf.ID);
                        activeInterfaces.Remove(removedInf);
                        inactiveInterfaces.Remove(removedInf);
                        removedInf.Dispose();
                        InterfaceEventNotifier.Information(msg);
                    }

                    // dispatch a change collection event
                    DispatchInterfaceChange(new List<TemptaleInterface>(), removedInterfaces.Select(inf => inf.ID).ToList());
                }
            }
        }

        /// <summary>
        /// Returns the ITemptaleInterfacePnP at the index returned by GetCollectionDeviceIndex
        /// </summary>
        /// <param name="index">The index as returned by GetCollectionDeviceIndex</param>
        /// <returns>The object conforming to IUSBListenerdevice at the index</returns>
        protected override IUSBListenerDevice GetConnectedDeviceAt(int index)
        {
            return this.connectedDevices[index];
        }

        /// <summary>
        /// Returns the count of all connected USB devices, assumes a lock is held for the collection
        /// </summary>
        /// <returns>Integer of the count of USB devices previously detected</returns>
        protected override int GetConnectedDeviceCount()
        {
            return this.connectedDevices.Count;
        }

        /// <summary>
        /// Dispatches a notification to whoever may be listening
        /// </summary>
        /// <param name="added">List of added interfaces</param>
        /// <param name="removed">List of interface IDs removed</param>
        private void DispatchInterfaceChange(List<TemptaleInterface> added, List<string> removed)
        {
            // queue the event to occur on another thread
            ThreadPool.QueueUserWorkItem(new WaitCallback(DispatchChangeEventAsync),
                new object[] { added, removed });
        }

        /// <summary>
        /// Asynch wrapper for dispatching the interface change event.
        /// </summary>
        /// <param name="state">Object state, assumes a two-object array with List of TemptaleInterface and List of string</param>
        private void DispatchChangeEventAsync(object state)
        {
            try
            {
                // state must be the two-element array built by DispatchInterfaceChange; any other
                // shape throws and is logged below.
                object[] elements = (object[])state;
                List<TemptaleInterface> added = (List<TemptaleInterface>)elements[0];
                List<string> removed = (List<string>)elements[1];

                // Copied to a local so an unsubscribe on another thread between the check and the
                // call cannot null it.
                InterfaceCollectionChanged handler = InterfaceCollectionUpdate;  // snapshot in case it changes

                // only notify when something was added or removed
                if (added.Count > 0 || removed.Count > 0)
                {
                    // fire off the new singleton dispatched event first
                    if (handler != null)
                        handler(new ReadOnlyCollection<TemptaleInterface>(added), removed);

                    // Static delegate OnInterfaceCollectionChanged is obsolete, but supported
#pragma warning disable CS0618 // Type or member is obsolete
                    if (OnInterfaceCollectionChanged != null)
                        OnInterfaceCollectionChanged(new ReadOnlyCollection<TemptaleInterface>(added), removed);
#pragma warning restore CS0618 // Type or member is obsolete
                }
            }
            catch (Exception e)
            {
                logger.Error("TemptaleInterfaceCollector::DispatchChangeEventAsync(). Error.", e);
            }
        }

        /// <summary>
        /// Handler for the PnP device's completion of init
        /// </summary>
        /// <param name="sender">assumed IDevicePnP interface as sender</param>
        private void dev_OnInitComplete(object sender)
        {
            ITemptaleInterfacePnP dev = sender as ITemptaleInterfacePnP;

            // The Contains check drops a device that was removed or flushed by Rescan before its
            // init finished, so it yields no interfaces.
            if (sender != null && dev.InitSucceeded && this.connectedDevices.Contains(dev))
            {
                // notify that the device just plugged in can now have its interfaces added
                List<TemptaleInterface> added = new List<TemptaleInterface>();

                // obtain the list of ports serviced by this device
                added.AddRange(dev.BuildTemptaleInterfaces());

                lock (interfaceCollectionLocker)
                {
                    // put the built list of ports into the inactive list
                    inactiveInterfaces.AddRange(added);
                }

                // dispatch a change collection event
                DispatchInterfaceChange(added, new List<string>());
            }
        }

        #endregion

        #region Private methods


        /// <summary>
        /// Registered once in Initialize, so detection is removed when the process exits.
        /// </summary>
        private void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            Shutdown();
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Legacy interface to the collector, kept for backwards compatibility.
        /// Call Instance.Rescan() instead.
        /// </summary>
        [Obsolete("DetectInterfaces() is deprecated, please use Initialize() instead to start detection and Rescan() to flush and rescan the list.")]
        public static void DetectInterfaces()
        {
            Instance.Rescan();
        }

        /// <summary>
        /// Static method for API access to the interface collection
        /// Call Instance.ActiveInterfaces() instead.
        /// </summary>
        /// <param name="bincludeDrives">If true, also collect drives, otherwise omit them</param>
        /// <returns>The read-only list of active interfaces</returns>
        [Obsolete("GetActiveInterfaces() is deprecated, please use the singleton Instance.ActiveInterfaces() instead.")]
        public static ReadOnlyCollection<TemptaleInterface> GetActiveInterfaces(bool bincludeDrives = false)
        {
            return Instance.ActiveInterfaces(bincludeDrives);
        }

        /// <summary>
        /// Static method for API access to the inactive interface collection
        /// Call Instance.InactiveInterfaces()
        /// </summary>
        /// <returns>The read-only list of inactive interfaces</returns>
        [Obsolete("GetInactiveInterfaces() is deprecated, please use the singleton Instance.InactiveInterfaces() instead.")]
        public static ReadOnlyCollection<TemptaleInterface> GetInactiveInterfaces()
        {
            return Instance.InactiveInterfaces();
        }

        /// <summary>
        /// Static method for setting an interface inactive.
        /// Call Instance.SetInterfaceInactive(ID)
        /// </summary>
        /// <param name="ID">The interface to set inactive</param>
        /// <returns>Status.Success if operation successful or other status fail code</returns>
        [Obsolete("SetInactive() is deprecated, please use the singleton Instance.SetInterfaceInactive() instead.")]
        public static Status SetInactive(string ID)
        {
            return Instance.SetInterfaceInactive(ID);
        }

        /// <summary>
        /// Static method for setting an interface active.
        /// Call Instance.SetInterfaceActive(ID, try_serial_fixture)
        /// </summary>
        /// <param name="ID">The ID of the port that used to be inactive</param>
        /// <param name="try_serial_fixture">Whether or not to try SERIAL_FIXTURE protocol</param>
        /// <returns>Status.Success if operation successful or other status fail code</returns>
        [Obsolete("SetActive() is deprecated, please use the singleton Instance.SetInterfaceActive() instead.")]
        public static Status SetActive(string ID, bool try_serial_fixture)
        {
            return Instance.SetInterfaceActive(ID, try_serial_fixture);
        }
        #endregion

        #region Singleton Instance Methods

        /// <summary>
        /// Represents the initialization of the singleton.
        /// Detects current Temptale instruments and activates the USB listener.
        /// The collection begins to collect as soon as this method returns.
        /// </summary>
        public void Initialize()
        {
            if (!isInitialized)
            {
                lock (initLock)
                {
                    // The second check stops two threads that both passed the outer check from
                    // registering ProcessExit and USB detection twice.
                    if (!isInitialized)
                    {
                        // Always remove interfaces on application exit.
                        AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);

                        AddUSBDetection();

                        DetectCurrentDevices();

                        // Set last, so the unlocked check above sees true only after the initial
                        // detection has finished.
                        isInitialized = true;
                    }
                }
            }
        }

        /// <summary>
        /// Performs a Rescan of the currently plugged-in devices.
        /// Comparible to calling Initialize() again but can be used before Initialize.
        /// </summary>
        public void Rescan()
        {
            bool bInitialized = false;

            if (!isInitialized)
            {
                lock (initLock)
                {
                    if (!isInitialized)
                    {
                        // Monitor locks are re-entrant, so Initialize can take initLock again on
                        // this thread without deadlocking.
                        Initialize();

                        bInitialized = true;
                    }
                }
            }

            // When this call did the first Initialize, the lists were just filled by it, so the
            // flush and second scan are skipped.
            if (!bInitialized)
            {
                lock (interfaceCollectionLocker)
                {
                    // The IDs are captured before the lists are cleared. The queued event holds
                    // this list and runs on a pool thread, so clearing afterwards does not empty
                    // it.
                    List<string> removedIds = activeInterfaces.Concat(inactiveInterfaces).Select(inf => inf.ID).ToList();
                    activeInterfaces.ForEach(inf => inf.Dispose());
                    // A subscriber that calls back into this class blocks until Rescan releases
                    // the lock.
                    DispatchInterfaceChange(new List<TemptaleInterface>(), removedIds);
                    connectedDevices.Clear();
                    activeInterfaces.Clear();
                    inactiveInterfaces.Clear();

                    DetectCurrentDevices();
                }
            }
        }

        /// <summary>
        /// Shuts down the singleton.
        /// Unregisters this instance from the USB listener.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                lock (initLock)
                {
                    // Runs at most once and only after Initialize. isInitialized is never reset,
                    // so Initialize cannot start detection again after Shutdown.
                    if (isInitialized && !isShutdown)
                    {
                        RemoveUSBDetection();

                        isShutdown = true;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("TemptaleInterfaceCollector::Shutdown() error.", e);
            }
        }

        /// <summary>
        /// Public accessor of the interface collection held by the singleton
        /// </summary>
        /// <param name="bincludeDrives">If true, also collect drives, otherwise omit them</param>
        /// <returns>The read-only list of active interfaces</returns>
        public ReadOnlyCollection<TemptaleInterface> ActiveInterfaces(bool bincludeDrives = false)
        {
            lock (interfaceCollectionLocker)
            {
                // Both branches return a copy, so later changes to the lists do not show up in the
                // returned collection. By default, drive objects are left out.
                if (bincludeDrives)
                    return new ReadOnlyCollection<TemptaleInterface>(activeInterfaces.ToList());
                else
                    return new ReadOnlyCollection<TemptaleInterface>(
                        activeInterfaces.Where(x => !x.IsDriveObject).ToList());
            }
        }

        /// <summary>
        /// Public accessor of the inactive interface collection held by the singleton
        /// </summary>
        /// <returns>The read-only list of inactive interfaces</returns>
        public ReadOnlyCollection<TemptaleInterface> InactiveInterfaces()
        {
            lock (interfaceCollectionLocker)
            {
                // Copy taken under the lock; the caller may enumerate it freely.
                return new ReadOnlyCollection<TemptaleInterface>(inactiveInterfaces.ToList());
            }
        }

        /// <summary>
        /// Move the port with the given ID from the active interfaces to inactive interfaces.
        /// </summary>
        /// <param name="ID">The ID of the port that should be moved which existed in the active list</param>
        /// <returns>Status.Success if operation successful or other status fail code</returns>
        public Status SetInterfaceInactive(string ID)
        {
            try
            {
                lock (interfaceCollectionLocker)
                {
                    // try to move the specified port from active to inactive
                    TemptaleInterface temptale_interface = activeInterfaces.SingleOrDefault(x => x.ID == ID);

                    if (temptale_interface != null)
                    {
                        // remove the found port, close it, and move it to the inactive list
                        activeInterfaces.Remove(temptale_interface);
                        // Disposed before the move; inactive entries are only used for their ID,
                        // name, type and PnP when reactivated.
                        temptale_interface.Dispose();

                        // if the interface PnP is the unknown type, take into consideration that the device may respond
                        // as a different one when reactivated
                        if (temptale_interface.InterfacePnP is UnknownSerialPnPInterface)
                        {
                            // Only the unknown serial case is rebuilt as UNKNOWN, so
                            // SetInterfaceActive runs detection again. Every other type goes into
                            // the inactive list as the disposed object, and reactivation builds a
                            // fresh one from its ID, name, type and PnP.
                            temptale_interface = new TemptaleInterface(
                                temptale_interface.ID,
                                temptale_interface.DeviceName,
                                RennerexInterfaceType.UNKNOWN, false,
                                temptale_interface.InterfacePnP);
                        }

                        inactiveInterfaces.Add(temptale_interface);
                        InterfaceEventNotifier.Information(
                            string.Format(Properties.Resources.InterfaceExcluded, temptale_interface.ID));                        
                        return Status.Success;
                    }

                    return Status.InterfaceNotFound;
                }
            }
            catch (Exception e)
            {
                // Any exception from the move, including a duplicate ID, ends in Status.Unknown.
                InterfaceEventNotifier.Error(
                    string.Format(Properties.Resources.InterfaceExcludeError, ID, e.Message));
            }

            return Status.Unknown;
        }

        /// <summary>
        /// Move the port with the given ID from the inactive interfaces to active interfaces.
        /// </summary>
        /// <param name="ID">The ID of the port that should be moved which existed in the inactive list</param>
        /// <param name="try_serial_fixture">Bool if the old serial fixture protocol should be attempted or not</param>
        /// <returns>Status.Success if operation successful or other status fail code</returns>
        public Status SetInterfaceActive(string ID, bool try_serial_fixture)
        {
            try
            {
                lock (interfaceCollectionLocker)
                {
                    // An ID found in the active list returns InterfaceAlreadyExists without
                    // touching the inactive list, keeping an ID out of both lists at once.
                    TemptaleInterface temptale_interface = activeInterfaces.SingleOrDefault(
                        x => x.ID == ID);

                    // halt if it's already in the active list
                    if (temptale_interface == null)
                    {
                        // try to move the specified port from inactive into active
                        TemptaleInterface unknown_inf = inactiveInterfaces.SingleOrDefault(
                            ip => ip.ID == ID);

                        if (unknown_inf != null)
                        {
                            // make sure a certain window of time has elapsed since the interface was spawned
                            // before attempting another pnp identification and init of it
                            // this is necessary because (especially in thermometer case) we are frequently reactivating
                            // very quickly with the same PnP interface which we are attempting to re-init
                            
                            TimeSpan timeSinceInit = DateTime.Now - unknown_inf.InterfacePnP.CreatedAt;
                            TimeSpan minTimeToPause = MINIMUM_TIME_TO_ACTIVATION - timeSinceInit;

                            if (minTimeToPause > TimeSpan.Zero)
                            {
                                // This sleep runs while interfaceCollectionLocker is held, so
                                // every other list operation waits up to 500 ms. Example: a PnP
                                // object created 200 ms ago gives 500 - 200 = 300 ms of sleep; one
                                // created 700 ms ago gives a negative pause and no sleep.
                                Thread.Sleep(minTimeToPause);
                            }

                            if (unknown_inf.InterfaceType == RennerexInterfaceType.UNKNOWN)
                            {
                                TemptaleInterfaceDetector detector = new TemptaleInterfaceDetector(
                                    unknown_inf.ID, unknown_inf.DeviceName, try_serial_fixture, unknown_inf.InterfacePnP);

                                // Detection also runs under the collection lock, so callers of
                                // ActiveInterfaces and the USB removal path wait until it
                                // finishes.
                                detector.Run();

                                temptale_interface = detector.Interface;
                            }
                            else
                            {
                                temptale_interface = new TemptaleInterface(
                                    ID, unknown_inf.DeviceName,
                                    unknown_inf.InterfaceType, true, unknown_inf.InterfacePnP);
                            }

                            // only move to active list if the interface succeeds in IsReady
                            if (temptale_interface.IsReady)
                            {
                                // The active entry may be a new object, not unknown_inf. On
                                // InterfaceInitFail, unknown_inf stays in the inactive list, so
                                // activation can be retried with the same ID.
                                activeInterfaces.Add(temptale_interface);
                                inactiveInterfaces.Remove(unknown_inf);
                                InterfaceEventNotifier.Information(
                                    string.Format(Properties.Resources.InterfaceIncluded, temptale_interface.ID));
                                return Status.Success;
                            }
                            else
                                return Status.InterfaceInitFail;
                        }
                        else
                            return Status.InterfaceNeverInactivated;
                    }
                    else
                        return Status.InterfaceAlreadyExists;
                }
            }
            catch (Exception e)
            {
                // Detection or init failures that throw end here as Status.Unknown; the entry
                // stays in the inactive list.
                InterfaceEventNotifier.Error(
                    string.Format(Properties.Resources.InterfaceIncludeError, ID, e.Message));
            }

            return Status.Unknown;
        }

        /// <summary>
        /// Returns a list of interfaces (active or inactive) that are a part of the same PnP device
        /// as the inf that has been passed in.  Used to look for sibling ports that were created
        /// on a multiple-port device.
        /// </summary>
        /// <param name="inf">The interface on which to base the return list</param>
        /// <returns>Read-only list of sibling interfaces (not including the inf)</returns>
        public ReadOnlyCollection<TemptaleInterface> GetSiblingInterfaces(TemptaleInterface inf)
        {
            lock (interfaceCollectionLocker)
            {
                // find anything in the active and inactive lists that has the same parent as inf
                // if it does not contain the inf itself
                List<TemptaleInterface> results = activeInterfaces.Where(x => x.InterfacePnP == inf.InterfacePnP && x != inf).ToList();
                results.AddRange(inactiveInterfaces.Where(x => x.InterfacePnP == inf.InterfacePnP && x != inf).ToList());

                return new ReadOnlyCollection<TemptaleInterface>(results);
            }
        }
        #endregion Singleton Methods
    }
}
