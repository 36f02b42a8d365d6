/*
 * Gives the port-and-drive PnP base the vendor ID, product ID and port caption text for the
 * TTUltra family, and builds a TTUltraPnPInterface for each USB ID passed to MakeInterface.
 */
namespace Rennerex.Interfaces.PnP
{
    public class TTUltraPnPType : BasePortAndDrivePnPType
    {
        #region Properties

        public override string VID
        {
            get { return "217C"; }
        }

        public override string PID
        {
            get 
            { 
                return "4011"; 
            }
        }

        public override string PortSignature
        {
            get { return "RENNEREX USB"; }
        }
        #endregion

        #region Interface Specific

        public override BasePortAndDrivePnPInterface MakeInterface(string usbID)
        {
            return new TTUltraPnPInterface(usbID);
        }
        #endregion
    }
}
