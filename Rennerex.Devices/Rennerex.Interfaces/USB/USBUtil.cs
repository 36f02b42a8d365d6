/*
 * Static helpers over WMI for locating USB devices and the devices, disks and drive letters
 * related to them. Parent, child and sibling navigation is handed to USBRelationships, and the
 * other lookups query Win32_PnPEntity, Win32_USBControllerDevice and Win32_DiskDrive, the last
 * through ASSOCIATORS OF queries. FindDrivesForID is the slow path: it polls WMI until the
 * expected partitions and drive letters appear or a deadline passes, and returns whatever it
 * found. GetDeviceTreeStructure climbs to the topmost non-ROOT ancestor and prints that subtree,
 * marking the starting device.
 */
using Rennerex.Devices;
using Rennerex.Interfaces.PnP;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading;

namespace Rennerex.Interfaces.USB
{
    using DevProps = USBClass.DeviceProperties;

    public class USBUtil
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        /// <summary>
        /// Thin pass-throughs to USBRelationships, which does the actual tree navigation.
        /// </summary>
        public static string[] GetFollowingSiblingIDs(string deviceID)
        {
            return USBRelationships.GetFollowingSiblingIDs(deviceID);
        }

        public static string[] GetChildrenIDs(string deviceID)
        {
            return USBRelationships.GetChildrenIDs(deviceID);
        }

        public static string GetParentID(string deviceID)
        {
            return USBRelationships.GetParentID(deviceID);
        }

        /// <summary>
        /// Linear scan with an exact PNPDeviceID comparison, enumerating every PnP entity when no
        /// collection is passed. Returns null if nothing matches.
        /// </summary>
        public static ManagementObject GetDeviceFromCollection(string deviceID, ManagementObjectCollection collection = null)
        {
            collection = collection == null ? GetAllPnPDevices() : collection;
            foreach (ManagementObject device in collection)
            {
                object pnpDeviceID = device["PNPDeviceID"];
                if (pnpDeviceID != null && pnpDeviceID.ToString() == deviceID)
                {
                    return device;
                }
            }
            return null;
        }

        public static ManagementObjectCollection GetAllPnPDevices()
        {
            return new ManagementObjectSearcher("Select * From Win32_PnPEntity").Get();
        }

        public static ManagementObjectCollection GetAllModems()
        {
            return new ManagementObjectSearcher("Select * From Win32_POTSModem").Get();
        }

        /// <summary>
        /// Keeps the text between the first and second '&amp;' of the last path segment. For
        /// "USB\VID_1234&amp;PID_5678&amp;MI_00\6&amp;ABC&amp;0&amp;0000" this is "ABC", and every
        /// PnP entity whose ID contains "ABC" is returned. A segment with fewer than two '&amp;'
        /// makes the final Substring receive -1 and throw.
        /// </summary>
        public static List<ManagementObject> FindCompositeRelatives(string relatedID)
        {
            string coreRelatedID = relatedID.Substring(relatedID.LastIndexOf("\\") + 1);
            coreRelatedID = coreRelatedID.Substring(coreRelatedID.IndexOf("&") + 1);
            coreRelatedID = coreRelatedID.Substring(0, coreRelatedID.IndexOf("&"));

            List<ManagementObject> rlist = new List<ManagementObject>();

            foreach (ManagementObject device in USBUtil.GetAllPnPDevices())
            {
                if (device["PNPDeviceID"].ToString().Contains(coreRelatedID))
                {
                    rlist.Add(device);
                }
            }
            return rlist;
        }

        /// <summary>
        /// Writes each property as "name::value" to the console. A string-array value is written
        /// with each element on its own tab-indented line.
        /// </summary>
        public static void PrintProperties(string prefix, PropertyDataCollection col)
        {
            Console.WriteLine(prefix + "[=========================");
            foreach (PropertyData property in col)
            {
                if (property.Value is string[])
                {
                    Console.WriteLine(property.Name + "::");
                    foreach (string s in (string[])property.Value)
                    {
                        Console.WriteLine("\t" + s);
                    }
                }
                else
                {
                    Console.WriteLine(property.Name + "::" + property.Value);
                }
            }
            Console.WriteLine(prefix + "]=========================");
        }

        /// <summary>
        /// Only the first occurrence of term is used. For "USB\VID_1234&amp;PID_5678\SER" with
        /// "PID_", the rest is "5678\SER", which is cut at '\' to "5678". With no end character the
        /// rest of the string is returned, and with no term the result is "".
        /// </summary>
        public static string FindTerm(string pnpDeviceID, string term, char[] endChar)
        {
            int idx = pnpDeviceID.IndexOf(term);
            if (idx < 0)
            {
                return "";
            }

            string tmp = pnpDeviceID.Substring(idx + term.Count());
            idx = tmp.IndexOfAny(endChar);
            if (idx >= 0)
            {
                tmp = tmp.Substring(0, idx);
            }
            return tmp;
        }

        /// <summary>
        /// The filled properties are returned only when USBClass.GetUSBDevice reports success. On
        /// failure, or on an exception that is logged at debug level, the result is null.
        /// </summary>
        public static DevProps FindDeviceProperties(string pnpDeviceID, string devEnum = "USB")
        {
            try
            {
                DevProps dp = new DevProps();
                if (USBClass.GetUSBDevice(pnpDeviceID, ref dp, false, devEnum))
                {
                    return dp;
                }
            }
            catch (System.Exception ex)
            {
                logger.Debug("USBUtil::USBDeviceProperties exception", ex);
            }
            return null;
        }

        /// <summary>
        /// A property whose value is null comes back as null rather than as an empty string.
        /// </summary>
        public static string ExtractParameterFromUSBMBO(System.Management.ManagementBaseObject usbAddedMBO, string parameter)
        {
            object o = usbAddedMBO[parameter];
            return (o != null) ? o.ToString() : null;
        }

        /// <summary>
        /// An ID that is empty or contains "ROOT" short-circuits to "ROOT: [id]". Otherwise parents
        /// are followed until the next one is empty or contains "ROOT", and that last non-ROOT
        /// ancestor becomes the top of the printed tree.
        /// </summary>
        public static string GetDeviceTreeStructure(ManagementBaseObject mbo)
        {
            var mboPnPID = ExtractParameterFromUSBMBO(mbo, "PNPDeviceID");
            string initPnPID = mboPnPID;
            if (string.IsNullOrEmpty(mboPnPID) || mboPnPID.Contains("ROOT"))
            {
                return "ROOT: [" + mboPnPID + "]";
            }

            string parentID = GetParentID(mboPnPID);
            while (!string.IsNullOrEmpty(parentID) && !parentID.Contains("ROOT"))
            {
                mboPnPID = parentID;
                parentID = GetParentID(mboPnPID);
            }

            using (var top = GetManagementObject(mboPnPID))
            {
                StringBuilder sb = new StringBuilder();
                AppendRecursiveTreeStructure(top, initPnPID, sb, 0);
                return sb.ToString();
            }
        }

        public static ManagementBaseObject GetManagementObject(string usbID)
        {
            // Backslashes are doubled and single quotes escaped so the ID fits in a WQL string
            // literal. For example, "USB\VID_1" is sent as 'USB\\VID_1'.
            using (var searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity where DeviceID = '" + usbID.Replace(@"\", @"\\").Replace("'", @"\'") + "'"))
            {
                using (var col = searcher.Get())
                {
                    foreach (ManagementBaseObject mbo in col)
                    {
                        // Only the first result is returned. Leaving the using blocks disposes the
                        // searcher and collection but not the returned object, which callers wrap
                        // in their own using.
                        return (ManagementObject)mbo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first dump, indented three spaces per level, so a grandchild of the top gets six
        /// spaces. "*** Connected" marks the line whose ID equals identifiedPnPId. Children with no
        /// management object are skipped together with their subtrees.
        /// </summary>
        private static void AppendRecursiveTreeStructure(ManagementBaseObject root, string identifiedPnPId, StringBuilder sb, int currentLevel)
        {
            string pnpId = ExtractParameterFromUSBMBO(root, "PNPDeviceID");

            string caption = ExtractParameterFromUSBMBO(root, "Caption");

            sb.Append(' ', currentLevel * 3);
            sb.Append("PnP: ");
            sb.Append(pnpId);
            sb.Append("\t[");
            sb.Append(caption);
            sb.Append("]");
            if (pnpId == identifiedPnPId)
            {
                sb.Append("*** Connected");
            }
            sb.Append(System.Environment.NewLine);

            var childIdArray = GetChildrenIDs(pnpId);
            foreach (var childId in childIdArray)
            {
                using (var childMbo = GetManagementObject(childId))
                {
                    if (childMbo != null)
                    {
                        AppendRecursiveTreeStructure(childMbo, identifiedPnPId, sb, currentLevel + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the last '\' and what follows it, so "USB\VID_1234&amp;PID_5678\ABC" gives "\ABC",
        /// which also matches inside the doubled backslashes of a WMI reference. The Antecedent
        /// reference of the first association whose Dependent contains it is returned. The result
        /// is "" when nothing matches or on error, including an ID with no backslash, where
        /// Substring(-1) throws.
        /// </summary>
        public static string FindAntecedent(string relatedID)
        {
            try
            {
                var path = "root\\CIMV2";
                var query = "SELECT * FROM Win32_USBControllerDevice";

                ManagementObjectSearcher q = new ManagementObjectSearcher(path, query);

                // Extract core of relatedID
                string coreRelatedID = relatedID.Substring(relatedID.LastIndexOf("\\"));
                foreach (ManagementObject device in q.Get())
                {
                    device["Dependent"].ToString();
                    if (device["Dependent"].ToString().Contains(coreRelatedID))
                    {
                        return device["Antecedent"].ToString();
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error("USBUtil::FindAntecedent error:", ex);
            }
            return "";
        }

        /// <summary>
        /// Find USB devices "touched" by the specified searchID. Return the list (array) of devices
        /// that match targetSignature.
        /// </summary>
        /// <param name="relatedID"></param>
        /// <param name="targetSignature"></param>
        /// <returns></returns>
        public static string[] FindRelatives(string relatedID, string targetSignature)
        {
            List<string> list = new List<string>();
            try
            {
                var path = "root\\CIMV2";
                var query = "SELECT * FROM Win32_USBControllerDevice";

                ManagementObjectSearcher q = new ManagementObjectSearcher(path, query);

                // Extract core of relatedID
                string coreRelatedID = relatedID.Substring(relatedID.LastIndexOf("\\"));
 
                // Two passes: the first finds an association whose Dependent contains the core ID
                // and takes its Antecedent, and the second collects every Dependent sharing that
                // Antecedent. Each matching association in the first pass repeats the second pass,
                // so the result can contain duplicates.
                foreach (ManagementObject deviceKeys in q.Get())
                {
                    deviceKeys["Dependent"].ToString();
                    if (deviceKeys["Dependent"].ToString().Contains(coreRelatedID))
                    {
                        string antecedent = deviceKeys["Antecedent"].ToString();

                        // Look at all the USB device nodes that "touched" (via "Antecedent") this device

                        foreach (ManagementObject device2 in q.Get())
                        {
                            device2["Dependent"].ToString();
                            string device2Dependent = device2["Dependent"].ToString();

                            // Trim the beginning and end so we just have the string in between the quotes.
                            device2Dependent = device2Dependent.Substring(device2Dependent.IndexOf("=") + 2);
                            // After the first '=', one character (the opening quote) and the final
                            // character (the closing quote) are dropped. Doubled backslashes are
                            // then collapsed, so Win32_PnPEntity.DeviceID="USB\\VID_1234\\X"
                            // becomes USB\VID_1234\X.
                            device2Dependent = device2Dependent.Substring(0, device2Dependent.Length - 1);

                            device2Dependent = device2Dependent.Replace(@"\\", @"\");

                            if (device2["Antecedent"].ToString() == antecedent && device2Dependent.Contains(targetSignature))
                            {
                                // targetSignature is matched against the un-escaped device ID, not
                                // the raw reference string.
                                list.Add(device2Dependent);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error("USBUtil::FindRelatives() Error", ex);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Drive holds the logical disk's caption, for example "E:". Location holds the
        /// Win32_DiskDrive DeviceID of the disk it sits on.
        /// </summary>
        public class DriveData
        {
            public string Drive { get; private set; }
            public string Location { get; private set; }
            public DriveData(string drive, string location)
            {
                Drive = drive;
                Location = location;
            }
        }

        /// <summary>
        /// Expands a single per-partition count into an array, so (id, 2, 1) becomes the
        /// expectation {1, 1}.
        /// </summary>
        public static DriveData[] FindDrivesForID(string deviceID, int expectedPartitions, int expectedDrivesPerParition, int maxWaitTimeMilliseconds = 5000)
        {
            int[] expDresPerPartitionArray = new int[expectedPartitions];
            for (int n = 0; n < expDresPerPartitionArray.Length; ++n)
            {
                expDresPerPartitionArray[n] = expectedDrivesPerParition;
            }
            return FindDrivesForID(deviceID, expectedPartitions, expDresPerPartitionArray, maxWaitTimeMilliseconds);
        }

        /// <summary>
        /// For each disk whose PNPDeviceID equals deviceID, the partition query is re-run until
        /// expectedPartitions have been seen, and each partition's logical-disk query is re-run
        /// until its expected drive count is reached. A single stopwatch started on entry bounds
        /// all the loops together. A timeout raises nothing, so the caller must check how many
        /// entries came back.
        /// </summary>
        public static DriveData[] FindDrivesForID(string deviceID, int expectedPartitions, int[] expectedDrivesPerParition, int maxWaitTimeMilliseconds=5000)
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            // ==================================================
            // A single Rennerex data logger has 1 physical disk, with 2 partitions, each partition loaded
            // with a drive letter.
            // ==================================================

            List<DriveData> driveLetterList = new List<DriveData>();
            try
            {
                var queryPath = @"root\CIMV2";
                var diskDriveQuery = "SELECT * FROM Win32_DiskDrive";
                using (ManagementObjectSearcher diskSearcher = new ManagementObjectSearcher(queryPath, diskDriveQuery))
                {
                    foreach (var device in diskSearcher.Get())
                    {
                        device.Properties["PNPDeviceID"].Value.ToString();
                        if (device.Properties["PNPDeviceID"].Value.ToString() != deviceID)
                        {
                            continue;
                        }

                        int nPartition = 0;
                        while (nPartition < expectedPartitions && watch.ElapsedMilliseconds < maxWaitTimeMilliseconds)
                        {
                            var partitionQuery = "ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + device["DeviceID"].ToString() + "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition";

                            using (ManagementObjectSearcher partitionSearcher = new ManagementObjectSearcher(partitionQuery))
                            {
                                // The count is reset on every pass so it reflects only the latest
                                // query, not a total across retries.
                                nPartition = 0;
                                foreach (var partition in partitionSearcher.Get().Cast<ManagementBaseObject>())
                                {
                                    // Partitions beyond the array's length reuse the first entry,
                                    // so {1} with two partitions expects one drive on each. An
                                    // empty array throws here, and the catch returns what has been
                                    // collected.
                                    int expectedDrives = ((expectedDrivesPerParition.Length > nPartition)
                                        ? expectedDrivesPerParition[nPartition] : expectedDrivesPerParition[0]);

                                    ++nPartition;

                                    var logicalDriveQuery = "ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"].ToString() + "'} WHERE AssocClass = Win32_LogicalDiskToPartition";

                                    using (ManagementObjectSearcher logicalSearcher = new ManagementObjectSearcher(logicalDriveQuery))
                                    {
                                        int nDriveCount = 0;
                                        while (nDriveCount < expectedDrives && watch.ElapsedMilliseconds < maxWaitTimeMilliseconds)
                                        {
                                            // The count is reset per pass for the same reason,
                                            // while driveLetterList keeps entries across passes
                                            // and skips letters it already holds.
                                            nDriveCount = 0;
                                            foreach (ManagementBaseObject logical in logicalSearcher.Get())
                                            {
                                                ++nDriveCount;
                                                string driveLetter = logical["Caption"].ToString();
                                                if (
                                                    !driveLetterList.Any(
                                                        x => x.Drive == driveLetter))
                                                {
                                                    driveLetterList.Add(new DriveData(driveLetter, device["DeviceID"].ToString() ?? ""));
                                                }
                                            }
                                            // To avoid spinning CPU cycles virtually nonstop when logicalSearcher.Get()
                                            // don't actually find anything ... use Thread.Sleep() to give the CPU periodic
                                            // breaks.
                                            if (watch.ElapsedMilliseconds < maxWaitTimeMilliseconds && expectedDrives > 0
                                                && nDriveCount < expectedDrives)
                                            {
                                                Thread.Sleep(500);
                                            }
                                        }
                                    }
                                }
                                // Same as above -- to avoid spinning CPU cycles nonstop.  The query has to run
                                // multiple times when the drive is first inserted, until the expected number
                                // of partitions has been found.
                                if (watch.ElapsedMilliseconds < maxWaitTimeMilliseconds && expectedPartitions > 0
                                    && nPartition < expectedPartitions)
                                {
                                    // Sleeps only if time remains and fewer partitions than
                                    // expected were found, so a complete result returns without
                                    // delay.
                                    Thread.Sleep(500);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error("Find drives for ID error.", ex);
            }

            watch.Stop();
            // On timeout or error this may hold fewer drives than expected, or none.
            return driveLetterList.ToArray();
        }
    }
}
