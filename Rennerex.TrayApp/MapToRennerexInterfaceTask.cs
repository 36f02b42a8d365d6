/*
 * Polls one detected interface on a background task until a device on it can be identified and its
 * configuration read. It then raises CompletedMapToRennerexInterface with the interface identity
 * plus the device's trip, serial, reset count and state. A caller constructs it with an ID, calls
 * StartMapping, and may call Cancel. Cancel and the loop share one CancellationTokenSource, so
 * cancelling ends the loop at its next check without raising the event. Dispose releases that
 * source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Rennerex.Devices;
using Rennerex.Interfaces;
using Rennerex.TrayApp.Model;
using RennerexInterfaceType = Rennerex.TrayApp.Model.RennerexInterfaceType;
namespace Rennerex.TrayApp
{
    internal class MapToRennerexInterfaceTask : IDisposable
    {
        /// <summary>
        /// The event is raised from inside the task, on whichever thread runs it, and not on the
        /// thread that called StartMapping.
        /// </summary>
        public event Action<MapToRennerexInterfaceTask, RennerexInterface> CompletedMapToRennerexInterface;

        /// <summary>
        /// The source is created in the constructor and is read on every loop pass as well as by
        /// Cancel and Dispose.
        /// </summary>
        private CancellationTokenSource cancellTokenSource;
        private bool m_disposed;
        private Task mapTask;
        private string id;

        public MapToRennerexInterfaceTask(string ID)
        {
            id = ID;
            cancellTokenSource = new CancellationTokenSource();

        }

        /// <summary>
        /// mapTask is null until this runs, so IsCompleted needs StartMapping to have been called
        /// first. Each call replaces the stored task.
        /// </summary>
        public void StartMapping(DetectedInterface underInterface)
        {
            
            mapTask = new Task(() =>
            {
                RennerexInterface currentInterface = new RennerexInterface();
                currentInterface.deviceId = underInterface.foundInterface.ID;
                currentInterface.deviceName = underInterface.foundInterface.DeviceName;
                currentInterface.interfaceType = underInterface.foundInterface.InterfaceType;
                // Only drive objects prefix the name with their ID; any other interface gets an
                // empty prefix, so the name starts with a space, as in " " + name.
                string temptaleType = underInterface.foundInterface.IsDriveObject ? underInterface.foundInterface.ID : "";
                currentInterface.interfaceName = String.Format("{0} {1}", temptaleType, GetInterfaceName(currentInterface.interfaceType));

                AbstractTemptale temptale = null;

                // These defaults are only overwritten once a device's configuration has been read
                // successfully.
                currentInterface.DeviceState = 0;
                currentInterface.isMultiDrop = false;
                currentInterface.isRunning = false;

                // The loop ends only through the break after a successful read or through the
                // cancellation exception.
                while (true)
                {
                    // This throws OperationCanceledException, and because the task was created
                    // with the same token, it ends Canceled and the event below is skipped.
                    cancellTokenSource.Token.ThrowIfCancellationRequested();

                    TemptaleInterface foundInterface = null;
                    // The active interfaces are rescanned on every pass and matched by ID. If
                    // several match, the last accepted one wins.
                    foreach (TemptaleInterface scannInterface in TemptaleInterfaceCollector.Instance.ActiveInterfaces(false))
                    {
                        if (scannInterface.ID == currentInterface.deviceId)
                        {
                            // Interface types outside this list leave foundInterface null and are
                            // never queried.
                            switch (scannInterface.InterfaceType)
                            {
                                case Rennerex.Interfaces.RennerexInterfaceType.serialInterfacePlus:
                                case Rennerex.Interfaces.RennerexInterfaceType.usbInterfacePlus:
                                case Rennerex.Interfaces.RennerexInterfaceType.usbRennerexRfCable:
                                case Rennerex.Interfaces.RennerexInterfaceType.usbTT4:
                                case Rennerex.Interfaces.RennerexInterfaceType.usbTT4MASerial:
                                case Rennerex.Interfaces.RennerexInterfaceType.usbTTDirectSerial:
                                case Rennerex.Interfaces.RennerexInterfaceType.usbTTUltraSerial:
                                    foundInterface = scannInterface;
                                    break;
                                case Rennerex.Interfaces.RennerexInterfaceType.TTMiniUSB:
                                    foundInterface = scannInterface;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    if (foundInterface != null)
                    {
                        var connectedResult = foundInterface.GuessConnectedDevice();

                        // Item1 carries the status and Item2 the device, which is only used when
                        // the status is Success.
                        if (connectedResult.Item1 == TemptaleInterface.Status.Success)
                        {
                            temptale = connectedResult.Item2;
                            // Only a successful configuration read reaches the break. Any other
                            // outcome falls through to the pause and the next pass.
                            if (foundInterface.ReadConfiguration(temptale) == TemptaleInterface.Status.Success)
                            {

                                currentInterface.TripNumber = temptale.TripNumber;
                                currentInterface.SerialNumber = temptale.SerialNumber;
                                currentInterface.ResetCount = temptale.CustomerResets;
                                currentInterface.isMultiDrop = temptale.MultiDrop;

                                // Only RUN counts as running; RUN2 sets DeviceState but leaves
                                // isRunning false.
                                currentInterface.isRunning = temptale.CommandByte == AbstractTemptale.State.RUN;
                                // Any state not listed here is reported as 0, the same value as
                                // before a device was found.
                                switch (temptale.CommandByte)
                                {
                                    case AbstractTemptale.State.PRE:
                                    case AbstractTemptale.State.RUN:
                                    case AbstractTemptale.State.PST:
                                    case AbstractTemptale.State.PRE2:
                                    case AbstractTemptale.State.RUN2:
                                        currentInterface.DeviceState = (int)temptale.CommandByte;
                                        break;
                                    default:
                                        currentInterface.DeviceState = 0;
                                        break;
                                }
                                currentInterface.PrimarySensorID = (int)temptale.PrimarySensorTypeID;
                                break;
                            }
                        }
                        // There is a 500 ms pause between retries after a failed detection or read
                        // on a matched interface.
                        Thread.Sleep(500);
                    }
                }

                // This is reached once at most per task, and only after a successful read.
                CompletedMapToRennerexInterface(this, currentInterface);
            }, cancellTokenSource.Token);
            mapTask.Start();
        }

        public void Cancel()
        {
            if (!cancellTokenSource.IsCancellationRequested)
            {
                // The IsCancellationRequested check keeps repeated calls from cancelling again.
                cancellTokenSource.Cancel();
            }
        }

        public string ID
        {
            get { return id; }
        }

        /// <summary>
        /// Task.IsCompleted is also true when the task ended Canceled or Faulted, not only after
        /// the event was raised.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
               return mapTask.IsCompleted;
            }
        }

        /// <summary>
        /// Maps each listed type to its localized resource string and returns "Unknown" for any
        /// other. The parameter uses the Model enum alias, not the Rennerex.Interfaces enum used in
        /// the loop.
        /// </summary>
        private String GetInterfaceName(RennerexInterfaceType interfaceType)
        {
            String name = "Unknown";
            switch(interfaceType)
            {
                case RennerexInterfaceType.serialInterfacePlus:
                    name = TrayApp.TrayAppResource.s_sSERIAL_INTERFACE_PLUS;
                    break;
                case RennerexInterfaceType.serialFixture:
                    name = TrayAppResource.s_sSERIAL_FIXTURE;
                    break;
                case RennerexInterfaceType.usbInterfacePlus:
                    name = TrayAppResource.s_sUSB_INTERFACE_PLUS;
                    break;
                case RennerexInterfaceType.usbRennerexRfCable:
                    name = TrayAppResource.s_sUSB_RENNEREX_RF_CABLE;
                    break;                    
                case RennerexInterfaceType.usbTT4:
                    name = TrayAppResource.s_sUSB_TT4;
                    break;
                case RennerexInterfaceType.usbTT4MASerial:
                    name = TrayAppResource.s_sUSB_TT4MA_SERIAL;
                    break;
                case RennerexInterfaceType.usbTT4MADrive:
                    name = TrayAppResource.s_sUSB_TT4MA_DRIVE;
                    break;
                case RennerexInterfaceType.TTMiniUSB:
                    name = TrayAppResource.s_sTT_MINI;
                    break;
                case RennerexInterfaceType.usbVaxalertSerial:
                    name = TrayAppResource.s_sUSB_VAXALERT_SERIAL;
                    break;
                case RennerexInterfaceType.usbVaxalertDrive:
                    name = TrayAppResource.s_sUSB_VAXALERT_DRIVE;
                    break;
                case RennerexInterfaceType.usbTTGeoSerial:
                    name = TrayAppResource.s_sUSB_TTGEO_SERIAL;
                    break;
                case RennerexInterfaceType.usbTTGeoDrive:
                    name = TrayAppResource.s_sUSB_TTGEO_DRIVE;
                    break;
                case RennerexInterfaceType.usbTTDirectDrive:
                    name = TrayAppResource.s_sUSB_TTDIRECT_DRIVE;
                    break;
                case RennerexInterfaceType.usbTTDirectSerial:
                    name = TrayAppResource.s_sUSB_TTDIRECT_SERIAL;
                    break;
                case RennerexInterfaceType.usbTTMiniCable:
                    name = TrayAppResource.s_sUSB_TT_MINI_CABLE;
                    break;
                case RennerexInterfaceType.usbTTUltraDrive:
                    name = TrayAppResource.s_sUSB_TTULTRA_DRIVE;
                    break;
                case RennerexInterfaceType.usbTTUltraSerial:
                     name = TrayAppResource.s_sUSB_TTULTRA_SERIAL;
                    break;
            }
            return name;
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// m_disposed turns repeat calls into no-ops. This neither cancels mapTask nor waits for
        /// it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                cancellTokenSource.Dispose();

                // Indicate that the instance has been disposed.
                m_disposed = true;
            }
        }

       /// <summary>
       /// The finalizer runs the shared Dispose(false) path only when Dispose was never called,
       /// because Dispose suppresses finalization.
       /// </summary>
       ~MapToRennerexInterfaceTask()
        {
            // Do not re-create Dispose clean-up code here.
            Dispose(false);
        }

        #endregion
    }
}
