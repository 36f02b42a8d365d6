/*
 * Reads a TT4USB's status through the base class's SetStatus sequence, which fills the passed
 * temptale from the drive; exceptions propagate, otherwise Success is returned.
 */
using Rennerex.Devices;
using TT = Rennerex.Devices;
using Rennerex.Interfaces.PnP;

namespace Rennerex.Interfaces.Modular.TT4USB
{
    public class TT4USBStatusProtocol : TT4USBProtocol, IReadStatusProtocol
    {
        public TemptaleInterface.Status ReadStatus(TemptaleInterface inf, AbstractTemptale monitorData)
        {
            var tt4usb = (TT.TT4USB)monitorData;
            var pnp = (TT4USBPnPInterface)inf.InterfacePnP;
            SetStatus(pnp.Drive, tt4usb);
            return TemptaleInterface.Status.Success;
        }
    }
}
