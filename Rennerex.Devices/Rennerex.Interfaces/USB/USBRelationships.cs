using System;
using System.Collections.Generic;
using System.Linq;


namespace Rennerex.Interfaces.USB
{
    /// <summary>
    /// This class provides auxiliary methods for learning about relationships among 
    /// USB devices.
    /// </summary>
    public class USBRelationships : USBNative
    {
        #region relationship methods
        /// <summary>
        /// Returns id's of the devices that are so called "following siblings" of the device.
        /// All devices have what is called a "sibling", although that may be the device
        /// itself, and no devices have "preceding" siblings.  What we did was that one
        /// sibling may uniquely identify another sibling, which in turn may uniquely
        /// identify another sibling (which could be the first, indicating a loop).
        /// 
        /// This method may be designed to get all sibling devices, and the included
        /// check for loop behavior may not be required in all cases.  It will consume
        /// a lot of resources to call this method, so it should not be called unless
        /// required.
        /// 
        /// To get the entire chain (preceding devices as well) call the parent method
        /// (this methods) repeatedly (loop) for each element of the array returned by
        /// this method should result in the entire chain being returned
        /// </summary>
        /// <param name="deviceID">ID of the device whose siblings you are querying</param>
        /// <returns>Array of ID's of the sibling devices</returns>
        public static string[] GetFollowingSiblingIDs(string deviceID)
        {
            // An empty ID is rejected with ArgumentNullException, the same as null.
            if (String.IsNullOrEmpty(deviceID))
            {
                throw new ArgumentNullException("deviceID");
            }
            List<string> siblingIDs = new List<string>();
            // The walk ends on any exception, on an empty or blank ID, or when an ID repeats.
            // Example: A→B→C→none gives [B, C], but A→B→A gives [B, A], so a loop can include the
            // starting device.
            while (true)
            {
                string nextID = "";
                try
                {
                    nextID = GetNextSiblingID(deviceID);
                }
                catch (Exception ex)
                {
                    // A failure ends the walk quietly, so the result can be shorter than the real
                    // chain.
                    break;
                }
                if (siblingIDs.Contains(nextID) || String.IsNullOrEmpty(nextID.Trim()))
                {
                    break;
                }
                siblingIDs.Add(nextID);
                deviceID = nextID;
            }
            return siblingIDs.ToArray();
        }

        /// <summary>
        /// Get an array of ids for children devices.  If the device has no children
        /// array returned is empty.  Otherwise, an array containing all of the 
        /// device id's is returned, with the first element being the device id of
        /// the first child device.
        /// 
        /// NOTE: The very last device's parent is NOT the requested device.  Rather
        /// all of the returned device instances are children of the originally requested
        /// (parameter) device.
        /// </summary>
        /// <param name="deviceID"></param>
        /// <returns></returns>
        /// 
        public static string[] GetChildrenIDs(string deviceID)
        {
            List<string> childrenIDs = new List<string>();

            if (String.IsNullOrEmpty(deviceID))
            {
                throw new ArgumentNullException("deviceID");
            }
            // Throws if the ID cannot be located. Only the child lookup below treats a missing
            // devnode as an empty result.
            uint devinst = GetDeviceInstanceHandle(deviceID);
            CONFIGRET cr = CONFIGRET.CR_SUCCESS;
            uint childdevinst = 0;
            cr = CM_Get_Child(out childdevinst, devinst, 0);
            //some devices have no children
            if (cr == CONFIGRET.CR_NO_SUCH_DEVNODE)
            {
                //no children, empty array
                return new string[0];
            }
            //all other errors
            if (cr != CONFIGRET.CR_SUCCESS)
            {
                // The code is written as eight hex digits, so 13 prints as 0000000D.
                throw new Exception(String.Format(
                    "Failed to get first child of the device '{0}'. Error code: 0x{1}",
                     deviceID, 
                     ((UInt32)cr).ToString("X8")));
            }
            // The first child comes first, followed by its siblings in the order CM_Get_Sibling
            // yields them.
            string childDeviceID = GetDeviceID(childdevinst);
            childrenIDs.Add(childDeviceID);
            //add all siblings of the first device which are also children of this device
            //NOTE: The very last device's parent is NOT the requested device.  Rather
            //all of the device instances are children of the requested (parameter) device.
            childrenIDs.AddRange(GetFollowingSiblingIDs(childDeviceID));
            return childrenIDs.ToArray();
        }

        public static string GetParentID(string deviceID)
        {
            if (String.IsNullOrEmpty(deviceID))
            {
                throw new ArgumentNullException("deviceID");
            }
            uint devinst = GetDeviceInstanceHandle(deviceID);
            CONFIGRET cr = CONFIGRET.CR_SUCCESS;
            uint parentdevinst = 0;
            // A missing parent gets no special case; any non-success result throws.
            cr = CM_Get_Parent(out parentdevinst, devinst, 0);
            if (cr != CONFIGRET.CR_SUCCESS)
            {
                throw new Exception(String.Format(
                    "Failed to get parent of the device '{0}'. Error code: 0x{1}",  
                    deviceID, 
                    ((UInt32)cr).ToString("X8")));
            }
            return GetDeviceID(parentdevinst);
        }

        private static uint GetDeviceInstanceHandle(string deviceID)
        {
            if (String.IsNullOrEmpty(deviceID))
            {
                throw new ArgumentNullException("deviceID");
            }
            uint retVal = 0;
            CONFIGRET cr = CM_Locate_DevNode(out retVal, deviceID, 0);
            if (cr != CONFIGRET.CR_SUCCESS)
            {
                throw new Exception(String.Format(
                    "Failed to get device instance handle of the device '{0}'. Error code: 0x{1}", 
                    deviceID, 
                    ((UInt32)cr).ToString("X8")));
            }
            return retVal;
        }

        /// <summary>
        /// Return the next sibling of this device, or empty string if
        /// there is no next sibling
        /// </summary>
        /// <param name="deviceID"></param>
        /// <returns></returns>
        public static string GetNextSiblingID(string deviceID)
        {
            string retVal = "";
            if (String.IsNullOrEmpty(deviceID))
            {
                throw new ArgumentNullException("deviceID");
            }
            uint devinst = GetDeviceInstanceHandle(deviceID);
            CONFIGRET cr = CONFIGRET.CR_SUCCESS;
            uint nextdevinst = 0;
            // CR_NO_SUCH_DEVNODE means there is no next sibling and yields an empty string. Other
            // codes throw with the enum name rather than a hex code.
            cr = CM_Get_Sibling(out nextdevinst, devinst, 0);
            //get device id
            if (cr == CONFIGRET.CR_SUCCESS)
            {
                retVal = GetDeviceID(nextdevinst);
            }
            //when there is no sibling, just return empty string, no exception
            else if (  cr != CONFIGRET.CR_NO_SUCH_DEVNODE  )
            {
                throw new Exception(String.Format(
                    "Failed to get next sibling of the device '{0}'. Error code: {1}",  
                    deviceID, 
                    cr));
            }
            return retVal;
        }
        #endregion
    }
}
