/*
 * Declares Windows device-management interop: Configuration Manager calls that walk the device
 * tree by instance handle, SetupAPI calls that list devices and read their properties, registry
 * and user32 notification imports, and the enums, flag sets and structs those signatures need. The
 * only managed logic is GetDeviceID, which turns a device instance handle into its text ID with a
 * size-then-fetch pair of calls. USBRelationships derives from this class and chains
 * CM_Locate_DevNode, CM_Get_Child, CM_Get_Sibling or CM_Get_Parent with GetDeviceID to move
 * between ID strings and handles. Handles from SetupDiGetClassDevs and SetupDiOpenDevRegKey are
 * owned by the caller and released through SetupDiDestroyDeviceInfoList and RegCloseKey.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Rennerex.Interfaces.USB
{
    public class USBNative
    {
        #region constants
        /// <summary>
        /// IntPtr(-1) sign-extends, so this matches the native all-ones handle in both 32-bit and
        /// 64-bit processes; SetupDiGetClassDevs and SetupDiOpenDevRegKey return it on failure.
        /// </summary>
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        // Plain values of the flags and codes below, as the SetupAPI calls take them
        public const uint DIGCF_PRESENT = (uint)DiGetClassFlags.DIGCF_PRESENT;
        /// <summary>
        /// These flags combine by OR: DIGCF_PRESENT | DIGCF_ALLCLASSES gives 0x6, which lists only
        /// devices currently present, across every setup class.
        /// </summary>
        public const uint DIGCF_ALLCLASSES = (uint)DiGetClassFlags.DIGCF_ALLCLASSES;
        public const uint DICS_FLAG_GLOBAL = (uint)DICS_FLAG.DICS_FLAG_GLOBAL;
        public const uint DIREG_DEV = (uint)DIREG.DIREG_DEV;
        /// <summary>
        /// KEY_READ has the same value as KEY_EXECUTE (0x20019) in REGKEYSECURITY, so either name
        /// yields the same access mask.
        /// </summary>
        public const uint KEY_READ = (uint)REGKEYSECURITY.KEY_READ;
        /// <summary>
        /// This is the error SetLastError reports when a first sizing call with a zero-length
        /// buffer fails; the RequiredSize it returns tells the caller how much to allocate for the
        /// second call.
        /// </summary>
        public const int ERROR_INSUFFICIENT_BUFFER = (int)WinErrors.ERROR_INSUFFICIENT_BUFFER;
        /// <summary>
        /// These property codes take their values from the position of each member in SPDRP, for
        /// example SPDRP_CLASS is 7 and SPDRP_LOCATION_PATHS is 35.
        /// </summary>
        public const uint SPDRP_DEVICEDESC = (uint)SPDRP.SPDRP_DEVICEDESC;
        public const uint SPDRP_HARDWAREID = (uint)SPDRP.SPDRP_HARDWAREID;
        public const uint SPDRP_CLASS = (uint)SPDRP.SPDRP_CLASS;
        public const uint SPDRP_MFG = (uint)SPDRP.SPDRP_MFG;
        public const uint SPDRP_FRIENDLYNAME = (uint)SPDRP.SPDRP_FRIENDLYNAME;
        public const uint SPDRP_LOCATION_INFORMATION = (uint)SPDRP.SPDRP_LOCATION_INFORMATION;
        public const uint SPDRP_PHYSICAL_DEVICE_OBJECT_NAME = (uint)SPDRP.SPDRP_PHYSICAL_DEVICE_OBJECT_NAME;
        public const uint SPDRP_BUSNUMBER = (uint)SPDRP.SPDRP_BUSNUMBER;
        public const uint SPDRP_DEVTYPE = (uint)SPDRP.SPDRP_DEVTYPE;
        public const uint SPDRP_ADDRESS = (uint)SPDRP.SPDRP_ADDRESS;
        public const uint SPDRP_LOCATION_PATHS = (uint)SPDRP.SPDRP_LOCATION_PATHS;
        #endregion

        #region cfgMgr
        /// <summary>
        /// The buffer is a managed string prefilled by the caller to the length passed in
        /// BufferLen; see GetDeviceID for the sizing rule.
        /// </summary>
        [DllImport("cfgMgr32.dll", CharSet = CharSet.Auto)]
        public static extern CONFIGRET CM_Get_Device_ID(uint dnDevInst, string Buffer, uint BufferLen, uint ulFlags);

        /// <summary>
        /// Reports the ID length in characters without the terminating null, which is why
        /// GetDeviceID adds one before allocating.
        /// </summary>
        [DllImport("cfgMgr32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern CONFIGRET CM_Get_Device_ID_Size(out uint pulLen, uint dnDevInst, uint ulFlags);
        #endregion

        #region CONFIGRET
        /// <summary>
        /// Values after CR_SUCCESS are implicit and counted in order, so inserting or removing a
        /// member shifts every later code and breaks comparisons with native results.
        /// </summary>
        public enum CONFIGRET : uint
        {
            CR_SUCCESS = 0,
            CR_DEFAULT,
            CR_OUT_OF_MEMORY,
            CR_INVALID_POINTER,
            CR_INVALID_FLAG,
            CR_INVALID_DEVNODE,
            /// <summary>
            /// An alias reuses the previous value without advancing the count, so
            /// CR_INVALID_RES_DES still follows as 6; because two names share one value, enum
            /// ToString may print either name.
            /// </summary>
            CR_INVALID_DEVINST = CR_INVALID_DEVNODE,
            CR_INVALID_RES_DES,
            CR_INVALID_LOG_CONF,
            CR_INVALID_ARBITRATOR,
            CR_INVALID_NODELIST,
            CR_DEVNODE_HAS_REQS,
            CR_DEVINST_HAS_REQS = CR_DEVNODE_HAS_REQS,
            CR_INVALID_RESOURCEID,
            CR_DLVXD_NOT_FOUND,
            /// <summary>
            /// Value 13 (0x0000000D in the hex error messages); CM_Get_Child and CM_Get_Sibling
            /// return it when there is no child or no further sibling, which the relationship
            /// methods treat as end of list rather than failure.
            /// </summary>
            CR_NO_SUCH_DEVNODE,
            CR_NO_SUCH_DEVINST = CR_NO_SUCH_DEVNODE,
            CR_NO_MORE_LOG_CONF,
            CR_NO_MORE_RES_DES,
            CR_ALREADY_SUCH_DEVNODE,
            CR_ALREADY_SUCH_DEVINST = CR_ALREADY_SUCH_DEVNODE,
            CR_INVALID_RANGE_LIST,
            CR_INVALID_RANGE,
            CR_FAILURE,
            CR_NO_SUCH_LOGICAL_DEV,
            CR_CREATE_BLOCKED,
            CR_NOT_SYSTEM_VM,
            CR_REMOVE_VETOED,
            CR_APM_VETOED,
            CR_INVALID_LOAD_TYPE,
            CR_BUFFER_SMALL,
            CR_NO_ARBITRATOR,
            CR_NO_REGISTRY_HANDLE,
            CR_REGISTRY_ERROR,
            CR_INVALID_DEVICE_ID,
            CR_INVALID_DATA,
            CR_INVALID_API,
            CR_DEVLOADER_NOT_READY,
            CR_NEED_RESTART,
            CR_NO_MORE_HW_PROFILES,
            CR_DEVICE_NOT_THERE,
            CR_NO_SUCH_VALUE,
            CR_WRONG_TYPE,
            CR_INVALID_PRIORITY,
            CR_NOT_DISABLEABLE,
            CR_FREE_RESOURCES,
            CR_QUERY_VETOED,
            CR_CANT_SHARE_IRQ,
            CR_NO_DEPENDENT,
            CR_SAME_RESOURCES,
            CR_NO_SUCH_REGISTRY_KEY,
            CR_INVALID_MACHINENAME,
            CR_REMOTE_COMM_FAILURE,
            CR_MACHINE_UNAVAILABLE,
            CR_NO_CM_SERVICES,
            CR_ACCESS_DENIED,
            CR_CALL_NOT_IMPLEMENTED,
            CR_INVALID_PROPERTY,
            CR_DEVICE_INTERFACE_ACTIVE,
            CR_NO_SUCH_DEVICE_INTERFACE,
            CR_INVALID_REFERENCE_STRING,
            CR_INVALID_CONFLICT_LIST,
            CR_INVALID_INDEX,
            CR_INVALID_STRUCTURE_SIZE
        }
        #endregion

        #region DBT
        /// <summary>
        /// Values carried in the wParam of a WM_DEVICECHANGE message.
        /// </summary>
        public enum DBTDEVICE : uint
        {
            DBT_DEVICEARRIVAL = 0x8000,
            DBT_DEVICEQUERYREMOVE = 0x8001,
            DBT_DEVICEQUERYREMOVEFAILED = 0x8002,
            DBT_DEVICEREMOVEPENDING = 0x8003,
            DBT_DEVICEREMOVECOMPLETE = 0x8004,
            DBT_DEVICETYPESPECIFIC = 0x8005,
            DBT_CUSTOMEVENT = 0x8006
        }
        /// <summary>
        /// Device type stored in the broadcast header that lParam points to for arrival and removal
        /// messages.
        /// </summary>
        public enum DBTDEVTYP : uint
        {
            DBT_DEVTYP_OEM = 0x00000000,
            DBT_DEVTYP_DEVNODE = 0x00000001,
            DBT_DEVTYP_VOLUME = 0x00000002,
            DBT_DEVTYP_PORT = 0x00000003,
            DBT_DEVTYP_NET = 0x00000004,
            DBT_DEVTYP_DEVICEINTERFACE = 0x00000005,
            DBT_DEVTYP_HANDLE = 0x00000006
        }
        #endregion

        #region DEV_BROADCAST_DEVICEINTERFACE
        /// <summary>
        /// The caller sets dbcc_size to the marshaled size of this struct before passing it as a
        /// notification filter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            /// <summary>
            /// Fixed 16-byte array holding the raw bytes of the interface class GUID; the name
            /// field after it is a fixed 128-character Unicode buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U1)]
            public byte[] dbcc_classguid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public char[] dbcc_name;
        }
        #endregion

        #region DEVPKEY
        /// <summary>
        /// Layout matches the native property key: a format GUID followed by a numeric property id,
        /// passed by ref to SetupDiGetDevicePropertyW.
        /// </summary>
        public struct DEVPROPKEY
        {
            public Guid fmtid;
            public uint pid;

        }
        public class DEVPROPKEYS
        {
            /// <summary>
            /// Builds a key from its two parts so each static field below is set in a single
            /// expression.
            /// </summary>
            private static DEVPROPKEY MakePropKey(UInt32 pid, Guid fmtid)
            {
                var p = new DEVPROPKEY();
                p.pid = pid;
                p.fmtid = fmtid;
                return p;
            }
            /// <summary>
            /// Keys used with SetupDiGetDevicePropertyW; the pid selects a property within the
            /// GUID's property set.
            /// </summary>
            public static DEVPROPKEY DEVPKEY_Device_BusReportedDeviceDesc = MakePropKey(4, new Guid(0x540b947e, 0x8b40, 0x45bc, 0xa8, 0xa2, 0x6a, 0x0b, 0x89, 0x4c, 0xbd, 0xa2));
            public static DEVPROPKEY DEVPKEY_Device_InstanceId = MakePropKey(256, new Guid(0x78c34fc8, 0x104a, 0x4aca, 0x9e, 0xa4, 0x52, 0x4d, 0x52, 0x99, 0x6e, 0x57));
        }
        #endregion

        #region DEVICE_NOTIFY
        /// <summary>
        /// Flags for RegisterDeviceNotification; the import takes them as int, so a cast is needed,
        /// and WINDOW_HANDLE | ALL_INTERFACE_CLASSES evaluates to 0x4.
        /// </summary>
        [Flags]
        public enum DEVICE_NOTIFY : uint
        {
            DEVICE_NOTIFY_WINDOW_HANDLE = 0x00000000,
            DEVICE_NOTIFY_SERVICE_HANDLE = 0x00000001,
            DEVICE_NOTIFY_ALL_INTERFACE_CLASSES = 0x00000004
        }
        #endregion

        #region DiGetClassFlags
        /// <summary>
        /// Bit flags, so values may be OR-ed; DIGCF_DEVICEINTERFACE lists device interfaces instead
        /// of device nodes.
        /// </summary>
        [Flags]
        public enum DiGetClassFlags : uint
        {
            DIGCF_DEFAULT = 0x00000001,
            DIGCF_PRESENT = 0x00000002,
            DIGCF_ALLCLASSES = 0x00000004,
            DIGCF_PROFILE = 0x00000008,
            DIGCF_DEVICEINTERFACE = 0x00000010
        }
        #endregion

        #region DICS_FLAG
        public enum DICS_FLAG : uint
        {
            DICS_FLAG_GLOBAL = 0x00000001,
            DICS_FLAG_CONFIGSPECIFIC = 0x00000002,
            DICS_FLAG_CONFIGGENERAL = 0x00000004
        }
        #endregion

        #region DIREG
        public enum DIREG : uint
        {
            DIREG_DEV = 0x00000001,
            DIREG_DRV = 0x00000002,
            DIREG_BOTH = 0x00000004
        }
        #endregion

        #region RegCloseKey

        /// <summary>
        /// Releases a key handle opened by SetupDiOpenDevRegKey; returns 0 on success.
        /// </summary>
        [DllImport("Advapi32.dll", SetLastError = true)]
        public static extern int RegCloseKey(IntPtr hKey);
        #endregion
        #region RegQueryValueEx
        /// <summary>
        /// lpcbData is a byte count in and out, so a StringBuilder holding N Unicode characters
        /// needs 2*N bytes declared, and ERROR_MORE_DATA is returned when it is too small.
        /// </summary>
        [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int RegQueryValueEx(
                IntPtr hKey,
                string lpValueName,
                uint lpReserved,
                out uint lpType,
                StringBuilder lpData,
                ref uint lpcbData);
        #endregion


        #region REGKEYSECURITY
        public enum REGKEYSECURITY : uint
        {
            KEY_ALL_ACCESS = 0x000F003F,
            KEY_CREATE_LINK = 0x00000020,
            KEY_CREATE_SUB_KEY = 0x00000004,
            KEY_ENUMERATE_SUB_KEYS = 0x00000008,
            KEY_EXECUTE = 0x00020019,
            KEY_NOTIFY = 0x0010,
            KEY_QUERY_VALUE = 0x0001,
            /// <summary>
            /// Several masks combine the lower bits, so values here are not independent flags.
            /// </summary>
            KEY_READ = 0x00020019,
            KEY_SET_VALUE = 0x0002,
            KEY_WOW64_32KEY = 0x0200,
            KEY_WOW64_64KEY = 0x0100,
            KEY_WRITE = 0x00020006,
        }
        #endregion

        #region SetupDiOpenDevRegKey

        /// <summary>
        /// Opens the device's hardware key when KeyType is DIREG_DEV, or its driver key with
        /// DIREG_DRV; INVALID_HANDLE_VALUE signals failure.
        /// </summary>
        [DllImport("Setupapi", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr SetupDiOpenDevRegKey(
            IntPtr hDeviceInfoSet,
            ref SP_DEVINFO_DATA DeviceInfoData,
            uint Scope,
            uint HwProfile,
            uint KeyType,
            uint samDesired);
        #endregion

        #region SetupDiGetDeviceInstanceId
        /// <summary>
        /// The buffer size is counted in characters, and RequiredSize reports the length needed,
        /// including the null, when the buffer is too small.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError=true)]
        public static extern bool SetupDiGetDeviceInstanceId(
            IntPtr DeviceInfoSet, 
            ref SP_DEVINFO_DATA DeviceInfoData,
            IntPtr DeviceInstanceId,
            UInt32 DeviceInstanceIdSize, 
            ref UInt32 RequiredSize);

        #endregion

        #region SetupDiDeviceInterfaceData
        /// <summary>
        /// The caller sets cbSize to the marshaled size before use, as the SetupAPI functions check
        /// it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SP_DEVICE_INTERFACE_DATA
        {
            public uint cbSize;
            public Guid interfaceClassGuid;
            public uint flags;
            private IntPtr reserved;
        }
        #endregion
        #region SetupDiDeviceInterfaceDetailData

        /// <summary>
        /// devicePath is a fixed 256-character inline string, so longer device paths do not fit in
        /// this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SP_DEVICE_INTERFACE_DETAIL_DATA
        {
            public uint cbSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string devicePath;
        }
        #endregion
        #region SP_DEVINFO_DATA
        /// <summary>
        /// cbSize must be set to the marshaled size before SetupDiEnumDeviceInfo fills the rest;
        /// DevInst is the handle that CM_* functions and GetDeviceID accept.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
        public struct SP_DEVINFO_DATA
        {
            public uint cbSize;
            public Guid ClassGuid;
            public uint DevInst;
            public IntPtr Reserved; // Do not use
        }
        #endregion

        #region SPDRP

        /// <summary>
        /// Implicit values counted from 0 mirror native property codes, so the UNUSED placeholders
        /// must stay in place to keep later members aligned.
        /// </summary>
        public enum SPDRP
        {
            SPDRP_DEVICEDESC,
            SPDRP_HARDWAREID,
            SPDRP_COMPATIBLEIDS,
            SPDRP_UNUSED0,
            SPDRP_SERVICE,
            SPDRP_UNUSED1,
            SPDRP_UNUSED2,
            SPDRP_CLASS,
            SPDRP_CLASSGUID,
            SPDRP_DRIVER,
            SPDRP_CONFIGFLAGS,
            SPDRP_MFG,
            SPDRP_FRIENDLYNAME,
            SPDRP_LOCATION_INFORMATION,
            SPDRP_PHYSICAL_DEVICE_OBJECT_NAME,
            SPDRP_CAPABILITIES,
            SPDRP_UI_NUMBER,
            SPDRP_UPPERFILTERS,
            SPDRP_LOWERFILTERS,
            SPDRP_BUSTYPEGUID,
            SPDRP_LEGACYBUSTYPE,
            SPDRP_BUSNUMBER,
            SPDRP_ENUMERATOR_NAME,
            SPDRP_SECURITY,
            SPDRP_SECURITY_SDS,
            SPDRP_DEVTYPE,
            SPDRP_EXCLUSIVE,
            SPDRP_CHARACTERISTICS,
            SPDRP_ADDRESS,
            SPDRP_UI_NUMBER_DESC_FORMAT,
            SPDRP_DEVICE_POWER_DATA,
            SPDRP_REMOVAL_POLICY,
            SPDRP_REMOVAL_POLICY_HW_DEFAULT,
            SPDRP_REMOVAL_POLICY_OVERRIDE,
            SPDRP_INSTALL_STATE,
            SPDRP_LOCATION_PATHS
        }
        #endregion

        #region user32
        /// <summary>
        /// Registers the window or service handle to receive WM_DEVICECHANGE for the given filter;
        /// the returned handle must go to UnregisterDeviceNotification.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, int Flags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterDeviceNotification(IntPtr hHandle);


        #endregion

        #region WinErrors

        /// <summary>
        /// Only a selection of Win32 error codes, so numbering is explicit rather than sequential.
        /// </summary>
        public enum WinErrors : long
        {
            ERROR_SUCCESS = 0,
            ERROR_INVALID_FUNCTION = 1,
            ERROR_FILE_NOT_FOUND = 2,
            ERROR_PATH_NOT_FOUND = 3,
            ERROR_TOO_MANY_OPEN_FILES = 4,
            ERROR_ACCESS_DENIED = 5,
            ERROR_INVALID_HANDLE = 6,
            ERROR_ARENA_TRASHED = 7,
            ERROR_NOT_ENOUGH_MEMORY = 8,
            ERROR_INVALID_BLOCK = 9,
            ERROR_BAD_ENVIRONMENT = 10,
            ERROR_BAD_FORMAT = 11,
            ERROR_INVALID_ACCESS = 12,
            ERROR_INVALID_DATA = 13,
            ERROR_OUTOFMEMORY = 14,
            ERROR_INSUFFICIENT_BUFFER = 122,
            ERROR_MORE_DATA = 234,
            ERROR_NO_MORE_ITEMS = 259,
            ERROR_SERVICE_SPECIFIC_ERROR = 1066,
            ERROR_INVALID_USER_BUFFER = 1784,
        }

        #endregion

        #region WindowsMessageCodes

        /// <summary>
        /// Message delivered to a registered window when devices arrive or leave; its wParam is a
        /// DBTDEVICE value.
        /// </summary>
        public enum WindowsMessageCodes : int
        {
            WM_DEVICECHANGE = 0x0219,
        }


        #endregion
        #region get device ID
        /// <summary>
        /// Throws on any non-success code instead of returning null, so callers such as
        /// USBRelationships see failures as exceptions.
        /// </summary>
        public static string GetDeviceID(UInt32 devinst)
        {
            CONFIGRET cr = CONFIGRET.CR_SUCCESS;
            UInt32 deviceIDSize = 0;
            // Errors are formatted as eight hex digits, for example CR_NO_SUCH_DEVNODE becomes
            // 0x0000000D.
            cr = CM_Get_Device_ID_Size(out deviceIDSize, devinst, 0);
            if (cr != CONFIGRET.CR_SUCCESS)
                throw new System.Exception(String.Format("Failed to get size of the device ID. Error code: 0x{0}", ((UInt32)cr).ToString("X8")));
            // The reported size leaves out the terminating null, so one is added: a 20-character
            // ID gets a 21-character buffer.
            deviceIDSize++;
            String devID = new String('\0', (int)deviceIDSize);
            cr = CM_Get_Device_ID(devinst, devID, deviceIDSize, 0);
            if (cr != CONFIGRET.CR_SUCCESS)
                throw new System.Exception(String.Format("Failed to get device ID. Error code: 0x{0}", ((UInt32)cr).ToString("X8")));

            // Strips the null padding, so a 21-character buffer holding a 20-character ID comes
            // back as those 20 characters.
            return TrimAll(devID);
        }

        /// <summary>
        /// Removes every null character, not only trailing ones, then trims surrounding whitespace.
        /// </summary>
        private static string TrimAll(string s)
        {
            return s.Replace("\0", String.Empty).Trim();
        }

        #endregion


        //Setup API

        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr SetupDiGetClassDevs(
           [In][MarshalAs(UnmanagedType.LPStruct)]Guid ClassGuid,
           string Enumerator,
           IntPtr hwndParent,
           DiGetClassFlags Flags);

        /// <summary>
        /// Usually called twice: first with a zero-size buffer to learn RequiredSize through
        /// ERROR_INSUFFICIENT_BUFFER, then with an allocated buffer; Property takes an SPDRP code.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetupDiGetDeviceRegistryProperty(
           IntPtr DeviceInfoSet,
           ref SP_DEVINFO_DATA DeviceInfoData,
           uint Property,
           ref uint PropertyRegDataType,
           IntPtr PropertyBuffer,
           uint PropertyBufferSize,
           ref uint RequiredSize);

        /// <summary>
        /// Unicode entry point named explicitly; on a buffer that is too small it returns false and
        /// sets requiredSize in bytes.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern bool SetupDiGetDevicePropertyW(
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA DeviceInfoData,
            ref DEVPROPKEY propertyKey,
            out UInt32 propertyType,
            IntPtr propertyBuffer, //out parameter
            UInt32 propertyBufferSize,
            out uint requiredSize,
            uint flags);

        /// <summary>
        /// Frees a list returned by SetupDiGetClassDevs; data enumerated from it is invalid
        /// afterwards.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiDestroyDeviceInfoList", ExactSpelling = true, 
            CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);


        /// <summary>
        /// Returns CR_NO_SUCH_DEVNODE when the node is the last of its siblings, which
        /// GetNextSiblingID maps to an empty string.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError=true)]
        public static extern CONFIGRET CM_Get_Sibling(out uint pdnDevInst, uint dnDevInst, int ulFlags);
        [DllImport("setupapi.dll", SetLastError=true)]
        public static extern CONFIGRET CM_Get_Child(out uint pdnDevInst, uint dnDevInst, int ulFlags);
        [DllImport("setupapi.dll")]
        public static extern CONFIGRET CM_Get_Parent(out uint pdnDevInst, uint dnDevInst, int ulFlags);
        /// <summary>
        /// Resolves a text device instance ID to the numeric handle the other CM_* functions take;
        /// flags of 0 locate only present devices.
        /// </summary>
        [DllImport ("setupapi.dll")]
        public static extern CONFIGRET CM_Locate_DevNode(out uint pdnDevInst, string dnDevInst, int ulFlags);

        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetupDiEnumDeviceInfo(
           IntPtr DeviceInfoSet,
           uint MemberIndex,
           ref SP_DEVINFO_DATA DeviceInfoData);

        /// <summary>
        /// Overload taking the class GUID as a pointer, so IntPtr.Zero can be passed together with
        /// DIGCF_ALLCLASSES where no single class applies.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetupDiGetClassDevs(
            IntPtr ClassGuid, 
            string Enumerator, 
            IntPtr hwndParent, 
            UInt32 Flags);

    }
}
