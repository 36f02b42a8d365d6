/*
 * Exposes a monitor's memory map and builds the command-and-data pairs that write a range of it.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.Devices.Modular
{
    public interface IProvidesMemoryMap
    {
        MemoryMap MemoryMap { get; }
        IEnumerable<Tuple<byte, byte[]>> GetPageWriteCommands(int memoryOffset, int count);
    }
}
