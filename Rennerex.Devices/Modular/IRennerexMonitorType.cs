using System;

namespace Rennerex.Devices.Modular
{
    /// <summary>
    /// Defines a class that instaniated can provide a list of types for the configuration subsystems.
    /// </summary>
    public interface IRennerexMonitorType
    {
        /// <summary>
        /// The user recognizable name for the monitor type.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// The type of the class which implements the methods associated with the monitor type.
        /// </summary>
        Type AssemblyType { get; }
        /// <summary>
        /// The protocol of the monitor.
        /// </summary>
        ushort Protocol { get; }
    }
}
