namespace Rennerex.Interfaces.PnP
{
    /// <summary>
    /// A serial port of no known Rennerex type: it is served as a serial fixture, and the collector
    /// takes into account that the device behind it may answer as another type once reactivated.
    /// </summary>
    public class UnknownSerialPnPInterface : SerialFixturePnPInterface
    {
        /// <summary>
        /// Adds nothing to the serial fixture; the type alone marks the port as unknown.
        /// </summary>
        public UnknownSerialPnPInterface(string usbID)
            : base(usbID)
        {
        }
    }
}
