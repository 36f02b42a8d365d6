using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CC0021 // Use nameof

namespace Rennerex.Devices.Modular
{
    /// <summary>
    /// A thermalogger instance memory map of one complete logger.
    /// </summary>
    public class MemoryMap
    {
        /// <summary>
        /// One past the last byte of any writable entry. For example, a writable entry at 10 with
        /// size 4 gives 14. It is set when initialization completes.
        /// </summary>
        public int WritableArea { get; private set; }

        public int MapSize
        {
            get
            {
                return internalData.Length;
            }
        }

        public int PageCount
        {
            get
            {
                return mapPages.Count;
            }
        }

        protected byte[] internalData = new byte[0];

        protected Dictionary<string, MapEntry> itemEntries = new Dictionary<string, MapEntry>();
        protected Dictionary<MapEntry, MemoryMapArea> itemAreas = new Dictionary<MapEntry, MemoryMapArea>();
        protected List<MapPageDefinition> mapPages = new List<MapPageDefinition>();

        public class MapEntry : MapEntryLocation
        {
            public string Name { get; private set; }
            public bool Writable { get; private set; }
            public byte[] DefaultValue { get; private set; }
            public bool HasDefault { get { return DefaultValue != null; } }

            public MapEntry(string name, int location, int size, bool writable, bool hasDefaultValue) : base(location, size)
            {
                Name = name;
                Writable = writable;
                if (hasDefaultValue)
                {
                    DefaultValue = new byte[size];
                }
                else
                {
                    DefaultValue = null;
                }
            }

            public MapEntry(string name, int location, byte[] defaultValue, bool writable) : base(location, defaultValue.Length)
            {
                Name = name;
                Writable = writable;
                DefaultValue = defaultValue;
            }

        }

        public class MapPageDefinition
        {
            public int Location { get; private set; }
            public int Size { get; private set; }
            public bool Writable { get; private set; }

            public MapPageDefinition(int location, int size, bool writable)
            {
                Location = location;
                Size = size;
                Writable = writable;
            }
        }

        public class MapEntryLocation
        {
            public int Location { get; private set; }
            public int Size { get; private set; }

            public MapEntryLocation(int location, int size)
            {
                Location = location;
                Size = size;
            }
        }

        public class MapPage
        {
            public int Address { get; private set; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
            public byte[] Content { get; private set; }

            public MapPage(int address, byte[] content)
            {
                Address = address;
                Content = content;
            }
        }

        /// <summary>
        /// Writes a byte array of memory map data into the memory map. If the byte array is smaller than the total memory map, then
        /// it will start at the array start.
        /// </summary>
        /// <param name="data">The source byte array.</param>
        /// <param name="offset">An initial offset to be applied to the source array.</param>
        /// <param name="bytesAtEndToExclude">Number of bytes to exclude from the source data for purposes of import (default 0).</param>
        /// <param name="offsetInMap">Offset at the start of the memory map to start writing.</param>
        public void ReadFromBytes(byte[] data, int offset, int bytesAtEndToExclude = 0, int offsetInMap = 0)
        {
            // Copies the smaller of the room left in the map and the usable source bytes. For
            // example, a map of 100 bytes, data of 110, offset 4 and 2 bytes excluded gives
            // min(100, 104) = 100. A negative count makes BlockCopy throw.
            Buffer.BlockCopy(data, offset, internalData, offsetInMap, Math.Min(internalData.Length - offsetInMap, data.Length - offset - bytesAtEndToExclude));
        }

        /// <summary>
        /// Writes a byte array of page data at the specified memory page.
        /// </summary>
        /// <param name="data">The source byte array.</param>
        /// <param name="offset">An initial offset to be applied to the source array.</param>
        /// <param name="page">The page in the memory map definition.</param>
        public void ReadPageFromBytes(byte[] data, int offset, int page)
        {
            MapPageDefinition def = mapPages[page];
            // A shorter source fills only the start of the page, and the rest of the page keeps
            // its old content.
            int sz = Math.Min(data.Length - offset, def.Size);
            Buffer.BlockCopy(data, offset, internalData, def.Location, sz);
        }

        /// <summary>
        /// Retrieves the location and size in the memory map of a specified data element.
        /// </summary>
        /// <param name="keyname">The element name.</param>
        public MapEntryLocation GetMappedMemoryLocation(string keyname)
        {
            var entry = itemEntries[keyname];
            return entry;
        }

        /// <summary>
        /// Retrieves a specified item in the logger memory map.
        /// </summary>
        /// <param name="keyname">The element name.</param>
        public byte[] GetMappedMemory(string keyname)
        {
            var entry = itemEntries[keyname];
            if (entry == null)
            {
                throw new KeyNotFoundException("Could not find [" + keyname + "] in memory map.");
            }
            var ret = new byte[entry.Size];
            Buffer.BlockCopy(internalData, entry.Location, ret, 0, ret.Length);
            return ret;
        }

        /// <summary>
        /// Overwrites a specified item in the logger memory map with a determined value.
        /// </summary>
        /// <param name="keyname">The element name.</param>
        /// <param name="value">The new value for the element.</param>
        /// <param name="byteOrderIsLittleEndian">
        /// Indicates whether the passed byte array is correctly ordered for an little endian system.
        /// If value size is smaller than the memory map entry, then the least significant bytes will
        /// be preceded by 0s (if byte order is little endian) or followed (if big endian is specified).
        /// </param>
        /// <param name="overwriteNonWritable">If true, the memory map write protection check will be
        /// bypassed and the selected memory map entry will be overwritten.</param>
        public void SetMappedMemory(string keyname, byte[] value, bool byteOrderIsLittleEndian, bool overwriteNonWritable = false)
        {
            var entry = itemEntries[keyname];
            if (entry == null)
            {
                throw new KeyNotFoundException("Could not find [" + keyname + "] in memory map.");
            }
            if (!entry.Writable && !overwriteNonWritable)
            {
                throw new ArgumentException("Memory map key [" + keyname + "] is not writable.");
            }
            int start = entry.Location;
            // A shorter value is zero-padded to the entry size. For a 4-byte entry and {0x12,
            // 0x34}, little-endian gives 12 34 00 00 and big-endian gives 00 00 12 34.
            if (value.Length < entry.Size)
            {
                int diff = entry.Size - value.Length;
                if (byteOrderIsLittleEndian)
                {
                    Array.Clear(internalData, start + value.Length, diff);
                }
                else
                {
                    Array.Clear(internalData, start, diff);
                    start += diff;
                }
            }
            else if (value.Length > entry.Size)
            {
                // An oversized value throws before anything is written, so the map is left
                // unchanged.
                throw new OverflowException("Value [" + keyname + "] overflows " + entry.Size + " bytes.");
            }
            Buffer.BlockCopy(value, 0, internalData, start, value.Length);
        }

        /// <summary>
        /// Returns the value of a single bit indicated in a memory map entry.
        /// </summary>
        /// <param name="keyname">The element name.</param>
        /// <param name="bit">The bit to check, between 0 and 7, inclusive.</param>
        /// <returns>True if the bit is set, false if the bit is clear.</returns>
        public bool GetMappedMemoryBit(string keyname, int bit)
        {
            var entry = itemEntries[keyname];
            if (entry == null)
            {
                throw new KeyNotFoundException("Could not find [" + keyname + "] in memory map.");
            }
            if (bit < 0 || bit > 7)
            {
                throw new ArgumentOutOfRangeException("Bit must be 0-7 for Memory Map entry [" + keyname + "]");
            }
            // Only the entry's first byte is examined, whatever the entry size.
            byte mask = (byte)(1 << bit);
            byte item = internalData[entry.Location];
            return (mask & item) != 0;
        }

        /// <summary>
        /// Sets the value of a single bit indicated in a memory map entry.
        /// </summary>
        /// <param name="keyname">The element name.</param>
        /// <param name="bit">The bit to check, between 0 and 7, inclusive.</param>
        /// <param name="value">The bit value; true means set, false means clear.</param>
        /// <remarks>If the field is not writable, a call to this function will fail.</remarks>
        public void SetMappedMemoryBit(string keyname, int bit, bool value)
        {
            var entry = itemEntries[keyname];
            if (entry == null)
            {
                throw new KeyNotFoundException("Could not find [" + keyname + "] in memory map.");
            }
            // Unlike SetMappedMemory, there is no way to override this check for bits.
            if (!entry.Writable)
            {
                throw new ArgumentException("Memory map key [" + keyname + "] is not writable.");
            }
            if (bit < 0 || bit > 7)
            {
                throw new ArgumentOutOfRangeException("Bit must be 0-7 for Memory Map entry [" + keyname + "]");
            }
            byte mask = (byte)(1 << bit);
            byte item = internalData[entry.Location];
            if (value)
            {
                item |= mask;
            }
            else
            {
                item = (byte)(item & ~mask);
            }
            internalData[entry.Location] = item;
        }

        /// <summary>
        /// Gets a section of a byte byte of memory map data. This can be either a bit flag table (any bits can be turned on or off independently),
        /// or an nibble (4 bits, representable as 0-0xF hex). The value returned will already be independent of any flags or nibbles that are not
        /// selected by the mask. For example, to get a nibble's value, "OR" the return value with 0x0F. To get a flags' values together, use
        /// a bitwise "AND" against the return value and the combined flags variable.
        /// </summary>
        /// <param name="keyname">The element name.</param>
        /// <param name="mask">The mask of the byte to check.(For a nibble, use 0xF0 for the more significant bit locations, and 0x0F for
        /// the least significant. For flags, combine the byte masks using a bitwise "OR"). You can use the values in the enums NibbleMask and
        /// FlagMask to help.</param>
        /// <returns>The value at the mapped memory location indicated, masked with the value indicated in the mask parameter (so that unrelated bits
        /// will be 0).</returns>
        public byte GetMappedMemoryPartialByte(string keyname, byte mask)
        {
            var entry = itemEntries[keyname];
            if (entry == null)
            {
                throw new KeyNotFoundException("Could not find [" + keyname + "] in memory map.");
            }
            byte item = internalData[entry.Location];
            // Bits stay in place and are not shifted down. For example, stored 0x3A with mask 0xF0
            // returns 0x30.
            return (byte)(item & mask);
        }

        /// <summary>
        /// Overwrites a section of the memory map item without changing the remainder of the byte. This can be either a bit flag table
        /// (any bits can be turned on or off independently), or an nibble (4 bits, representable as 0-0xF hex), but they can be written
        /// in conjunction (combinations of enabled bits or 4 bit padded nibble values). If a nibble is indicated, the value is written
        /// as passed in the value parameter (Ex. 0x03 -> 0000.0011). If flags are then combined, the nibble will be written into the
        /// correct position with the flags bitwise OR combined (value 0x03 byte mask 0xF0 -> 0011.0000 ; value 0x08 mask 0x0F ->
        /// 0000.1000 ; result -> 0011.1000).
        /// </summary>
        /// <param name="keyname">The element name.</param>
        /// <param name="mask">The byte mask indicating which section of the byte to write to (see GetMappedMemoryPartialByte for more detail).</param>
        /// <param name="value">The value to write to the section of the byte. If writing to a nibble, this parameter must be a padded nibble;
        /// this function will properly position the value in the memory map.</param>
        public void SetMappedMemoryPartialByte(string keyname, byte mask, byte value)
        {
            var entry = itemEntries[keyname];
            if (entry == null)
            {
                throw new KeyNotFoundException("Could not find [" + keyname + "] in memory map.");
            }
            if(!entry.Writable)
            {
                throw new ArgumentException("Memory map key [" + keyname + "] is not writable.");
            }
            byte item = internalData[entry.Location];
            item = (byte)(item & ~mask);
            // Only a mask of exactly 0xF0 shifts the value up by a nibble; any other mask uses the
            // value as given. For example, stored 0x5A with mask 0xF0 and value 0x03 becomes 0x3A.
            // Value bits outside the mask are dropped.
            value = (byte)((mask == 0xF0 ? value << 4 : value) & mask);
            item = (byte)(item | value);
            internalData[entry.Location] = item;
        }

        /// <summary>
        /// Either clears the memory map at the designated entry, or clears it and loads the default value for the entry.
        /// </summary>
        /// <param name="keyname">The element name.</param>
        public void DefaultOrClear(string keyname)
        {
            var entry = itemEntries[keyname];
            if (entry == null)
            {
                throw new KeyNotFoundException("Could not find [" + keyname + "] in memory map.");
            }
            if (!entry.Writable)
            {
                throw new ArgumentException("Memory map key [" + keyname + "] is not writable.");
            }
            // The whole entry is zeroed first, so any bytes the default does not cover end up as
            // 0. The default is clipped to the entry size.
            Array.Clear(internalData, entry.Location, entry.Size);
            if (entry.DefaultValue != null)
            {
                int l = Math.Min(entry.Size, entry.DefaultValue.Length);
                Buffer.BlockCopy(entry.DefaultValue, 0, internalData, entry.Location, l);
            }
        }

        /// <summary>
        /// Creates a new instance of a memory map that is blank or contains the defaults of this instance.
        /// </summary>
        /// <param name="dataBlank">True to return a memory map with blank data (except for defaulted values), false
        /// to return a clone with the same data as this memory map. If this instance has empty data, the cloned map will
        /// also have empty data.</param>
        /// <returns>A clone of this MemoryMap object.</returns>
        public MemoryMap GetClone(bool dataBlank = true)
        {
            // The entry, area and page definitions are shared by reference with this map; only the
            // data buffer is new.
            MemoryMap map = new MemoryMap();

            map.internalData = new byte[internalData.Length];

            foreach (var item in itemEntries)
            {
                map.itemEntries[item.Key] = item.Value;
                map.itemAreas[item.Value] = itemAreas[item.Value];
            }
            foreach (var item in mapPages)
            {
                map.mapPages.Add(item);
            }

            if (!dataBlank)
            {
                Buffer.BlockCopy(internalData, 0, map.internalData, 0, internalData.Length);
            }
            else
            {
                // A blank clone is zeroed and then loaded with the defaults, so it matches a
                // freshly initialized map.
                map.LoadDefaults(true);
            }

            map.WritableArea = WritableArea;

            return map;
        }

        /// <summary>
        /// Enumerates the writable pages defined in the memory map, with address and content.
        /// </summary>
        public IEnumerable<MapPage> GetWritablePages()
        {
            foreach (var page in mapPages)
            {
                if (page.Writable)
                {
                    var bytes = new byte[page.Size];
                    Buffer.BlockCopy(internalData, page.Location, bytes, 0, bytes.Length);
                    yield return new MapPage(page.Location, bytes);
                }
            }
        }

        /// <summary>
        /// Returns the content of a segment of the memory map.
        /// </summary>
        /// <param name="start">Starting point of segment to return.</param>
        /// <param name="length">Length of the segment to return.</param>
        public byte[] GetContentArea(int start, int length)
        {
            var bytes = new byte[length];
            Buffer.BlockCopy(internalData, start, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Enumerates all pages defined in the memory map, of combined maximum size as the
        /// logger device supports in one data packet, with address in the logger's memory map,
        /// and content that can be downloaded from or uploaded to the device.
        /// </summary>
        public IEnumerable<MapPage> GetAllPages()
        {
            foreach (var page in mapPages)
            {
                var bytes = new byte[page.Size];
                Buffer.BlockCopy(internalData, page.Location, bytes, 0, bytes.Length);
                yield return new MapPage(page.Location, bytes);
            }
        }

        /// <summary>
        /// Returns all the map pages (descriptions of memory areas) defined in the memory map.
        /// </summary>
        public IEnumerable<MapPageDefinition> GetAllPageDefinitions()
        {
            foreach (var page in mapPages)
            {
                yield return page;
            }
        }

        /// <summary>
        /// Returns all the single-area memory map entries defined on the indicated
        /// page of the memory map.
        /// </summary>
        public IEnumerable<MapEntry> GetPageEntries(MapPageDefinition page)
        {
            return itemEntries.Values
                .Where(x => OnPage(x, page))
                .OrderBy(x => x.Location);
        }

        /// <summary>
        /// Returns all the single-area memory map entries defined on a page of the memory map that is defined
        /// by the page's offset within the memory map and its length.
        /// </summary>
        public IEnumerable<MapEntry> GetPageEntries(int pageStart, int pageLength)
        {
            return itemEntries.Values
                .Where(x => OnPage(x, pageStart, pageLength))
                .OrderBy(x => x.Location);
        }

        /// <summary>
        /// Returns all single-area memory map entries defined in the memory map.
        /// </summary>
        public IEnumerable<MapEntry> GetAllEntries()
        {
            return itemEntries.Values;
        }

        /// <summary>
        /// Loads all the values in the memory map with default values as defined in the memory map
        /// definition for the specific memory map entries.
        /// </summary>
        /// <param name="clearBeforeLoad">True to restore all values in the memory map to 0s before
        /// loading the default values, or false to only load default values over the existing content.</param>
        public void LoadDefaults(bool clearBeforeLoad)
        {
            LoadDefaults(clearBeforeLoad, itemEntries.Keys);
        }

        /// <summary>
        /// Loads all the values in the memory map with default values as defined in the memory map
        /// definition for the specific memory map entries.
        /// </summary>
        /// <param name="clearBeforeLoad">True to restore all values in the memory map to 0s before
        /// loading the default values, or false to only load default values over the existing content.</param>
        public void LoadDefaults(bool clearBeforeLoad, IEnumerable<string> entries)
        {
            if (clearBeforeLoad)
            {
                Array.Clear(internalData, 0, internalData.Length);
            }
            foreach (var entry in entries)
            {
                var item = itemEntries[entry];
                if (item.HasDefault)
                {
                    // Copies Size bytes from the default. This relies on the default being at
                    // least as long as the entry, which holds for entries built from a default
                    // value. An unknown name throws KeyNotFoundException.
                    Buffer.BlockCopy(item.DefaultValue, 0, internalData, item.Location, item.Size);
                }
            }
        }

        /// <summary>
        /// Obtains the MemoryMapArea instance for the specified entry in the memory map.
        /// </summary>
        /// <param name="entry">The memory map entry.</param>
        public MemoryMapArea GetDefinitionForEntry(MapEntry entry)
        {
            return itemAreas[entry];
        }

        private bool OnPage(MapEntry entry, MapPageDefinition pageDef)
        {
            return OnPage(entry, pageDef.Location, pageDef.Size);
        }

        /// <summary>
        /// This is a half-open overlap test, so an entry that only partly lies on the page still
        /// counts. For example, an entry at 6 with size 4 (bytes 6 to 9) is on a page covering
        /// bytes 8 to 15.
        /// </summary>
        private bool OnPage(MapEntry entry, int spaceStart, int spaceLength)
        {
            if (entry.Location + entry.Size <= spaceStart)
            {
                return false;
            }
            if (entry.Location >= spaceStart + spaceLength)
            {
                return false;
            }
            return true;
        }

        #region "Construction"


        /// <summary>
        /// Construction order is BeginInitialization, then any AddMapPage or multi-page groups in
        /// address order, then CompleteInitialization. Until the last step the data buffer is
        /// empty.
        /// </summary>
        internal void BeginInitialization()
        {
            mapPages.Clear();
            itemEntries.Clear();
            internalData = new byte[0];
            initializationLocation = 0;
        }

        /// <summary>
        /// Areas are laid out back to back from the current location. For example, sizes 1, 2 and 4
        /// starting at 0 give entries at 0, 1 and 3, a page of size 7, and a next start of 7. A
        /// name used twice keeps only its last entry.
        /// </summary>
        internal void AddMapPage(IList<MemoryMapArea> pageItems, bool isWritable)
        {
            var start = initializationLocation;
            foreach (var item in pageItems)
            {
                if (item.DefaultValue != null)
                {
                    itemEntries[item.Name] = new MapEntry(item.Name, initializationLocation, item.DefaultValue, isWritable);
                }
                else
                {
                    itemEntries[item.Name] = new MapEntry(item.Name, initializationLocation, item.Size, isWritable, false);
                }
                itemAreas[itemEntries[item.Name]] = item;
                // The offset advances by the area's Size, while an entry built from a default
                // takes its size from the default's length, so the two should match.
                initializationLocation += item.Size;
            }
            var size = initializationLocation - start;
            var def = new MapPageDefinition(start, size, isWritable);
            mapPages.Add(def);
        }

        internal void BeginMultiPage()
        {
            multiPageItem = null;
            multiPageStartLocation = 0;
            multiPageWritable = false;
        }

        /// <summary>
        /// Used for one area that spans several consecutive pages. Sub-index 0 must come first,
        /// because it records the area, its start and its writability. Without it, EndMultiPage has
        /// no area to finish.
        /// </summary>
        internal void AddMultiMapPage(MemoryMapArea pageItem, int subIndex, int size, bool isWritable)
        {
            if (subIndex == 0)
            {
                multiPageItem = pageItem;
                multiPageStartLocation = initializationLocation;
                multiPageWritable = isWritable;
            }
            var def = new MapPageDefinition(initializationLocation, size, isWritable);
            mapPages.Add(def);
            initializationLocation += size;
        }

        /// <summary>
        /// Creates a single entry that covers every page added since sub-index 0. If the area has a
        /// default value, the entry's size comes from that default instead.
        /// </summary>
        internal void EndMultiPage()
        {
            var size = initializationLocation - multiPageStartLocation;
            if (multiPageItem.DefaultValue != null)
            {
                itemEntries[multiPageItem.Name] = new MapEntry(multiPageItem.Name, multiPageStartLocation, multiPageItem.DefaultValue, multiPageWritable);
            }
            else
            {
                itemEntries[multiPageItem.Name] = new MapEntry(multiPageItem.Name, multiPageStartLocation, size, multiPageWritable, false);
            }

            itemAreas[itemEntries[multiPageItem.Name]] = multiPageItem;
        }

        internal void CompleteInitialization()
        {
            // The buffer is sized to the total laid-out length. Defaults are loaded only after it
            // exists, because before this the buffer is empty.
            internalData = new byte[initializationLocation];
            LoadDefaults(true);
            WritableArea = 0;
            foreach (var item in itemEntries.Values)
            {
                if (item.Writable)
                {
                    WritableArea = Math.Max(WritableArea, item.Location + item.Size);
                }
            }
        }

        int initializationLocation = 0;
        MemoryMapArea multiPageItem = null;
        int multiPageStartLocation = 0;
        bool multiPageWritable = false;

        #endregion
    }

    /// <summary>
    /// Describes one named field of the map. When no default is given, a zero-filled array of the
    /// field's size is used, so such fields still count as having a default and LoadDefaults zeroes
    /// them.
    /// </summary>
    public class MemoryMapArea
    {
        public string Name { get; private set; }
        public int Size { get; private set; }
        public byte[] DefaultValue { get; private set; }
        public TypeCode Type { get; private set; }
        public bool Writable { get; private set; }
        public bool ClearForInitialization { get; private set; }
        private IEnumerable<string> Tags { get; set; }
        public IEnumerable<string> InnerDetails { get; private set; }

        public MemoryMapArea(string name, int size, bool writable = true, bool clearForInit = false, IEnumerable<string> tags = null,
            IEnumerable<string> innerDetails = null)
            : this(name, size, GetDefaultTypeCode(size), GetDefaultValue(GetDefaultTypeCode(size), size), writable, clearForInit, tags,
                innerDetails)
        { }

        public MemoryMapArea(string name, int size, byte[] defaultValue, bool writable = true, bool clearForInit = false, IEnumerable<string> tags = null, IEnumerable<string> innerDetails = null)
            : this(name, size, GetDefaultTypeCode(size), defaultValue, writable, clearForInit, tags,
                innerDetails)
        { }

        public MemoryMapArea(string name, int size, TypeCode typeCode, bool writable = true, bool clearForInit = false, IEnumerable<string> tags = null, IEnumerable<string> innerDetails = null)
            : this(name, size, typeCode, GetDefaultValue(typeCode, size), writable, clearForInit, tags, innerDetails)
        { }

        public MemoryMapArea(string name, int size, TypeCode typeCode, byte[] defaultValue, bool writable = true, bool clearForInit = false, IEnumerable<string> tags = null, IEnumerable<string> innerDetails = null)
        {
            Name = name;
            Size = size;
            Type = typeCode;
            Writable = writable;
            ClearForInitialization = clearForInit;
            DefaultValue = defaultValue;
            Tags = tags;
            InnerDetails = innerDetails;
        }

        /// <summary>
        /// Returns false when the area was created without tags.
        /// </summary>
        public bool HasTag(string tag)
        {
            return (Tags != null && Tags.Contains(tag));
        }

        #region "Support Functions"

        /// <summary>
        /// Sizes 1, 2 and 4 map to unsigned integer types; every other size is treated as an opaque
        /// Object.
        /// </summary>
        private static TypeCode GetDefaultTypeCode(int size)
        {
            switch (size)
            {
                case 1: return TypeCode.Byte;
                case 2: return TypeCode.UInt16;
                case 4: return TypeCode.UInt32;
                default: return TypeCode.Object;
            }
        }

        private static byte[] GetDefaultValue(TypeCode code, int size)
        {
            return new byte[size];
        }

        #endregion
    }
}
