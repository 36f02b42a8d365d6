/*
 * Describes the TT Geo Eagle monitor type, linking its display name and protocol number to the
 * TTGeoEagle class.
 */
using System;

namespace Rennerex.Devices
{
    public class TTGeoEagleType : Modular.IRennerexMonitorType
    {
        public string Name { get { return "TT Geo Eagle"; } }
        public Type AssemblyType { get { return typeof(Rennerex.Devices.TTGeoEagle); } }
        public ushort Protocol { get { return 12; } }
    }
}
