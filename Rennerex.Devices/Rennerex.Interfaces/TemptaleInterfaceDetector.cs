using Rennerex.Interfaces.PnP;
using Rennerex.Devices;

namespace Rennerex.Interfaces
{
    /// <summary>
    /// Non-static class takes the passed arguments and performs the interface detection.
    /// If successful, the TemptaleInterface is stored in the Interface property.
    /// </summary>
    internal class TemptaleInterfaceDetector
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        private string sPortName;               // port on which to communicate
        private string sDeviceName;             // the name of the device as used by SetupDi
        private ITemptaleInterfacePnP basePnP;
        private bool all;

        /// <summary>
        /// The detected Temptale interface building process, if Run() has been called
        /// </summary>
        public TemptaleInterface Interface { get; private set; }

        /// <summary>
        /// Public constructor sets properties held
        /// </summary>
        /// <param name="portName">The serial port / interface name to be tested e.g. COM11</param>
        /// <param name="deviceName">The SetupDi-enumerated name of the device</param>
        /// <param name="try_serial_fixture">If true, try older serial fixture protocol, otherwise don't</param>
        /// <param name="interfacePnP">Base PnP device with which to attempt interface identification and build</param>
        public TemptaleInterfaceDetector(string portName, string deviceName, bool try_serial_fixture, ITemptaleInterfacePnP interfacePnP)
        {
            this.sPortName = portName;
            this.sDeviceName = deviceName;
            this.all = try_serial_fixture;
            this.basePnP = interfacePnP;
        }

        /// <summary>
        /// This method runs a series of tests to attempt to identify the interface type,
        /// while declaring the ready status of the found interface
        /// </summary>
        public void Run()
        {   // Try a TempTale Plus - expecting a response.

            // Probe order is TempTale Plus, then TT Mini, then the serial fixture only when all is
            // set. Interface is left holding the last attempt even if it is not ready, so callers
            // must check IsReady.
            Interface = new TemptaleInterface(sPortName, sDeviceName, RennerexInterfaceType.SERIAL_INTERFACE_PLUS, true, basePnP);
            if (!(Interface.IsReady))
            { // Not a TempTale_Plus
                // Each failed candidate is disposed before the next one is built on the same port.
                Interface.Dispose();

                Interface = new TemptaleInterface(sPortName, sDeviceName, RennerexInterfaceType.TT_MINI, true, basePnP);
            }
            // Also reached when the TT Mini probe fails. If all is false, that not-ready instance
            // remains in Interface.
            if (!Interface.IsReady && all)
            { // Try the old Fixture (3MQUM-1A)
                Interface.Dispose();

                Interface = new TemptaleInterface(sPortName, sDeviceName, RennerexInterfaceType.SERIAL_FIXTURE, true, basePnP);
            }
        }
    }
}
