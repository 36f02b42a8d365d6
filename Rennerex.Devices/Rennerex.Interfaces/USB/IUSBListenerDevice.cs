namespace Rennerex.Interfaces.USB
{
    /// <summary>
    /// This represents something that listens for a USB drive arrived event. Generally speaking. this is used by our USB
    /// listener to store which devices are waiting on which drive letter arrived event
    /// </summary>
    public interface IUSBListenerDevice
    {
        /// <summary>
        /// This is an opaque string that uniquely identifies the device.
        /// </summary>
        string USBDeviceID { get; }
    }
}
