/*
 * Ejects removable media and requests safe removal of drives through kernel32 and setupapi calls.
 * UnmountMount opens the volume by its drive letter, locks it with retries, dismounts it, allows
 * media removal and ejects it, then reopens the volume and reloads the media. EjectRemoveDrive
 * finds the drive's storage device number, then lists the present device interfaces of the
 * matching class and compares their device numbers with it. It takes the parent of the matching
 * device instance and asks Plug and Play to eject that parent, retrying for about six seconds. The
 * UnmountMount path reports failure by throwing, while EjectRemoveDrive returns an eError value.
 * Each method opens and frees its own handles and unmanaged buffers, so the class keeps no state
 * beyond its constants.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Rennerex.Devices
{
    internal sealed class DiskDriveNativeMethods
    {
        internal const int WM_DEVICECHANGE = 0x0219;
        internal const int ERROR_INSUFFICIENT_BUFFER = 122;
        internal const int IOCTL_STORAGE_GET_DEVICE_NUMBER = 0x002D1080;

        /// <summary>
        /// Device interface class GUIDs; _GetDrivesDevInstByDeviceNumber picks one from the drive
        /// type, and for removable drives it also uses the DOS device name to choose between floppy
        /// and disk.
        /// </summary>
        internal const string GUID_DEVINTERFACE_FLOPPY = "53f56311-b6bf-11d0-94f2-00a0c91efb8b";
        internal const string GUID_DEVINTERFACE_DISK = "53f56307-b6bf-11d0-94f2-00a0c91efb8b";
        internal const string GUID_DEVINTERFACE_CDROM = "53f56308-b6bf-11d0-94f2-00a0c91efb8b";

        /// <summary>
        /// Combined in SetupDiGetClassDevs so that only present devices are listed and the GUID is
        /// read as an interface class.
        /// </summary>
        internal const int DIGCF_PRESENT = 0x00000002;
        internal const int DIGCF_DEVICEINTERFACE = 0x00000010;

        internal const int LOCK_TIMEOUT = 10000;       // 10 Seconds
        /// <summary>
        /// Upper bound on lock attempts in LockVolume.
        /// </summary>
        internal const int LOCK_RETRIES = 20;

        internal const uint GENERIC_READ = 0x80000000;
        internal const int GENERIC_WRITE = 0x40000000;
        internal const int OPEN_EXISTING = 3;
        internal const int FILE_SHARE_READ = 0x00000001;
        internal const int FILE_SHARE_WRITE = 0x00000002;
        internal const int FILE_ATTRIBUTE_NORMAL = 0x00000080;
        internal const int FILE_FLAG_OVERLAPPED = 0x40000000;
        /// <summary>
        /// Compared with hDevInfo.ToInt64(), where an all-ones pointer reads as -1.
        /// </summary>
        internal const int INVALID_HANDLE_VALUE = -1;
        internal const int FSCTL_LOCK_VOLUME = 0x00090018;
        internal const int FSCTL_DISMOUNT_VOLUME = 0x00090020;
        internal const int IOCTL_STORAGE_MEDIA_REMOVAL = 0x002D4804;
        internal const int IOCTL_STORAGE_EJECT_MEDIA = 0x002D4808;
        internal const int IOCTL_STORAGE_LOAD_MEDIA = 0x002D480C;

        internal const int IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS = 0x00560000;


        /// <summary>
        /// Every call here passes IntPtr.Zero for lpOverlapped, so each IOCTL completes before it
        /// returns. lpBytesReturned is what _GetDriveDeviceNo checks to decide whether output
        /// arrived.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool DeviceIoControl(
          SafeFileHandle hDevice,
          int dwIoControlCode,
          IntPtr lpInBuffer,
          int nInBufferSize,
          IntPtr lpOutBuffer,
          int nOutBufferSize,
          ref int lpBytesReturned,
          IntPtr lpOverlapped);

        /// <summary>
        /// Returns a SafeFileHandle, so callers test IsInvalid instead of comparing with
        /// INVALID_HANDLE_VALUE.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern SafeFileHandle CreateFile(
          string lpFileName,
          uint dwDesiredAccess,
          int dwShareMode,
          IntPtr lpSecurityAttributes,
          int dwCreationDisposition,
          int dwFlagsAndAttributes,
          IntPtr hTemplateFile);

        /// <summary>
        /// Called only from the finally block of _GetDriveDeviceNo, when the SafeFileHandle reports
        /// that it is not yet closed.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern bool CloseHandle(SafeFileHandle hObject);
        /// <summary>
        /// Blocks the calling thread; LockVolume uses it between lock attempts.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern void Sleep(uint msec);


        /// <summary>
        /// Values count up from Ok = 0 and are filled in by CM_Request_Device_Eject.
        /// EjectRemoveDrive treats Ok as success and OutstandingOpen as its own error. Any other
        /// veto with a zero return makes the loop call again at once.
        /// </summary>
        internal enum PNP_VETO_TYPE
        {
            Ok = 0,
            TypeUnknown,
            LegacyDevice,
            PendingClose,
            WindowsApp,
            WindowsService,
            OutstandingOpen,
            Device,
            Driver,
            IllegalDeviceRequest,
            InsufficientPower,
            NonDisableable,
            LegacyDriver
        }



        /// <summary>
        /// Sent as the input buffer of IOCTL_STORAGE_MEDIA_REMOVAL; the bool field marshals by
        /// default as a 4-byte Win32 BOOL, so Marshal.SizeOf gives 4.
        /// </summary>
        private struct PREVENT_MEDIA_REMOVAL
        {
            public bool PreventMediaRemoval;
        }

        /// <summary>
        /// If Eject returns false, the method ends quietly without loading. If Eject succeeds and
        /// Load fails, it throws. The ArgumentException or IOException from OpenVolume reaches the
        /// caller unchanged.
        /// </summary>
        public static void UnmountMount(string Drive)
        {
            try
            {
                if (Eject(Drive))
                {
                    if (!Load(Drive))
                    {
                        throw new Exception("Unable to load device");
                    }
                    
                }
                
            }
            catch
            {
                throw;
            }
        }

        private static SafeFileHandle OpenVolume(DriveInfo drive)
        {
            // Keeps only the drive letter, so a Name of "E:\" becomes "E" and then 'E'.
            char volumeLetter = char.Parse(drive.Name.Length > 1 ? drive.Name.Remove(1) : drive.Name);

             uint deviceAccess;
            // Only removable and CD-ROM drives get past this switch, and both are opened for
            // reading only. Any other type throws before CreateFile is called.
            switch (drive.DriveType)
            {
                case DriveType.Removable:
                    deviceAccess = (uint)GENERIC_READ;
                    break;
                case DriveType.CDRom:
                    deviceAccess = (uint)GENERIC_READ;
                    break;
                default: throw new ArgumentException(string.Format("Cannot eject--'{0}' is not a removable drive.", drive.Name));
            }
            // The \\.\E: form opens the volume device rather than its root directory. Sharing read
            // and write means handles already open elsewhere do not block this open.
            SafeFileHandle handle = CreateFile(string.Format(@"\\.\{0}:", volumeLetter),
                                               deviceAccess,
                                               FILE_SHARE_READ | FILE_SHARE_WRITE,
                                               IntPtr.Zero,
                                               OPEN_EXISTING,
                                               0x40000000,
                                               IntPtr.Zero
                                               );
            // The Win32 error code is not kept in the exception.
            if (handle.IsInvalid)
            {
                throw new IOException("Unable to open volume");
            }
            return handle;
        }

        /// <summary>
        /// Tries FSCTL_LOCK_VOLUME up to LOCK_RETRIES times and sleeps after every failed try, the
        /// last one included. It returns true on the first success, otherwise false after about 20
        /// × 500 ms.
        /// </summary>
        private static bool LockVolume(SafeFileHandle hVolume)
        {
            int lpBytesReturned = 0;

            uint wait = 0;
            wait = (uint)500;  // wait 500 ms between tries. Up to 500*20=10 seconds 

            for (int i = 1; i <= LOCK_RETRIES; i++)
            {
                if (DeviceIoControl(
                    hVolume,
                    FSCTL_LOCK_VOLUME,
                    IntPtr.Zero,
                    0,
                    IntPtr.Zero,
                    0,
                    ref lpBytesReturned,
                    IntPtr.Zero))
                    return true;

                Sleep(wait);
            }
            return false;
        }

        /// <summary>
        /// Eject calls this only after the lock is held, and makes a single attempt.
        /// </summary>
        private static bool DismountVolume(SafeFileHandle hVolume)
        {
            int lpBytesReturned = 0;
            return DeviceIoControl(hVolume, FSCTL_DISMOUNT_VOLUME, IntPtr.Zero, 0, IntPtr.Zero, 0, ref lpBytesReturned, IntPtr.Zero);
        }

        /// <summary>
        /// Copies the one-field struct into CoTaskMem and sends it as input; passing false allows
        /// removal. The finally block frees the buffer even when marshalling or the call throws,
        /// and the DeviceIoControl result is returned as is.
        /// </summary>
        private static bool PreventRemovalOfVolume(SafeFileHandle hVolume, bool fPreventRemoval)
        {
            int lpBytesReturned = 0;
            PREVENT_MEDIA_REMOVAL loPMRBuffer;

            int loSize = Marshal.SizeOf(typeof(PREVENT_MEDIA_REMOVAL));
            bool lfValue = false;
            IntPtr lpPMRBuffer = IntPtr.Zero;
            try
            {
                lpPMRBuffer = Marshal.AllocCoTaskMem(loSize);

                loPMRBuffer.PreventMediaRemoval = fPreventRemoval;

                Marshal.StructureToPtr(loPMRBuffer, lpPMRBuffer, false);

                lfValue = DeviceIoControl(hVolume, IOCTL_STORAGE_MEDIA_REMOVAL, lpPMRBuffer, loSize, IntPtr.Zero, 0, ref lpBytesReturned, IntPtr.Zero);
            }
            finally
            {
                if (lpPMRBuffer != IntPtr.Zero) Marshal.FreeCoTaskMem(lpPMRBuffer);
            }

            return lfValue;

        }

        /// <summary>
        /// Eject sends this only after lock, dismount and allow-removal have all succeeded.
        /// </summary>
        private static bool EjectMedia(SafeFileHandle hVolume)
        {
            int lpBytesReturned = 0;
            return DeviceIoControl(hVolume, IOCTL_STORAGE_EJECT_MEDIA, IntPtr.Zero, 0, IntPtr.Zero, 0, ref lpBytesReturned, IntPtr.Zero);
        }

        /// <summary>
        /// Needs a fresh handle, because Eject closes its own.
        /// </summary>
        private static bool LoadMedia(SafeFileHandle hVolume)
        {
            int lpBytesReturned = 0;
            return DeviceIoControl(hVolume, IOCTL_STORAGE_LOAD_MEDIA, IntPtr.Zero, 0, IntPtr.Zero, 0, ref lpBytesReturned, IntPtr.Zero);
        }

        /// <summary>
        /// An empty name returns false without opening anything. The steps run in order (lock,
        /// dismount, allow removal, eject), and each one runs only if the one before succeeded. A
        /// failed step gives false rather than an exception.
        /// </summary>
        private static bool Eject(string driveName)
        {
            bool isEjected = false;
            if (driveName.Length > 0)
            {
                DriveInfo drive = new DriveInfo(driveName);
                SafeFileHandle hVolume;
                using (hVolume = OpenVolume(drive))
                {
                    if (LockVolume(hVolume))
                    {
                        if (DismountVolume(hVolume))
                        {
                            if (PreventRemovalOfVolume(hVolume, false))
                            {
                                if (EjectMedia(hVolume))
                                    isEjected = true;
                                
                            }
                        }
                    
                    }
                    hVolume.Close();
                    // Even after a successful eject, the result is false unless the handle ended
                    // up closed.
                    if (hVolume.IsClosed == false)
                     {
                         isEjected = false;
                     }


                }
            }

            return isEjected;
        }

        //return true if successful loaded
        private static bool Load(string driveName)
        {
            // There is no check for an empty name here, unlike Eject, so DriveInfo validates
            // driveName on its own.
            DriveInfo drive = new DriveInfo(driveName);
            SafeFileHandle hVolume;
            bool isLoaded = false;

            using (hVolume = OpenVolume(drive))
            {
                 if (LoadMedia(hVolume))
                 {
                     isLoaded = true;
                       
                 }
                    hVolume.Close();
                    if (hVolume.IsClosed == false)
                    {
                        isLoaded = false;
                    }

            }

            return isLoaded;
        }


        /// <summary>
        /// EjectRemoveDrive casts the result straight to System.IO.DriveType, whose numeric values
        /// match the Win32 drive type codes.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        internal static extern int GetDriveType(string strRootPathName);

        /// <summary>
        /// Returns the number of characters stored, or 0 on failure. EjectRemoveDrive passes a name
        /// such as "E:" and looks in the result for the \Floppy marker.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern uint QueryDosDevice(string lpszDeviceName, StringBuilder lpszTargetPath, int ucchMax);

        #region Drive/Disk/CD related declarations

        /// <summary>
        /// Models only the cbSize header and the first path character. With Pack = 2,
        /// Marshal.SizeOf gives 4 + 2 = 6 on 32-bit. The real buffer is allocated at the size
        /// setupapi reports, and the path is read from offset 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        internal struct SP_DEVICE_INTERFACE_DETAIL_DATA
        {
            internal int cbSize;
            internal Int16 devicePath;
        }
        /// <summary>
        /// Three ints read from the IOCTL output; only iDeviceNumber is used.
        /// </summary>
        internal struct STORAGE_DEVICE_NUMBER
        {
            internal int iDeviceType;
            internal int iDeviceNumber;
            internal int iPartitionNumber;
        }

        /// <summary>
        /// Declared as a class so that it marshals as a pointer and null can be passed. cbSize is
        /// preset from its own marshalled size, and devInst is the value
        /// _GetDrivesDevInstByDeviceNumber returns.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class SP_DEVINFO_DATA
        {
            internal int cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
            internal Guid classGuid = Guid.Empty;
            internal int devInst = 0;
            internal int reserved = 0;
        }

        /// <summary>
        /// One instance is reused for every enumeration index, and setupapi overwrites it on each
        /// call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class SP_DEVICE_INTERFACE_DATA
        {
            internal int cbSize = Marshal.SizeOf(typeof(SP_DEVICE_INTERFACE_DATA));
            internal Guid interfaceClassGuid = Guid.Empty;
            internal int flags = 0;
            internal int reserved = 0;
        }

        /// <summary>
        /// Returns 0 on success; EjectRemoveDrive treats any other value as failure.
        /// </summary>
        [DllImport("setupapi.dll")]
        internal static extern int CM_Get_Parent(ref int pdnDevInst, int dnDevInst, int ulFlags);

        /// <summary>
        /// An enumerator of 0 means no filtering by enumerator, only by the GUID and the flags.
        /// </summary>
        [DllImport("setupapi.dll")]
        internal static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, int enumerator, IntPtr hwndParent, int flags);
        [DllImport("setupapi.dll")]
        internal static extern uint SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);
        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern bool SetupDiEnumDeviceInterfaces(IntPtr deviceInfoSet, SP_DEVINFO_DATA deviceInfoData, ref Guid interfaceClassGuid, int memberIndex, SP_DEVICE_INTERFACE_DATA deviceInterfaceData);
        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern bool SetupDiGetDeviceInterfaceDetail(IntPtr deviceInfoSet, SP_DEVICE_INTERFACE_DATA deviceInterfaceData, IntPtr deviceInterfaceDetailData, int deviceInterfaceDetailDataSize, ref int requiredSize, SP_DEVINFO_DATA deviceInfoData);

        /// <summary>
        /// Opens the path with zero access, which is enough to query the device, and asks for its
        /// storage device number. Returns -1 if the open fails or no bytes come back. It is given
        /// both a volume path like \\.\E: and device interface paths from setupapi, so their
        /// numbers can be compared.
        /// </summary>
        static int _GetDriveDeviceNo(string strPath)
        {
            int iRslt = -1;
            SafeFileHandle hDrive = null;

            try
            {
                hDrive = DiskDriveNativeMethods.CreateFile(strPath, 0, 
                                                          DiskDriveNativeMethods.FILE_SHARE_READ | DiskDriveNativeMethods.FILE_SHARE_WRITE, 
                                                          IntPtr.Zero, DiskDriveNativeMethods.OPEN_EXISTING, 
                                                          DiskDriveNativeMethods.FILE_ATTRIBUTE_NORMAL | DiskDriveNativeMethods.FILE_FLAG_OVERLAPPED, 
                                                          IntPtr.Zero);
              
                if (!hDrive.IsInvalid)
                {
                    // Far larger than the 12-byte STORAGE_DEVICE_NUMBER.
                    int iBufSize = 1024; // Response buffer size
                    IntPtr pDiskNo = Marshal.AllocHGlobal(iBufSize);
                    int iBytes = 0; // Bytes in response buffer

                    // Ioctl to drive requesting drive no
                    DeviceIoControl(hDrive, IOCTL_STORAGE_GET_DEVICE_NUMBER, IntPtr.Zero, 0, pDiskNo, iBufSize, ref iBytes, IntPtr.Zero);

                    // The IOCTL's return value is ignored; iBytes stays 0 on failure, which leaves
                    // the result at -1.
                    if (iBytes > 0)
                    {
                        STORAGE_DEVICE_NUMBER devNum = (STORAGE_DEVICE_NUMBER)Marshal.PtrToStructure(
                                                                                                     pDiskNo, typeof(STORAGE_DEVICE_NUMBER)
                                                                                                    );
              
                        iRslt = devNum.iDeviceNumber;
                    }
                    Marshal.FreeHGlobal(pDiskNo);
                }
              
                hDrive.Close();
            }
            finally
            {
                if (!hDrive.IsClosed)
                {
                    CloseHandle(hDrive);
                }
                hDrive.Dispose();
            }

            return iRslt;
        }

        /// <summary>
        /// Lists the present interfaces of the class chosen by drive type and reads each one's
        /// device path. It opens each path to get its device number and returns the devInst of the
        /// first interface whose number matches iDeviceNo. It returns 0 when nothing matches or the
        /// drive type is unsupported.
        /// </summary>
        static int _GetDrivesDevInstByDeviceNumber(int iDeviceNo, DriveType driveType, string strDosDeviceName)
        {
            int iRslt = 0;
            string strDevicePath = "";
            int iDiskNo;
            SP_DEVICE_INTERFACE_DATA diData = new SP_DEVICE_INTERFACE_DATA();
            Guid guid = Guid.Empty;
            switch (driveType)
            {
                case DriveType.Removable:
                    Guid floppyGuid = new Guid(GUID_DEVINTERFACE_FLOPPY);
                    // A DOS name such as \Device\Floppy0 selects the floppy class, and any other
                    // removable drive is searched as a disk. Drive types other than these three
                    // leave guid empty, so no enumeration takes place.
                    if (strDosDeviceName.IndexOf(@"\Floppy") == -1)
                        guid = new Guid(GUID_DEVINTERFACE_DISK);
                    else
                        guid = floppyGuid;

                    break;

                case DriveType.Fixed:
                    guid = new Guid(GUID_DEVINTERFACE_DISK);
                    break;

                case DriveType.CDRom:
                    guid = new Guid(GUID_DEVINTERFACE_CDROM);
                    break;
            }
            IntPtr hDevInfo = IntPtr.Zero;
            if (guid != Guid.Empty)
            {
                hDevInfo = SetupDiGetClassDevs(ref guid, 0, IntPtr.Zero, (DIGCF_PRESENT | DIGCF_DEVICEINTERFACE));
                if (hDevInfo.ToInt64() != INVALID_HANDLE_VALUE)
                {
                    int iDevIdx = 0;
                    
                    while (true)
                    {
                        int iBytesReq = 0;
                        // Failure here normally means the index has gone past the last interface,
                        // which ends the search.
                        if (!SetupDiEnumDeviceInterfaces(hDevInfo, null, ref guid, iDevIdx, diData))
                        {
                            break;
                        }
                        SP_DEVINFO_DATA da = new SP_DEVINFO_DATA();
                        // The first call passes no buffer, only to learn the required size. It is
                        // expected to fail with ERROR_INSUFFICIENT_BUFFER, and any other error
                        // stops the search.
                        if (!SetupDiGetDeviceInterfaceDetail(hDevInfo, diData, IntPtr.Zero, 0, ref iBytesReq, null))
                        {
                            int iResult = Marshal.GetLastWin32Error();
                            if (iResult != ERROR_INSUFFICIENT_BUFFER)
                            {
                                break;
                            }
                        }
                        IntPtr pDiDetail = Marshal.AllocHGlobal(iBytesReq);
                        SP_DEVICE_INTERFACE_DETAIL_DATA diDetail = new SP_DEVICE_INTERFACE_DETAIL_DATA();
                        // cbSize must hold the fixed size of the native header, not the buffer
                        // length: 8 on 64-bit, and Marshal.SizeOf (6) on 32-bit.
                        diDetail.cbSize = IntPtr.Size == 8 ? 8 : Marshal.SizeOf(typeof(SP_DEVICE_INTERFACE_DETAIL_DATA));
                        Marshal.StructureToPtr(diDetail, pDiDetail, false);
                        if (!SetupDiGetDeviceInterfaceDetail(hDevInfo, diData, pDiDetail, iBytesReq, ref iBytesReq, da))
                        {
                            Marshal.FreeHGlobal(pDiDetail);
                            break;
                        }
                        // The path text starts right after the 4-byte cbSize field.
                        IntPtr pDevicePathName = new IntPtr(pDiDetail.ToInt64() + Marshal.SizeOf(typeof(int)));
                        strDevicePath = Marshal.PtrToStringAuto(pDevicePathName);
                        Marshal.FreeHGlobal(pDiDetail);
                        iDiskNo = _GetDriveDeviceNo(strDevicePath);
                        // da.devInst was filled in by the second detail call for this same
                        // interface.
                        if (iDiskNo == iDeviceNo)
                        {
                            iRslt = da.devInst;
                        }
                        if (iRslt != 0) break;
                        iDevIdx++;

                    }//while (true)
                }
            }
            // Frees the device info list once the search is over, whether or not a match was
            // found.
            if (hDevInfo != IntPtr.Zero)
            {
                SetupDiDestroyDeviceInfoList(hDevInfo);
                hDevInfo = IntPtr.Zero;
            }
            return iRslt;
        }
        #endregion Drive/Disk/CD related declarations

        public enum eError
        {
            Success = 0,
            CannotObtainDriveDeviceNo,
            CannotObtainDosDeviceName,
            CannotFindDriveDeviceNo,
            OutstandingOpen,
            CannotObtainDeviceInstance,
            CannotObtainDriveParentInstance,
            DeviceDidNotRespondToEjectRequest
        }
        /// <summary>
        /// Expects a drive as "E:" with no trailing backslash. It builds "E:\" for GetDriveType and
        /// "\\.\E:" for the device number query. Each later block runs only while eRslt is still
        /// Success, so the first failure decides the returned error.
        /// </summary>
        public static DiskDriveNativeMethods.eError EjectRemoveDrive(string strDrive)
        {
            eError eRslt = eError.Success;
            StringBuilder sbMsg = null; // For string messages return from system
            int iResult = 0;

            string strDrivePath = @strDrive + @"\";
            string strDriveDevicePath = @"\\.\" + @strDrive;

            int iDriveDeviceNo = _GetDriveDeviceNo(strDriveDevicePath);
            // -1 means the volume could not be opened or gave no device number.
            if (iDriveDeviceNo == -1)
            {
                eRslt = eError.CannotFindDriveDeviceNo;
            }

            DriveType driveType = DriveType.Unknown;
            string strDosDeviceName = "";
            if (eRslt == eError.Success)
            {
                driveType = (DriveType)GetDriveType(strDrivePath);
                sbMsg = new StringBuilder(512);
                // A return of 0 means QueryDosDevice failed, and there is then no DOS name to tell
                // floppies apart.
                iResult = Convert.ToInt32(QueryDosDevice(strDrive, sbMsg, sbMsg.Capacity));

                if (iResult > 0)
                {
                    strDosDeviceName = sbMsg.ToString();
                }
                else
                {
                    eRslt = eError.CannotObtainDosDeviceName;
                }
            }
            
            int iDriveDevInst = 0;
            if (eRslt == eError.Success)
            {
                int iDrivesDevInst = _GetDrivesDevInstByDeviceNumber(iDriveDeviceNo, driveType, strDosDeviceName);

                if (iDrivesDevInst != 0)
                {
                    // The eject is sent to the parent of the disk or CD-ROM device node, so that
                    // the device holding the drive is what gets removed.
                    iResult = CM_Get_Parent(ref iDriveDevInst, iDrivesDevInst, 0);
                    if (iResult != 0)
                    {
                        eRslt = eError.CannotObtainDriveParentInstance;
                    }
                }
                else
                {
                    eRslt = eError.CannotObtainDeviceInstance;
                }
            }
            
            if (eRslt == eError.Success)
            {
                
                bool bSuccess = false;
                DateTime start = DateTime.Now;
                // Eject requests may be repeated for up to six seconds from this point.
                DateTime goUntil = DateTime.Now + TimeSpan.FromSeconds(6.0);

                sbMsg = new StringBuilder(1024); // Enough, CM_Request_Device_Eject doc says name is not exceed MAX_PATH
                PNP_VETO_TYPE vetoType = PNP_VETO_TYPE.TypeUnknown;

                // A nonzero result sleeps 50 ms and tries again. A zero result with
                // OutstandingOpen stops with that error, and a zero result with Ok counts as
                // success.
                while (!bSuccess && DateTime.Now < goUntil)
                {
                    iResult = CM_Request_Device_Eject(iDriveDevInst, out vetoType, sbMsg, sbMsg.Capacity, 0);
                    if (iResult == 0)
                    {
                        if (vetoType == PNP_VETO_TYPE.OutstandingOpen)
                        {
                            eRslt = eError.OutstandingOpen;
                            break;
                        }
                        else if (vetoType == PNP_VETO_TYPE.Ok)
                        {
                            bSuccess = true;
                            break;
                        }
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                } // while

                // If time runs out with no other error recorded, the result is reported as no
                // response.
                if (!bSuccess)
                {
                    if (eRslt == eError.Success)
                    {
                        eRslt = eError.DeviceDidNotRespondToEjectRequest;
                    }
                }
            } // if
            return eRslt;
        } // EjectRemoveDrive

        /// <summary>
        /// Returns 0 on success; the veto type and name describe who refused.
        /// </summary>
        [DllImport("setupapi.dll")]
        internal static extern int CM_Request_Device_Eject(
                                      int dnDevInst, 
                                      out PNP_VETO_TYPE pVetoType,
                                      StringBuilder pszVetoName, 
                                      int ulNameLength, 
                                      int ulFlags
                                      );

        /// <summary>
        /// Binds the same native entry point, but takes the veto type as IntPtr so that IntPtr.Zero
        /// can be passed.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "CM_Request_Device_Eject")]
        internal static extern int CM_Request_Device_Eject_NoUi(
                                     int dnDevInst, 
                                     IntPtr pVetoType,
                                     StringBuilder pszVetoName, 
                                     int ulNameLength, 
                                     int ulFlags
                                     );
    }

  
}
