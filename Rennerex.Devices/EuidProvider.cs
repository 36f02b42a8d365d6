using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Rennerex.Devices
{
    /// <summary>
    /// Hands out EUIDs from a text file with one entry per line. The static lock keeps concurrent
    /// calls in this process from taking the same first line.
    /// </summary>
    internal class EuidProvider
    {
        #region private variables
        const int MINIMUM_ENTRIES = 4;
        static object locker = new object(); 
        #endregion

        #region "private methods"
        /// <summary>
        /// Accepts only "0x" followed by exactly 16 upper-case hex digits. Lower-case digits or
        /// missing the prefix make it invalid.
        /// </summary>
        private static bool IsValidEuid(string sEuid)
        {
            string pattern = "^0x[0-9A-F]{16}$";

            return Regex.Match(sEuid, pattern).Success;
        }

        /// <summary>
        /// The category is the first 6 hex digits after "0x". Returns false if either side is
        /// malformed.
        /// </summary>
        private static bool  IsSameCategory(string sEuid1, string sEuid2)
        {
            if (IsValidEuid(sEuid1) == false || IsValidEuid(sEuid2) == false )
            {
                return false;
            }

            return sEuid1.Substring(2, 6) == sEuid2.Substring(2, 6);
        }

        #endregion

        #region "public methods"
        /// <summary>
        /// Assign EUID to SBRF
        /// </summary>
        public static AssignmentStatus AssignEuid(String sFilePath, SBRF sbrf)
        {
            AssignmentStatus eStatus; 

            lock(locker)
            {
                // Read EUID from selected sbrf
                String sCurrentEuid = sbrf.EUID;

                // Check File exists  
                if (File.Exists(sFilePath) == false)
                {
                    return AssignmentStatus.FileNotFound;
                }
                // Read all entries and remove duplication
                string[] aEuids = File.ReadAllLines(sFilePath).Distinct().ToArray();

                // Check for minimum number of entries
                if (aEuids.Length < MINIMUM_ENTRIES)
                {
                    return AssignmentStatus.InsufficientEuids;
                }
              
                // Read the first line from file 
                string sNewEuid = aEuids.First();
                // Ignore if the first entry is not a well-formed EUID
                if (IsValidEuid(sNewEuid) == false)
                {
                    return AssignmentStatus.NoChange;
                }
                // Check EUID's category, ignore if EUID belongs to same category
                if (IsSameCategory(sNewEuid, "0x"+sCurrentEuid))
                {
                    return AssignmentStatus.NoChange;
                }

                // Assigned EUID to SBRF
                sbrf.EUID = sNewEuid.Substring(2, 16);

                // Copy the entries to temp array except first line
                string[] aTemp = aEuids.Where((euid, index) => index > 0).ToArray();
                
                // Write temp array to file
                File.WriteAllLines(sFilePath, aTemp);

                eStatus = AssignmentStatus.NewAssigned;
            }

            return eStatus;

        }
                            
        /// <summary>
        /// Returns true only when the file's first entry shares a category with the EUID already on
        /// the sbrf.
        /// </summary>
        public static bool IsValidEuid(String sFilePath, SBRF sbrf)
        {
            lock(locker)
            {
                if (File.Exists(sFilePath) == true)
                {
                    string[] aEuids = File.ReadAllLines(sFilePath).Distinct().ToArray();
                    if (aEuids.Length == 0)
                    {
                        return false;
                    }
                    // Read the first line from file 
                    string sNewEuid = aEuids.First();

                    if (IsSameCategory(sNewEuid, "0x" + sbrf.EUID) == true)
                    {
                        return true;
                    }

                    return false;
                }
                return false;
            }              
        }
        #endregion

        public enum AssignmentStatus
        {
            NoChange = 0,
            NewAssigned,
            FileNotFound,
            InsufficientEuids
        }
    }
}
