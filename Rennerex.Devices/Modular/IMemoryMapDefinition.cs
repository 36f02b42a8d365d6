using System.Collections.Generic;
using System.Linq;

namespace Rennerex.Devices.Modular
{
	/// <summary>
	/// Provides access to memory map information.
	/// </summary>
	public interface IMemoryMapDefinition
	{
		/// <summary>
		/// Gets all of the defined areas on a monitor.
		/// </summary>
		/// <returns>Enumerable of the defined areas on the monitor.</returns>
        IList<MemoryMapArea> AllDefinedAreas { get; }
        /// <summary>
        /// Defines the largest allowable page size on the monitor.
        /// These sizes need to be conservative, since the maximum page size 
        /// is built into the firmware on the moniotor.
        /// </summary>
        /// <returns>The largest page size.</returns>
        int MaxPageSize { get; }
        /// <summary>
        /// Contains the read only items for a specified monitor.
        /// </summary>
        /// <returns>A list of read only items.</returns>
        IEnumerable<string> NonWritableItems { get; }
	}
}
