/*
 * Finds one present device under a SetupDi enumerator ("USB" unless another is given) by matching
 * a PnP device ID against each device's instance ID, then copies that device's registry and device
 * properties into a caller-supplied DeviceProperties. GetUSBDevice walks the device information
 * set index by index, skips devices that report no hardware ID, and stops at the first instance ID
 * that contains the requested ID, ignoring case. A single unmanaged buffer is reused for every
 * property read, so each value is copied out before the next call overwrites it. When asked, it
 * also reads the PortName value from the device's registry key to fill COMPort. The information
 * set and the buffer are released in a finally block whether the lookup succeeds, fails or throws.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;
using Rennerex.Devices;

namespace Rennerex.Interfaces.USB
{   
    /// <summary>
    /// Native code utilities wrapper specifically enabling USB device detection.
    /// Contains calls to setupapi.
    /// </summary>
    public class USBClass : USBNative
    {
        #region Constants

        /// <summary>
        /// Size in bytes of the unmanaged scratch buffer, and also the length passed to every
        /// property call, so a property longer than this is not read and its field keeps the value
        /// it had before.
        /// </summary>
        private const int BUFFER_SIZE = 1024;
        #endregion
        #region Return Structures

        /// <summary>
        /// Class to hold all of the device properties for the USB device
        /// </summary>
        public class DeviceProperties
        {
            /// <summary>
            /// Like every field here, this is assigned only when its property read succeeds;
            /// otherwise it keeps whatever the caller's object already held.
            /// </summary>
            public string FriendlyName;
            public string DeviceDescription;
            public string DeviceType;
            public string DeviceManufacturer;
            public string DeviceClass;
            public string DeviceLocation;
            public string LocationPaths;
            public string DevicePhysicalObjectName;
            /// <summary>
            /// Assigned only when GetUSBDevice is asked for the COM port and the device's registry
            /// key holds a PortName value.
            /// </summary>
            public string COMPort;
            /// <summary>
            /// Address and BusNumber are read as 32-bit integers from the start of the property
            /// buffer.
            /// </summary>
            public int Address;
            public int BusNumber;
            public string BusReportedDeviceDescription;
            public string DeviceInstancePath;
            public string Parent;
            public string[] Children;
        }
        #endregion   
        #region Public Methods
        /// <summary>
        /// June 6, 2017: This SetupDI code was moved from NativeMethods.cs.
        /// </summary>
        internal static bool GetUSBDevice(string pnpDeviceID, ref USBClass.DeviceProperties DP, bool GetCOMPort, string devEnum = "USB")
        {
            // Allocated before the try so the finally block can always free it; unmanaged memory
            // is not reclaimed by the garbage collector.
            IntPtr detailDataBuffer = Marshal.AllocHGlobal(BUFFER_SIZE);
            IntPtr deviceInfoSet = IntPtr.Zero;
            bool deviceFound = false;
            try
            {
                // Both sides are lowercased so case never matters, and containment rather than
                // equality is tested: a requested "USB\VID_AAAA&PID_BBBB" becomes
                // "usb\vid_aaaa&pid_bbbb" and matches an instance ID "USB\VID_AAAA&PID_BBBB\123",
                // so a short prefix can match several devices and the first one enumerated wins.
                string AntecedentString = pnpDeviceID;
                // Lower case needed to make match
                AntecedentString = AntecedentString.ToLowerInvariant();

                // Get the device information set with all the present devices of the enumerator
                deviceInfoSet = SetupDiGetClassDevs(IntPtr.Zero,
                    devEnum,
                    IntPtr.Zero, DIGCF_PRESENT | DIGCF_ALLCLASSES);
                // If SetupDiGetClassDevs failed, no enumeration happens and deviceFound stays
                // false.
                if (!deviceInfoSet.Equals(INVALID_HANDLE_VALUE) && deviceInfoSet != null)
                {
                    // Cleared by SetupDiEnumDeviceInfo once the index runs past the last device; a
                    // match leaves the loop through break instead.
                    bool continueLoop = true;
                    // Zero-based position in the information set, advanced once per device whether
                    // or not it matched.
                    uint memberIndex = 0;
                    while (continueLoop)
                    { // Iterate through the USB devices. Since device manager will not show
                        // the device unless it is connected, this step will find the presence
                        // and description of the device, giving us access to the information
                        // needed to match with the Device Property Association (DPA) from
                        // WMI. Unluckly, there is no way to access all the DPA Device
                        // Interface relationships, so only those matching a specific USB
                        // device may be obtained.
                        if (continueLoop)
                        {
                            // Define the various structures needed

                            SP_DEVINFO_DATA deviceInfoData = new SP_DEVINFO_DATA();
                            // cbSize must hold the structure's own size before the call, or
                            // SetupDiEnumDeviceInfo rejects the structure.
                            deviceInfoData.cbSize = (uint)Marshal.SizeOf(deviceInfoData);
                            continueLoop = SetupDiEnumDeviceInfo(deviceInfoSet, memberIndex, ref deviceInfoData);

                            if (continueLoop)
                            {
                                // Receives the registry data type; none of the reads below check
                                // it.
                                uint propertyRegDataType = 0;
                                var requiredSize = 0U;


                                // Probe call with a null buffer and zero length, so it only fills
                                // requiredSize; ERROR_INSUFFICIENT_BUFFER afterwards means the
                                // device has a hardware ID, and any other error moves on to the
                                // next index.
                                SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                    SPDRP_HARDWAREID, ref propertyRegDataType, IntPtr.Zero,
                                    0U, ref requiredSize);

                                // Read immediately after the P/Invoke call, before another call
                                // can overwrite the last Win32 error.
                                int LastError = Marshal.GetLastWin32Error();
                                if (LastError == ERROR_INSUFFICIENT_BUFFER)
                                {
                                    // Now store it in a buffer.
                                    if (requiredSize > BUFFER_SIZE)
                                        deviceFound = false;
                                    else if (SetupDiGetDeviceInstanceId(deviceInfoSet, ref deviceInfoData, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                    { 
                                        // The instance ID just written to the buffer is lowercased
                                        // for the containment test against AntecedentString.
                                        string fullPath = Marshal.PtrToStringAuto(detailDataBuffer).ToLowerInvariant();
                                        // Determine, based on the string for this device property comparing with the string for the USB device path,
                                        // if we want to collect device property relationships
                                        if (fullPath.Contains(AntecedentString))
                                        {
                                            // Set as soon as the IDs match; the property reads
                                            // that follow are best-effort, and a failed read does
                                            // not clear it.
                                            deviceFound = true;
                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_FRIENDLYNAME, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {
                                                DP.FriendlyName = Marshal.PtrToStringAuto(detailDataBuffer);
                                        }

                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_BUSNUMBER, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {
                                                // The bus number is read as a 32-bit integer from
                                                // the start of the buffer.
                                                DP.BusNumber = Marshal.ReadInt32(detailDataBuffer);
                                            }

                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_DEVTYPE, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {
                                                DP.DeviceType = Marshal.PtrToStringAuto(detailDataBuffer);
                                            }

                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_CLASS, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {
                                                DP.DeviceClass = Marshal.PtrToStringAuto(detailDataBuffer);
                                            }

                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_MFG, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {
                                                DP.DeviceManufacturer = Marshal.PtrToStringAuto(detailDataBuffer);
                                            }

                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_LOCATION_INFORMATION, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {
                                                DP.DeviceLocation = Marshal.PtrToStringAuto(detailDataBuffer);
                                            }

                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_LOCATION_PATHS, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {       
                                                DP.LocationPaths = Marshal.PtrToStringAuto(detailDataBuffer);
                                            }

                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_PHYSICAL_DEVICE_OBJECT_NAME, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {
                                                DP.DevicePhysicalObjectName = Marshal.PtrToStringAuto(detailDataBuffer);
                                            }

                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_DEVICEDESC, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {
                                                DP.DeviceDescription = Marshal.PtrToStringAuto(detailDataBuffer);
                                            }

                                            if (SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfoData,
                                                    SPDRP_ADDRESS, ref propertyRegDataType, detailDataBuffer, BUFFER_SIZE, ref requiredSize))
                                            {
                                                DP.Address = Marshal.ReadInt32(detailDataBuffer);
                                            }

                                            // Output of the two device-property calls below; not
                                            // inspected.
                                            uint deviceProperyType;

                                            // Unlike the SPDRP reads above, these two go through
                                            // the property-key API, which is how the bus-reported
                                            // description and the instance ID are fetched.
                                            if (SetupDiGetDevicePropertyW(deviceInfoSet, ref deviceInfoData,
                                                    ref DEVPROPKEYS.DEVPKEY_Device_BusReportedDeviceDesc,
                                                    out deviceProperyType, detailDataBuffer, BUFFER_SIZE,
                                                    out requiredSize, 0))
                                            {
                                                DP.BusReportedDeviceDescription = Marshal.PtrToStringAuto(detailDataBuffer);
                                            }

                                            // Instance ID
                                            if (SetupDiGetDevicePropertyW(deviceInfoSet, ref deviceInfoData,
                                                    ref DEVPROPKEYS.DEVPKEY_Device_InstanceId,
                                                    out deviceProperyType, detailDataBuffer, BUFFER_SIZE,
                                                    out requiredSize, 0))
                                            {
                                                DP.DeviceInstancePath = Marshal.PtrToStringAuto(detailDataBuffer);
                                            }

                                            // break leaves the whole enumeration loop, so without
                                            // a COM port request the method returns true with
                                            // COMPort untouched.
                                            if (!GetCOMPort)
                                                break;

                                            // Opens the device's hardware (DIREG_DEV) registry key
                                            // read-only, where a serial port's PortName value is
                                            // stored.
                                            IntPtr hDeviceKeyEdit = SetupDiOpenDevRegKey(deviceInfoSet, ref deviceInfoData,
                                                DICS_FLAG_GLOBAL, 0, DIREG_DEV, KEY_READ);

                                            // If the key cannot be opened, COMPort stays unset,
                                            // but the device still counts as found and the method
                                            // returns true.
                                            if (hDeviceKeyEdit.Equals(INVALID_HANDLE_VALUE))// Or, we can call GetLastWin32Error() for details
                                                Marshal.GetLastWin32Error();// determine error code and take appropriate action here
                                            else
                                            {
                                                // Registry value type filled in by RegQueryValueEx;
                                                // the value is read as a string regardless.
                                                uint type = 0;
                                                StringBuilder portNameString = new StringBuilder(BUFFER_SIZE);
                                                // Passed in as the builder's capacity and updated by
                                                // RegQueryValueEx to the size it actually wrote.
                                                uint portNameStringLength = (uint)portNameString.Capacity;
                                                // COMPort is assigned only when this returns zero,
                                                // the Win32 success code.
                                                if (RegQueryValueEx(hDeviceKeyEdit, "PortName", 0,
                                                        out type, portNameString, ref portNameStringLength) == 0)
                                                {
                                                    string comPort = portNameString.ToString();
                                                    DP.COMPort = comPort;
                                                }
                                                // Closed inside this branch because the handle
                                                // exists only when the open succeeded.
                                                RegCloseKey(hDeviceKeyEdit);
                                            }
                                            // Ends the search at the first match, so later devices
                                            // whose IDs also contain the requested string are
                                            // never examined.
                                            break; // break local while loop
                                        }
                                        else
                                        {
                                            // A non-matching device resets the flag, so it is
                                            // false again by the time enumeration runs out.
                                            deviceFound = false;
                                        }
                                    }
                                }
                                //  else Try next memberIndex
                            }
                        }
                        else
                        {
                            Marshal.GetLastWin32Error();
                            ////  NO_ERROR == too many devices.  Any other INVALID_HANDLE_VALUE error = bump,
                            ////  E.g. ERROR_NO_MORE_ITEMS = 259;
                            deviceFound = false;
                        }
                        // Keep looping until we either find a device with
                        // matching characteristics, we get an invalid handle,
                        // (or run out of devices).
                        memberIndex++;
                    }
                }
                // True only when the loop ended through one of the break statements after a match;
                // a device that was skipped, or a search that ran off the end of the set, yields
                // false.
                return deviceFound;
            }
            catch (Exception)
            {
                // Any exception is reported as "not found" instead of propagating; a null DP, for
                // example, throws here once a property read succeeds and assigns to it.
                return false;
            }
            finally
            {
                // Runs on every exit path, including both returns above, releasing the information
                // set and the scratch buffer.
                SetupDiDestroyDeviceInfoList(deviceInfoSet);
                Marshal.FreeHGlobal(detailDataBuffer);
            }
        }
        #endregion
    }
}
