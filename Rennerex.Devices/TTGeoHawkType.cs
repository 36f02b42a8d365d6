/*
 * Implements IRennerexMonitorType with fixed values: a display name, the TTGeoHawk class and
 * protocol number 0.
 */
using Rennerex.Devices.Modular;
using System;

namespace Rennerex.Devices
{
    public class TTGeoHawkType : IRennerexMonitorType
    {
        #region IRennerexMonitorType Members
        public string Name
        {
            get { return "TT Geo Hawk"; }
        }

        public Type AssemblyType
        {
            // Returns the Type object for TTGeoHawk, not an instance of it.
            get { return typeof(TTGeoHawk); }
        }

        public ushort Protocol
        {
            get { return 0; }
        }
        #endregion
    }
}
