/*
 * Keeps named memory areas in a list plus a name-keyed lookup, and derives the names of areas
 * flagged for clearing at initialization and of non-writable areas. SetConfigItemsAndSizes must
 * run first; until then the list is null and both name queries throw.
 */
using System.Collections.Generic;
using System.Linq;
using Rennerex.Devices.Properties;

namespace Rennerex.Devices.Modular
{
    public class ConfigMemoryMapDefinition : IMemoryMapDefinition
    {
        IList<MemoryMapArea> configItemsAndSizes = null;

        // properties
        public int MaxPageSize { get; internal set; }

        public Dictionary<string, MemoryMapArea> ConfigAreaLookup { get; private set; }
        // IMemoryMapDefinition implementation
        public void SetConfigItemsAndSizes(IList<MemoryMapArea> value) {
            configItemsAndSizes = value;
            ConfigAreaLookup = new Dictionary<string, MemoryMapArea>();
            foreach (MemoryMapArea a in value)
            {
                // Indexer assignment, not Add: a later area with a repeated Name replaces the
                // earlier one in the lookup, while both stay in AllDefinedAreas.
                ConfigAreaLookup[a.Name] = a;
            }
        }
        public IList<MemoryMapArea> AllDefinedAreas
        {
            get
            {
                return configItemsAndSizes;
            }
        }

        public IEnumerable<string> KeysToClearForInitialization
        {
            get
            {
                return (from c in AllDefinedAreas
                        where c.ClearForInitialization
                        select c.Name);
            }
        }
        public IEnumerable<string> NonWritableItems
        {
            get
            {
                return (from c in AllDefinedAreas
                        where !c.Writable
                        select c.Name);
            }
        }
    }
}
