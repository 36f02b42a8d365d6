using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Diagnostics.CodeAnalysis;

namespace Rennerex.Devices.Modular
{
    /// <summary>
    /// This class handles creation and caching of device-type specific memory maps from interface instances.
    /// </summary>
    public class MemoryMapManager
    {
        Dictionary<string, MemoryMap> cachedMemoryMaps = new Dictionary<string, MemoryMap>();

        private static MemoryMapManager instance;
        private static object instanceLock = new object();

        /// <summary>
        /// Returns the single instance of the MemoryMapDefinition Manager class.
        /// </summary>
        public static MemoryMapManager Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new MemoryMapManager();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Constructs in instance of the manager class.
        /// </summary>
        private MemoryMapManager()
        {
        }

        /// <summary>
        /// Builds and caches a memory map for the specific device type, or returns the already-built memory map for
        /// the device type if it exists in the cache, cloned if necessary.
        /// </summary>
        /// <param name="cacheKey">The key under which the built memory map is cached.</param>
        /// <param name="mapDefinition">The memory map definition of the device type.</param>
        /// <returns>An initialized memory map.</returns>
        public MemoryMap GetCachedClone(string cacheKey, IMemoryMapDefinition mapDefinition)
        {
            MemoryMap cached;
            // The build runs inside the lock, so concurrent first requests for one key build the
            // map only once. When the key is already cached, mapDefinition is ignored, so one key
            // must always stand for the same definition.
            lock (cachedMemoryMaps)
            {
                if (!cachedMemoryMaps.TryGetValue(cacheKey, out cached))
                {
                    cached = BuildMap(mapDefinition);
                    cachedMemoryMaps[cacheKey] = cached;
                }
            }

            // Callers always get a clone; the cached instance itself is never returned.
            return cached.GetClone(true);
        }

        /// <summary>
        /// Constructs a MemoryMap instance from the device type's MemoryMapDefinition.
        /// </summary>
        /// <param name="mapDefinition">The memory map definition of the device type.</param>
        protected MemoryMap BuildMap(IMemoryMapDefinition mapDefinition)
        {
            MemoryMap map = new MemoryMap();
            map.BeginInitialization();

            int curOffsetInPage = 0;
            bool? curPageWritableUsage = null;

            var areasInPage = new List<MemoryMapArea>();
            foreach (var area in mapDefinition.AllDefinedAreas)
            {
                var name = area.Name;
                var size = area.Size;
                var writable = !mapDefinition.NonWritableItems.Contains(name);

                // A non-empty page is closed before an area that would overflow it or whose
                // writability differs from the page's. With MaxPageSize 64 and 40 bytes used, a
                // 30-byte area (70 > 64) starts a new page.
                if ((curOffsetInPage > 0) && ((curOffsetInPage + size > mapDefinition.MaxPageSize)
                    || ((curPageWritableUsage != null) && (curPageWritableUsage != writable))))
                {
                    map.AddMapPage(areasInPage, curPageWritableUsage == true);
                    areasInPage.Clear();
                    curOffsetInPage = 0;
                    curPageWritableUsage = null;
                }
                // Only areas strictly larger than a page are split; one of exactly MaxPageSize
                // goes on a page of its own. Size 150 with MaxPageSize 64 gives chunks 64, 64 and
                // 22 at indexes 0 to 2; size 128 gives just two chunks.
                if (size > mapDefinition.MaxPageSize)
                {
                    map.BeginMultiPage();
                    int idx = 0;
                    while (size >= mapDefinition.MaxPageSize)
                    {
                        map.AddMultiMapPage(area, idx++, mapDefinition.MaxPageSize, writable);
                        size -= mapDefinition.MaxPageSize;
                    }
                    if (size > 0)
                    {
                        map.AddMultiMapPage(area, idx++, size, writable);
                    }
                    map.EndMultiPage();
                    curOffsetInPage = 0;
                    curPageWritableUsage = null;
                }
                else
                {
                    areasInPage.Add(area);
                    curOffsetInPage += size;
                    curPageWritableUsage = writable;
                }
            }
            // The last partly filled page is flushed here, since the loop only closes a page when
            // a following area forces it.
            if (areasInPage.Count > 0)
            {
                map.AddMapPage(areasInPage, curPageWritableUsage == true);
            }
            map.CompleteInitialization();

            return map;
        }
    }
}
