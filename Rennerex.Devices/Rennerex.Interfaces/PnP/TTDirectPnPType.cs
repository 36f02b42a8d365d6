/*
 * Gives the base type the vendor ID, product ID and port caption signature for the TTDirect
 * device, and builds a TTDirectPnPInterface from a USB ID.
 */
namespace Rennerex.Interfaces.PnP
{
    public class TTDirectPnPType : BasePortAndDrivePnPType, IRennerexPnPType
    {
        public override string VID { get { return "217C"; } }
        public override string PID { get { return "4001"; } }
        public override string PortSignature { get { return "RENNEREX USB"; } }

        public override BasePortAndDrivePnPInterface MakeInterface(string usbID)
        {
            return new TTDirectPnPInterface(usbID);
        }
    }
}
