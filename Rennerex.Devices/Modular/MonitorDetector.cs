/*
 * Finds monitor type descriptors by reflection and builds monitor instances from them. A single
 * lazily created instance does the scan the first time KnownMonitorTypes is used. It searches the
 * executing assembly and every .dll under a Plugins folder, instantiating each concrete class that
 * implements IRennerexMonitorType. The resulting list is cached and shared by the lookup and build
 * methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Rennerex.Devices.Modular
{
    public class MonitorDetector
    {
        #region Singleton Definition

        // Stores my own instance ready to be returned.
        private static MonitorDetector instance;
        private static object instanceLock = new object();

        /// <summary>
        /// The lock makes concurrent first calls create just one instance.
        /// </summary>
        public static MonitorDetector Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                        instance = new MonitorDetector();
                }

                return instance;
            }
        }

        #endregion

        #region Instance Variable Definition

        private object initLockObject = new object();
        private List<IRennerexMonitorType> knownMonitorTypes = null;

        #endregion

        private MonitorDetector() { }

        public IEnumerable<IRennerexMonitorType> KnownMonitorTypes
        {
            get
            {
                // Checked once outside the lock to avoid locking after initialization, and again
                // inside so only one thread runs detection. If detection throws, the field stays
                // null and the next access retries.
                if (knownMonitorTypes == null)
                {
                    lock (initLockObject)
                    {
                        if (knownMonitorTypes == null)
                            knownMonitorTypes = DetectKnownMonitorTypes();
                    }
                }

                return knownMonitorTypes;
            }
        }

        /// <summary>
        /// Returns a new monitor for the first known type whose Protocol matches, or null if none
        /// matches. The cast throws if that type's class does not implement IModularSerialMonitor.
        /// </summary>
        public IModularSerialMonitor BuildNewMonitorWithProtocol(ushort protocol)
        {
            foreach (IRennerexMonitorType t in KnownMonitorTypes)
            {
                if (t.Protocol == protocol)
                    return (IModularSerialMonitor)Activator.CreateInstance(t.AssemblyType);
            }

            return null;
        }

        public IModularSerialMonitor BuildNewMonitorWithType(IRennerexMonitorType type)
        {
            return (IModularSerialMonitor)Activator.CreateInstance(type.AssemblyType);
        }

        /// <summary>
        /// Matches by exact Type equality and returns the first descriptor found, or null.
        /// </summary>
        public IRennerexMonitorType GetRennerexType(Type monitorType)
        {
            foreach (IRennerexMonitorType t in KnownMonitorTypes)
            {
                if (t.AssemblyType == monitorType)
                    return t;
            }

            return null;
        }

        private static List<IRennerexMonitorType> DetectKnownMonitorTypes()
        {
            List<IRennerexMonitorType> ret = new List<IRennerexMonitorType>();

            ret.AddRange(DetectKnownMonitorTypesFromAssembly(Assembly.GetExecutingAssembly()));

            // The relative Plugins path resolves against the process's current directory, and
            // subfolders are searched too.
            if (Directory.Exists("Plugins"))
            {
                foreach (string s in Directory.GetFiles("Plugins", "*.dll", SearchOption.AllDirectories))
                {
                    // A file that fails to load or scan throws here, which stops the whole
                    // detection.
                    Assembly assm = Assembly.LoadFrom(s);
                    ret.AddRange(DetectKnownMonitorTypesFromAssembly(assm));
                }
            }

            return ret;
        }

        private static IEnumerable<IRennerexMonitorType> DetectKnownMonitorTypesFromAssembly(Assembly assm)
        {
            var interfaceType = typeof(IRennerexMonitorType);

            // Each matching class needs a public parameterless constructor. The query is lazy, so
            // instances are created only when AddRange enumerates it.
            var foundTypes =
                from t in assm.GetTypes()
                where t.IsClass && !t.IsAbstract && interfaceType.IsAssignableFrom(t)
                let newObj = (IRennerexMonitorType)Activator.CreateInstance(t)
                select newObj;

            foreach (var type in foundTypes)
                yield return type;
        }
    }
}
