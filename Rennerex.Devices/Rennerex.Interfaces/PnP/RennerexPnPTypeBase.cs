/*
 * Common base for the PnP type classes: subclasses inherit a default Priority of zero and a helper
 * that forwards WMI property extraction to USBUtil.
 */
using System.Management;
using Rennerex.Devices;
using Rennerex.Interfaces.USB;

namespace Rennerex.Interfaces.PnP
{
    public abstract class RennerexPnPTypeBase
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public virtual int Priority { get { return 0; } }

        internal static string ExtractParameterFromUSBMBO(ManagementBaseObject usbAddedMBO, string parameter)
        {
            return USBUtil.ExtractParameterFromUSBMBO(usbAddedMBO, parameter);
        }
    }
}
