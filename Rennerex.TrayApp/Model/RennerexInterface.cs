/*
 * Public-field record for one interface and its device: identity, interface type and name, running
 * and multi-drop flags, state, trip, serial, reset count and sensor ID.
 */
namespace Rennerex.TrayApp.Model
{
    public class RennerexInterface
    {
        public bool isDefault;
        public string deviceId;
        public string deviceName;
        public RennerexInterfaceType interfaceType;
        public string interfaceName;
        public bool isRunning;
        public bool isMultiDrop;

        public int DeviceState;
        public uint TripNumber;

        public string SerialNumber;
        public uint ResetCount;
        public int PrimarySensorID;
    }
}
