/*
 * Provides one process-wide registry of the PnP device types used to classify newly attached USB
 * devices. On first access, every concrete IRennerexPnPType class in this assembly and in DLLs
 * under a Plugins folder beside it is instantiated, and the list is sorted by descending Priority.
 * GetInterfaceForUSBAdd asks each type in that order to build an interface and returns the first
 * non-null result.
 */
namespace Rennerex.Interfaces.PnP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Reflection;

    using Rennerex.Devices;

    public class ModularPnPIdentifier
    {
        private static ModularPnPIdentifier instance;

        private List<IRennerexPnPType> knownPnPTypes;

        private object initLockObject = new object();

        private ModularPnPIdentifier()
        {
        }

        private static object instanceLock = new object();

        /// <summary>
        /// This uses double-checked locking. The lock is taken only while no instance exists, and
        /// the second null test stops two racing threads from each creating one.
        /// </summary>
        public static ModularPnPIdentifier Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new ModularPnPIdentifier();
                        }
                    }
                }

                return instance;
            }
        }

        internal ITemptaleInterfacePnP GetInterfaceForUSBAdd(object announcementObject)
        {
            var usbMBO = announcementObject as ManagementBaseObject;

            foreach (var pnpType in this.KnownPnPTypes)
            {
                try
                {
                    var iTI = pnpType.BuildFromUSB(usbMBO);

                    if (iTI != null)
                    {
                        return iTI;
                    }
                }
                catch (Exception err)
                {
                    // A type that throws is logged and skipped, so lower-priority types still get
                    // a chance. Null is returned when no type matches.
                    logger.Error("Error evaluating USB object for interface type [" + pnpType.GetType() + "].", err);
                }

            }

            return null;
        }

        public IEnumerable<IRennerexPnPType> KnownPnPTypes
        {
            get
            {
                if (this.knownPnPTypes == null)
                {
                    lock (initLockObject)
                    {
                        if (this.knownPnPTypes == null)
                        {
                            // This follows the same double-checked pattern as Instance, so
                            // concurrent first readers share one scan.
                            this.knownPnPTypes = DetectKnownPnPTypes();
                        }
                    }
                }
                return this.knownPnPTypes;
            }
        }

        private static object initLock = new object();

        private static List<IRennerexPnPType> DetectKnownPnPTypes()
        {
            List<IRennerexPnPType> interfaces = new List<IRennerexPnPType>();

            Assembly localAssm = Assembly.GetExecutingAssembly();
            interfaces.AddRange(DetectKnownPnPTypesFromAssembly(localAssm));

            string pluginDir = Path.Combine(Path.GetDirectoryName(localAssm.Location), "Plugins");

            if (Directory.Exists(pluginDir))
            {
                // Subfolders are searched too. A DLL that fails to load, or whose types cannot be
                // enumerated or created, is logged and skipped without affecting the others.
                string[] files = Directory.GetFiles(pluginDir, "*.dll", SearchOption.AllDirectories);

                foreach (string fileName in files)
                {
                    try
                    {
                        Assembly otherAssm = Assembly.LoadFrom(fileName);

                        interfaces.AddRange(DetectKnownPnPTypesFromAssembly(otherAssm));
                    }
                    catch (Exception err)
                    {
                        logger.Error("Error loading PnP types from plugin [" + fileName + "].", err);
                    }
                }
            }

            // OrderByDescending is stable, so types with equal Priority keep their discovery
            // order, with local types ahead of plugin types.
            interfaces = interfaces.OrderByDescending(x => x.Priority).ToList();

            return interfaces;
        }

        private static IEnumerable<IRennerexPnPType> DetectKnownPnPTypesFromAssembly(Assembly assm) 
        {
            // Each matching type needs a public parameterless constructor, because
            // Activator.CreateInstance(Type) is used.
            foreach (Type type in assm.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(IRennerexPnPType).IsAssignableFrom(t)))
            {
                yield return (IRennerexPnPType)Activator.CreateInstance(type);
            }
        }

        private static DnILogger logger = DnILogger.GetCurrentClassLogger();
    }
}
