using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Rennerex.Devices;
using Rennerex.Interfaces.PnP;
using TT = Rennerex.Devices;
using TTUtils = Rennerex.Devices.Utilities;

namespace Rennerex.Interfaces.Modular.TT4USB
{
    /// <summary>
    /// Protocol that configures a TT4USB temptale, and reads configuration.
    /// 
    /// </summary>
    public class TT4USBConfigureProtocol : TT4USBProtocol, IConfigureProtocol, IReadConfigureProtocol
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        #region Write Reserve Configuration Parameters

        /// <summary>
        /// Key to include in the config map for writing the reserve space file used to fix the Toggle USB first-plug bug.
        /// </summary>
        public const string WRITE_RESERVE_SPACE_KEY = "TT4USB_WriteReserve";

        /// <summary>
        /// Custom name for the file written for the write reserve fix. Defaults to ReserSpace.per
        /// </summary>
        public const string WRITE_RESERVE_FILE_NAME_KEY = "TT4USB_WriteReserveFileName";

        /// <summary>
        /// Custom contents for the file written for the write reserve fix. Defaults to "DO NOT ERASE......THIS IS A RESERVED MEMORY ALLOCATION FILE......DELETION OF THIS FILE WILL CAUSE ERRORS"
        /// </summary>
        public const string WRITE_RESERVE_CONTENTS_KEY = "TT4USB_WriteReserveContents";

        /// <summary>
        /// Custom number of times the contents are written to the file for the write reserve fix. Defaults to 3024
        /// </summary>
        public const string WRITE_RESERVE_FILE_SIZE_KEY = "TT4USB_WriteReserveFileSize";

        #endregion

        #region Write SVI File Configuration Parameter

        /// <summary>
        /// Key to include in the config map for writing the SVI File
        /// </summary>
        public const string WRITE_SVI_FILE_KEY = "TT4USB_WriteSVIFile";

        #endregion

        /// <summary>
        /// Default contents for the first bug reformat file
        /// </summary>
        private const string DEFAULT_WRITE_RESERVE_CONTENTS =
            "DO NOT ERASE......THIS IS A RESERVED MEMORY ALLOCATION FILE......DELETION OF THIS FILE WILL CAUSE ERRORS";

        /// <summary>
        /// Optionally writes the SVI protection file, then writes the ID and configuration,
        /// reads them back and verifies them against the programmed pages.
        /// When verification passes, the command files are deleted and the reserve space file is optionally written.
        /// The drive is ejected at the end.
        /// </summary>
        /// <returns></returns>
        public TemptaleInterface.Status Configure(TemptaleInterface inf, AbstractTemptale monitorData, DeviceProgramType? programType, Dictionary<string, string> configProperties)
        {
            // Both casts throw InvalidCastException for another device or interface type; this
            // happens before the try, so the drive is not ejected in that case.
            var tt4USB = (TT.TT4USB)monitorData;
            var pnp = (TT4USBPnPInterface)inf.InterfacePnP;

            monitorData.InitializeForConfiguration();
            try
            {
                // If system volume information is specified, write the SVI file
                if (configProperties.ContainsKey(WRITE_SVI_FILE_KEY) && (configProperties[WRITE_SVI_FILE_KEY] ?? "").ToLower() == "true")
                {
                    // The path is used first as the directory to remove and then as the name of a
                    // plain file that takes its place.
                    var sviFileName = Path.Combine(pnp.Drive, "System Volume Information");
                    if (Directory.Exists(sviFileName))
                    {
                        // SVI directory exists. Remove it.
                        logger.Debug("Removing Windows 10 SVI from " + pnp.Drive);
                        try
                        {
                            Directory.Delete(sviFileName, true);
                        }
                        catch (Exception)
                        {
                            logger.Debug("SVI removal failed for " + pnp.Drive + ". Reformatting and failing.");
                            // The drive is wiped when the directory cannot be removed, so the next
                            // attempt starts from a blank drive.
                            FormatDrive(pnp.Drive);
                            // The rethrow reaches the outer catch, which reports DriveAccessError,
                            // and the finally block still ejects the drive.
                            throw; // should cause this code path to fail - don't want writing to the ID to shortcircuit that somehow
                        }
                    }

                    if (!File.Exists(sviFileName))
                    {
                        logger.Debug("Creating Windows 10 SVI Protection " + pnp.Drive);
                        using (File.Create(sviFileName))
                        {
                        }
                        // The System attribute makes DeleteFiles skip this file, so it survives
                        // every later cleanup.
                        File.SetAttributes(sviFileName, FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
                    }
                }

                logger.Debug("Deleting old files [" + pnp.Drive + "]");
                // An empty preserve list removes every non-system file, so stale responses cannot
                // be mistaken for fresh ones.
                DeleteFiles(pnp.Drive, new List<string>());
                logger.Debug("Writing ID [" + pnp.Drive + "]");
                SendWriteIDCommand(pnp.Drive, monitorData.SerialNumber, tt4USB.VID, tt4USB.PID, tt4USB.DisplayString);
                logger.Debug("Writing Config [" + pnp.Drive + "]");
                SendWriteConfigCommand(pnp.Drive, GenerateConfigurationString(tt4USB));
                logger.Debug("Reading Config [" + pnp.Drive + "]");
                SendReadConfigCommand(pnp.Drive);
                Thread.Sleep(1000);
                // The drive is remounted after each command so the response files are listed
                // before Populate reads them.
                DiskDriveNativeMethods.UnmountMount(pnp.Drive);
                logger.Debug("Getting ID [" + pnp.Drive + "]");
                SendGetIDCommand(pnp.Drive);
                Thread.Sleep(1000);
                DiskDriveNativeMethods.UnmountMount(pnp.Drive);
                logger.Debug("Populating [" + pnp.Drive + "]");
                // A fresh instance is filled from the drive, so verification compares what the
                // device reports, not the values just set.
                var testTT4USB = new TT.TT4USB();
                Populate(pnp.Drive, testTT4USB);


                // Both maps use the same keys, command name plus page index (for example
                // UserConfigToScratch0), so pages are matched one to one.
                var programmedPages = GetPagesForTT4USB(tt4USB);
                var readPages = GetPagesForTT4USB(testTT4USB);

                var v = inf.VerifyConfiguration(
                    "Verify Configure: " + pnp.Drive,
                    programmedPages, readPages);
                if (v == TemptaleInterface.Status.Success)
                {
                    // Only delete if it passes - if there's a mismatch, we want them to stay.
                    logger.Debug("Deleting old files [" + pnp.Drive + "]");
                    // The reserve file is .per, but it is written after this deletion, so the
                    // empty preserve list does not remove it.
                    DeleteFiles(pnp.Drive, new List<string>());

                    if (configProperties.ContainsKey(WRITE_RESERVE_SPACE_KEY) && (configProperties[WRITE_RESERVE_SPACE_KEY] ?? "").ToLower() == "true")
                    {
                        // This should happen last
                        var sFileName = GetConfigPropertySafe(configProperties, WRITE_RESERVE_FILE_NAME_KEY, "ReserSpace.per");
                        // The size is a count of written lines, not bytes. A missing or unparsable
                        // value falls back to 3024.
                        var iFileSize = GetConfigPropertyAs(configProperties, WRITE_RESERVE_FILE_SIZE_KEY, 3024, int.Parse);
                        var sContents = GetConfigPropertySafe(configProperties, WRITE_RESERVE_CONTENTS_KEY, DEFAULT_WRITE_RESERVE_CONTENTS);
                        logger.Debug($"Reserving Space [{pnp.Drive}][{sFileName}][{iFileSize}][{sContents}]");
                        SendReserSpaceFile(pnp.Drive, sFileName, iFileSize, sContents);
                        Thread.Sleep(500);
                    }
                }

                // Must dismount the drive before Windows 10 will reliably be able to read the SVI file.
                return v;
            }
            catch (Exception ex)
            {
                logger.Error("Configure error [" + pnp.Drive + "]", ex);
                return TemptaleInterface.Status.DriveAccessError;
            }
            finally
            {
                // This runs after success, a verification mismatch and an exception alike, so the
                // drive is always ejected.
                DiskDriveNativeMethods.EjectRemoveDrive(pnp.Drive);
                Thread.Sleep(500);
            }
        }

        private static void FormatDrive(string drive)
        {
            // This erases the drive contents. The caller blocks until the format process exits.
            var p = new Process {StartInfo = new ProcessStartInfo("format", drive + " /Q /X /y")};
            p.Start();
            p.WaitForExit();
        }

        /// <summary>
        /// Only a null map or a missing key gives the default. A present key returns its value even
        /// if it is null or empty.
        /// </summary>
        private static string GetConfigPropertySafe(Dictionary<string, string> props, string keyName, string defaultValue)
        {
            if ((props == null) || (!props.ContainsKey(keyName)))
            {
                return defaultValue;
            }
            return props[keyName];
        }

        /// <summary>
        /// A converter exception also falls back to the default, so bad input never escapes from
        /// here.
        /// </summary>
        private static T GetConfigPropertyAs<T>(Dictionary<string, string> props, string keyName, T defaultValue, Func<string, T> converter)
        {
            if ((props == null) || (!props.ContainsKey(keyName)))
            {
                return defaultValue;
            }
            var sVal = props[keyName];
            try
            {
                return converter(sVal);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets a mapping of command-name to page for a TT4USB - used during Verification of written contents
        /// </summary>
        /// <param name="tt4USB"></param>
        /// <returns></returns>
        private static Dictionary<string, byte[]> GetPagesForTT4USB(TT.TT4USB tt4USB)
        {
            // Keys are unique per section and index, so no page overwrites another.
            var result = new Dictionary<string, byte[]>();
            for (var i = 0; i < tt4USB.GetRennerexConfigPages().Count; i++)
                result[Command.SenConfigToScratch + i.ToString()] = tt4USB.GetRennerexConfigPages()[i];
            for (var i = 0; i < tt4USB.GetUserConfigPages().Count; i++)
                result[Command.UserConfigToScratch + i.ToString()] = tt4USB.GetUserConfigPages()[i];
            for (var i = 0; i < tt4USB.GetUserInfoPages().Count; i++)
                result[Command.UserInfoToScratch + i.ToString()] = tt4USB.GetUserInfoPages()[i];

            return result;
        }

        private string GenerateConfigurationString(TT.TT4USB tt4USB)
        {
            var sb = new StringBuilder();
            // Sections are written in this order, one page per line, and Populate relies on the
            // same layout.
            sb.Append(PageToString(tt4USB.GetOrderedRennerexConfigPages()));
            sb.Append(PageToString(tt4USB.GetOrderedUserConfigPages()));
            sb.Append(PageToString(tt4USB.GetOrderedUserInfoPages()));
            // The start time is the current UTC seconds plus 11, stored little-endian in bytes 8
            // to 11. For example, 0x12345678 becomes 78 56 34 12.
            var init = TTUtils.CurrentUtcToSeconds() + 11u;
            var xferDataPage = new byte[32];
            xferDataPage[8] = (byte)init;
            xferDataPage[9] = (byte)(init >> 8);
            xferDataPage[10] = (byte)(init >> 16);
            xferDataPage[11] = (byte)(init >> 24);
            // Bit 0 of byte 31 follows AutoStart and bit 1 is always cleared. This transfer page
            // is the last line of the file.
            if (tt4USB.AutoStart) xferDataPage[31] |= 0x01;
            else xferDataPage[31] &= 0xfe;
            xferDataPage[31] &= 0xfd;
            sb.Append(PageToString(new List<byte[]> { xferDataPage }));
            return sb.ToString();
        }


        /// <summary>
        /// Adds the words of each page to the StringBuilder
        /// </summary>
        /// <param name="pages"></param>
        /// <returns></returns>
        private string PageToString(IEnumerable<byte[]> pages)
        {
            var sb = new StringBuilder();
            foreach (var page in pages)
            {
                foreach (var b in page)
                {
                    // Each byte is two uppercase hex digits and a space, with CRLF after each
                    // page. For example, {0x0A, 0xFF} becomes "0A FF \r\n".
                    sb.Append(b.ToString("X2"));
                    sb.Append(" ");
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Write reserve space file, forces the TT4's to commit immediately on configure.
        /// </summary>
        /// <param name="sDriveLetter"></param>
        /// <param name="fileName"></param>
        /// <param name="fileSize"></param>
        /// <param name="contents"></param>
        private void SendReserSpaceFile(string sDriveLetter, string fileName, int fileSize, string contents)
        {
            // The file is built locally and copied in one step, so the drive receives a finished
            // file.
            string tempFileName = Path.GetTempFileName();
            try
            {
                using (var sw = new StreamWriter(tempFileName))
                {
                    sw.AutoFlush = true;
                    for (int i = 0; i < fileSize; i++)
                    {
                        // Each repetition adds the contents plus a line break, so the file grows
                        // linearly with fileSize.
                        sw.WriteLine(contents);
                    }
                }


                // this will automatically override files that might already exist (like a reserve file)
                var newFile = Path.Combine(sDriveLetter, fileName);
                File.Copy(tempFileName, newFile, true);
            }
            finally
            {
                if (File.Exists(tempFileName))
                {
                    File.Delete(tempFileName);
                }
            }
            Thread.Sleep(2000);
        }

        /// <summary>
        /// Sends the write.cfg command
        /// </summary>
        /// <param name="sDriveLetter"></param>
        /// <param name="sConfig"></param>
        private void SendWriteConfigCommand(string sDriveLetter, string sConfig)
        {
            SendWriteCommand(sDriveLetter, sConfig, "write.cfg");
        }

        /// <summary>
        /// Sends the write.id command
        /// </summary>
        /// <param name="sDriveLetter"></param>
        /// <param name="serialNumber"></param>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        /// <param name="displayString"> </param>
        private string SendWriteIDCommand(string sDriveLetter, string serialNumber, string vid, string pid, string displayString)
        {
            // The values are inserted without XML escaping. Populate reads the four elements back
            // in exactly this order.
            var command = "<UnitSerial>" + serialNumber + "</UnitSerial>\n" +
                        "<VID>" + vid + "</VID>\n" +
                        "<PID>" + pid + "</PID>\n" +
                        "<PIDString>" + displayString + "</PIDString>\n";
            SendWriteCommand(sDriveLetter, command, "write.id");
            return command;
        }

        /// <summary>
        /// Reads the status, sends the read config command and populates the temptale
        /// with the ID and configuration read from the drive.
        /// </summary>
        /// <returns></returns>
        public TemptaleInterface.Status ReadConfigure(TemptaleInterface inf, AbstractTemptale monitorData)
        {
            var tt4USB = (TT.TT4USB)monitorData;
            var pnp = (TT4USBPnPInterface)inf.InterfacePnP;
            // SetStatus already clears old files and fills the ID from get.id before the
            // configuration is requested.
            SetStatus(pnp.Drive, tt4USB);
            SendReadConfigCommand(pnp.Drive);
            DiskDriveNativeMethods.UnmountMount(pnp.Drive);
            Thread.Sleep(1000);
            Populate(pnp.Drive, tt4USB);
            // The .per, .pdf and .ttx files are kept; command and response files are removed.
            DeleteFiles(pnp.Drive, FILES_TO_PRESERVE);
            // Local time, not UTC.
            tt4USB.ReadTime = DateTime.Now;
            return TemptaleInterface.Status.Success;
        }
    }
}
