/*
 * Runs one monitor connection. For serial interfaces it turns each operation into an ordered list
 * of (Command, parameter bytes) tuples, sends the whole list through the shared serialCommunicator
 * in one batch, and then parses the replies by their position in that list. Drive interfaces read
 * a .ttv file instead, and a plug-and-play descriptor that provides protocols takes over the main
 * read and configure operations. Write operations add read-back commands to the same batch, and
 * VerifyConfiguration pairs each written page with its read-back page through a key made from the
 * read command's name and the page index or address. TTRF2 operations swap serialCommunicator for
 * an RF2SerialCommunicator and later put a plain SerialCommunicator back. attachedDevice remembers
 * the last device that was read successfully, so TryConfigure and UpdateConfiguration can only run
 * after such a read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Xml.Linq;
using Rennerex.Devices;
using Rennerex.Devices.Modular;
using Rennerex.Interfaces.Modular;
using Rennerex.Interfaces.PnP;
using Rennerex.Interfaces.Properties;

namespace Rennerex.Interfaces
{
    /// <summary>
    /// This class provides interface access for Rennerex recording monitors.
    /// Each instance of this class encapsulates access to one monitor.
    /// </summary>
    public class TemptaleInterface : IDisposable
    {
        #region Enum

        /// <summary>
        /// Result codes for every operation of this class, returned alone or inside a tuple.
        /// ConvertCommunicationStatus maps communicator failures onto a subset of them, and the
        /// other values come from checks made in this class.
        /// </summary>
        public enum Status
        {
            Success,
            UnknownInterfaceError,
            NullDeviceError,
            BaudRateError,
            InvalidResponse,
            MonitorNotResponding,
            MonitorUnknownCommand,
            PasswordMismatch,
            NoCommunication,
            CommandByteMismatch,
            UnknownCommunicationError,
            ChecksumError,
            VerificationError,
            LockUserConfigurationFail,
            /// <summary>
            /// Returned by TryConfigure and UpdateConfiguration when attachedDevice is null, that
            /// is, when no configuration read or serial download has succeeded since the last
            /// operation that cleared it.
            /// </summary>
            DeviceNotRead,
            /// <summary>
            /// StartStopDevice returns DeviceSleeping, DeviceInStartupDelay and DeviceStopped for
            /// reply bytes 0x01, 0x02 and 0x04. ReadAll also returns DeviceSleeping for a TTMini in
            /// the STOPPED state, to skip its data download.
            /// </summary>
            DeviceSleeping,
            DeviceInStartupDelay,
            DeviceStopped,
            OperationNotSupported,
            FileNotFound,
            /// <summary>
            /// TryConfigure returns this when the attached device has a CustomerResets value of 0,
            /// so it accepts no further configuration.
            /// </summary>
            DeviceIsSingleUse,
            InvalidPacketFormat,
            DriveAccessError,
            /// <summary>
            /// Returned when an RF2SerialCommunicator cannot be opened for a TTRF2 read, start,
            /// stop or configure.
            /// </summary>
            TTRF2CommunicatorInitFailed,
            None
        }

        #endregion

        #region Data Members

        /// <summary>
        /// Interface types that present the monitor as a folder rather than a serial port.
        /// IsDriveObject tests membership. ReadAll reads a .ttv file for only three of these types
        /// and checks them by name.
        /// </summary>
        private static RennerexInterfaceType[] DRIVE_TYPES = new RennerexInterfaceType[]
        {
                                                                  RennerexInterfaceType.USB_TT4MA_DRIVE,
                                                                  RennerexInterfaceType.USB_VAXALERT_DRIVE,
                                                                  RennerexInterfaceType.USB_TTGEO_DRIVE,
                                                                  RennerexInterfaceType.USB_TTDIRECT_DRIVE,
                                                                  RennerexInterfaceType.USB_TTULTRA_DRIVE,
                                                              };

        /// <summary>
        /// The writable bytes on sen0, starting at byte 0.
        /// </summary>
        private static readonly int[] SEN_CONFIG_0_MONITOR_WRITABLE_BYTES
            = new int[]
                  {
                      0,
                      1,
                      2,
                      3,
                      31,
                      27,
                      28,
                      29,
                      30,
                  };

        /// <summary>
        /// Configure sets this to the configuration it is writing to a TTRF2, and the TTRF2
        /// overload of VerifyConfiguration compares it field by field with the device's
        /// configuration. It stays null until a TTRF2 has been configured through this instance.
        /// </summary>
        private MonitorConfiguration ttrf2MonitorConfiguration = null;
        
        /// <summary>
        /// Interfaces that support updating the configuration in place
        /// </summary>
        private static RennerexInterfaceType[] UPDATABLE_CONFIG_INTERFACES
            = new RennerexInterfaceType[] {
                                                RennerexInterfaceType.SERIAL_INTERFACE_PLUS,
                                                RennerexInterfaceType.USB_INTERFACE_PLUS,
                                                RennerexInterfaceType.USB_TT4MA_SERIAL,
                                                RennerexInterfaceType.USB_VAXALERT_SERIAL,
                                                RennerexInterfaceType.USB_TTGEO_SERIAL,
                                                RennerexInterfaceType.USB_RENNEREX_RF_CABLE,
                                                RennerexInterfaceType.TT_MINI,
                                                RennerexInterfaceType.USB_TT_MINI_CABLE,
                                                RennerexInterfaceType.USB_TTULTRA_SERIAL,
                                                RennerexInterfaceType.USB_TTDIRECT_SERIAL,
                                            };

        /// <summary>
        /// Object for communicating with device through COM port
        /// </summary>
        private AbstractSerialCommunicator serialCommunicator;

        /// <summary>
        /// The attached device, null if none.
        /// </summary>
        private AbstractTemptale attachedDevice;

        /// <summary>
        /// Shared by all instances. It is used only to log the exception that ExecuteSerialCommands
        /// catches when a batch fails.
        /// </summary>
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        #endregion

        #region Properties

        /// <summary>
        /// The Interface Id
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// The directory or com port name.
        /// </summary>
        public string DeviceName { get; private set; }

        /// <summary>
        /// Enum indicating the interface type.
        /// </summary>
        public RennerexInterfaceType InterfaceType { get; private set; }

        /// <summary>
        /// Gets if this is a com communication object.
        /// </summary>
        private bool IsComObject
        {
            get
            {
                // These are the same types that ExecuteSerialCommands sends to the communicator,
                // and the constructor creates a communicator only for them. A type missing here is
                // treated as not serial by every operation.
                return InterfaceType == RennerexInterfaceType.SERIAL_INTERFACE_PLUS ||
                       InterfaceType == RennerexInterfaceType.SERIAL_FIXTURE ||
                       InterfaceType == RennerexInterfaceType.USB_INTERFACE_PLUS ||
                       InterfaceType == RennerexInterfaceType.USB_RENNEREX_RF_CABLE ||
                       InterfaceType == RennerexInterfaceType.USB_TT4MA_SERIAL ||
                       InterfaceType == RennerexInterfaceType.TT_MINI ||
                       InterfaceType == RennerexInterfaceType.USB_TTDIRECT_SERIAL  ||
                       InterfaceType == RennerexInterfaceType.USB_VAXALERT_SERIAL ||
                       InterfaceType == RennerexInterfaceType.USB_TTGEO_SERIAL ||
                       InterfaceType == RennerexInterfaceType.USB_TT_MINI_CABLE ||
                       InterfaceType == RennerexInterfaceType.USB_TTULTRA_SERIAL;
            }
        }

        public bool IsDriveObject
        {
            // Membership in DRIVE_TYPES. The read paths in this class test drive types directly
            // and do not use this property.
            get { return DRIVE_TYPES.Contains(InterfaceType); }
        }

        internal bool IsReady
        {
            // A serial interface is ready only when a communicator exists (the constructor creates
            // one only when makeReady is true) and that communicator reports ready. UNKNOWN is
            // never ready. Any other type, such as a drive, needs no communicator and counts as
            // ready.
            get {
                if (IsComObject)
                    return serialCommunicator != null && serialCommunicator.IsReady;
                else if (InterfaceType == RennerexInterfaceType.UNKNOWN)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// When this descriptor implements IProvidesProtocols, ReadStatus, ReadConfiguration,
        /// ReadAll and Configure pass their work to the protocol objects it supplies and never
        /// build serial command lists.
        /// </summary>
        internal ITemptaleInterfacePnP InterfacePnP { get; private set; }

        #endregion

        #region Helper Methods

        private void AddModularCommandsToCommandList(IEnumerable<Tuple<byte,byte[]>> modularCommands, ArrayList commandList)
        {
            foreach(var command in modularCommands)
            {
                // Modular monitors describe their commands as raw bytes. Each byte is cast
                // straight to Command, so a modular command byte must equal the numeric value of
                // the Command member the communicator expects. Parameters pass through unchanged.
                commandList.Add(Tuple.Create((Command)command.Item1, command.Item2));
            }
        }

        /// <summary>
        /// Verify that the parameters are valid, can be called at the start of every public method.
        /// </summary>
        /// <param name="device">The device we want to examine.</param>
        /// <returns>An object array, with [0] being whether operation can proceed, [1] being the Status.</returns>
        private object[] VerifyParameters(string sPrefix, AbstractTemptale device)
        {
            // Callers read element [1] only when element [0] is false, so the second entry of the
            // success array is never used. The interface check runs first, so an UNKNOWN interface
            // reports UnknownInterfaceError even when device is also null.
            if (InterfaceType == RennerexInterfaceType.UNKNOWN)
            {
                return new object[] { false, Status.UnknownInterfaceError };
            }

            if (device == null)
            {
                return new object[] { false, Status.NullDeviceError };
            }

            return new object[] { true, 0 };
        }

        /// <summary>
        /// Appends message packeted commands to a provided command list to read a the scratch area.
        /// </summary>
        /// <param name="commandList">The command list to add to.</param>
        /// <param name="command">The command to request the scratch contents.</param>
        /// <param name="count">The nuber of times to fire the command</param>
        private void AppendReadScratchCommands(ArrayList commandList, Command command, int count)
        {
            // Each page costs two commands: the copy-to-scratch command with a two-byte
            // little-endian page index, then ReadScratch, whose reply carries the page. For count
            // 2 the list gains (command,{0,0}), (ReadScratch,{0}), (command,{1,0}),
            // (ReadScratch,{0}). A count of 0 adds nothing. VerifyConfiguration,
            // ExtractEepromContents and LockUserConfiguration rely on this exact pairing.
            for (ushort i = 0; i < count; i++)
            {
                var prefix = new byte[] {(byte) (i), (byte) (i>>8)};
                
                commandList.Add(Tuple.Create(command, prefix));
                commandList.Add(Tuple.Create(Command.ReadScratch, new byte[1]));
            }
        }

        /// <summary>
        /// Appends message packeted commands to a provided command list to write pages through the scratch area.
        /// </summary>
        /// <param name="commandList">The command list to add to.</param>
        /// <param name="command">The command to store the scratch contents.</param>
        /// <param name="pages">The pages to write</param>
        private void AppendWriteScratchCommands(ArrayList commandList, Command command, List<byte[]> pages)
        {
            // Writing reverses the order used for reading: the page goes into scratch first, then
            // the store command with its page index moves it into place. Two pages give
            // (WriteScratch,p0), (command,{0,0}), (WriteScratch,p1), (command,{1,0}).
            // VerifyConfiguration keys each written page by the store command's read counterpart
            // plus the index, so it lines up with the same page read back.
            ushort i = 0;
            foreach (var page in pages)
            {
                var prefix = new byte[] { (byte)(i), (byte)(i >> 8) }; // the index of the data page we are target
                commandList.Add(Tuple.Create(Command.WriteScratch, page));
                commandList.Add(Tuple.Create(command, prefix));
                i++;
            }
        }

        /// <summary>
        /// Appends a message packeted command to read from the eeprom.
        /// </summary>
        /// <param name="commandList">The list of commands to add to.</param>
        /// <param name="startAddress">The address to start reading from.</param>
        /// <param name="nBytes">The number of bytes to read.</param>
        private void AppendReadEepromCommand(ArrayList commandList, uint startAddress, uint nBytes)
        {
            // Four parameter bytes: address low, address high, byte count low, byte count high.
            // Only the low 16 bits of each value are sent. For example, address 416 with 32 bytes
            // gives {160, 1, 32, 0}. The reply is a framed packet whose body holds the bytes.
            var request = new byte[] { (byte)(startAddress >> 0), (byte)(startAddress >> 8), (byte)(nBytes >> 0), (byte)(nBytes >> 8) };
            commandList.Add(Tuple.Create(Command.ReadEeprom, request));
        }

        private void AppendWriteEepromCommand(ArrayList commandList, uint startAddress, byte[] parameter)
        {
            // The header is address low, address high and a fixed length byte of 32, whatever the
            // length of parameter. VerifyConfiguration and GetCommandsDetail read the write length
            // from this third byte. For example, address 63936 (0xF9C0) gives the header {0xC0,
            // 0xF9, 32}, followed by the page bytes.
            var paramList = new List<byte>(new[] { (byte)(startAddress & 0xFF), (byte)(startAddress >> 8), (byte)32 });
            paramList.AddRange(parameter);
            commandList.Add(Tuple.Create(Command.WriteEeprom, paramList.ToArray()));
        }

        /// <summary>
        /// Writes one WriteEeprom per page at addresses 32 apart, so three pages starting at 63936
        /// go to 63936, 63968 and 64000. Each address equals the previous start plus 32, so
        /// VerifyConfiguration merges these writes into one block keyed by the first address and
        /// compares it with a single ReadEeprom that covers the whole span.
        /// </summary>
        private ArrayList GenerateWriteEepromCommands(uint nStartAddress, List<byte[]> parameters)
        {
            var commandList = new ArrayList();
            foreach (var parameter in parameters)
            {
                AppendWriteEepromCommand(commandList, nStartAddress, parameter);
                nStartAddress += 32;
            }
            return commandList;
        }

        /// <summary>
        /// Get commands to read device status
        /// </summary>
        /// <returns> a List of Message Commands </returns>
        private ArrayList GetReadStatusCommands(AbstractTemptale device)
        {
            // The order of the commands fixes the position of each reply in the communicator's
            // Result list, which ReadStatus indexes directly. For a multi-alarm device, [0] is the
            // GetMonitorInfo reply, [1] the StatusToScratch reply and [2] the scratch contents.
            // Other Temptale types reply with [0] and [1]. A TTMini replies with the temperature
            // reply at [0] and the time reply at [1].
            ArrayList commands = new ArrayList();

            // The type tests below are a separate if rather than an else, so a modular monitor
            // that is also one of these classes would get both sets of commands, with the modular
            // ones first.
            if (device is IModularSerialMonitor)
            {
                var statusCommands = (device as IModularSerialMonitor).GetStatusCommands();
                AddModularCommandsToCommandList(statusCommands, commands);
            }

            if (device is TTRF2)
            {
                commands.Add(Tuple.Create(Command.ReadRFConfig, new byte[1]));
            }
            else if (device is Temptale)
            {
                if (device is AbstractMultiAlarm)
                {
                    // GetMonitorInfo goes before the status commands. ExtractEepromContents finds
                    // its reply by searching the list and merges it with the status page that
                    // follows.
                    commands.Add(Tuple.Create(Command.GetMonitorInfo, new byte[1]));
                }

                commands.Add(Tuple.Create(Command.StatusToScratch, new byte[1]));
                commands.Add(Tuple.Create(Command.ReadScratch, new byte[1]));
            }
            else if (device is TTMini)
            {
                // The two TTMini replies are combined by GetTTMiniStatusBytes into a 6-byte
                // status.
                commands.Add(Tuple.Create(Command.TTMiniForceTemperature, new byte[1]));
                commands.Add(Tuple.Create(Command.TTMiniGetTime, new byte[1]));
            }
            return commands;
        }

        /// <summary>
        /// Get commands to read configuration from a device
        /// </summary>
        /// <returns> a List of Message Commands </returns>
        private ArrayList GetReadConfigCommands(AbstractTemptale device, bool readAllPages = true)
        {
            // Builds the read list that ReadConfiguration uses, and that Configure appends after
            // its writes for verification. Page counts come from the device's own page generators,
            // so a read covers as many pages as a write of the same device produces.
            var commands = new ArrayList();

            // Unlike the status list, the branches here exclude each other, so a modular monitor
            // gets only its own commands.
            if (device is IModularSerialMonitor)
            {
                var readConfigCommands = (device as IModularSerialMonitor).GetReadConfigCommands();
                AddModularCommandsToCommandList(readConfigCommands, commands);
            }
            else if (device is TTRF2)
            {
                // The caller sends the TTRF2 list through an RF2SerialCommunicator and passes the
                // raw replies to TTRF2.SetConfiguration without parsing them here.
                commands.Add(Tuple.Create(Command.ExtendedDownload, new byte[1]));

                commands.Add(Tuple.Create(Command.GetTagConfig, new byte[1]));
                commands.Add(Tuple.Create(Command.TTMiniStop, new byte[1]));
                commands.Add(Tuple.Create(Command.DownloadData, new byte[1]));
            }
            else if (device is Temptale)
            {
                var temptale = device as Temptale;

                // The order of regions here fixes the byte layout that ExtractEepromContents
                // concatenates and hands to SetConfiguration: sensor config pages, user config
                // pages, user info pages, then the multi-alarm regions.
                AppendReadScratchCommands(commands, Command.SenConfigToScratch, temptale.GetRennerexConfigPages().Count);
                AppendReadScratchCommands(commands, Command.UserConfigToScratch, temptale.GetUserConfigPages().Count);

                // GetUserInfoPages leaves out the last user info page on multi-alarm types other
                // than TTUltra, so that page is not read. ExtractEepromContents pads its place in
                // the layout.
                AppendReadScratchCommands(commands, Command.UserInfoToScratch, GetUserInfoPages(device as Temptale).Count);

                var multiAlarm = device as AbstractMultiAlarm;
                if (multiAlarm != null)
                {
                    AppendReadScratchCommands(commands, Command.AlarmConfigToScratch, multiAlarm.GetAlarmConfigPages().Count);
                    AppendReadScratchCommands(commands, Command.PasswordConfigToScratch, multiAlarm.GetPasswordConfigPages().Count);

                    // The 32 bytes at address 416 are the region Configure fills with the first
                    // programmer name page. Like the other EEPROM reads, the reply is a framed
                    // packet.
                    AppendReadEepromCommand(commands, 416, 32);
                    // readAllPages is false when Configure builds its verification read for a
                    // multi-alarm device. The certificate pages and the geo radio read are then
                    // left out, because Configure does not write them.
                    if (readAllPages)
                    {
                        commands.Add(Tuple.Create(Command.ReadCertificatePages, new byte[1]));
                    }

                    if (multiAlarm is VaxAlertMA)
                    {
                        // The read length is the page count times 32. This matches the span
                        // GenerateWriteEepromCommands writes from the same address, so the merged
                        // written block and this read get the same key and size.
                        AppendReadEepromCommand(commands, 63808, (uint)((multiAlarm as VaxAlertMA).GetAlarmEventPages().Count() * 32));
                    }
                    if (device is TT4MAEx)
                    {
                        // Same rule as above: the page count times 32 bytes from the address that
                        // Configure and WriteShipmentTag write label pages to.
                        AppendReadEepromCommand(commands, 63936, (uint)((device as TT4MAEx).GetLabelInfoPages().Count() * 32));
                    }

                    if (device is TTGeo)
                    {
                        // Same rule for the TTGeo configuration pages. The radio read that follows
                        // runs only when all pages are requested.
                        AppendReadEepromCommand(commands, 16768, (uint)((device as TTGeo).GetTTGeoConfigPages().Count() * 32));
                        if (readAllPages)
                        {
                            commands.Add(Tuple.Create(Command.ReadGeoRadio, new byte[1]));
                        }
                    }
                }

                if (device is SBRF)
                {
                    // The single parameter byte is the RF config page number. VerifyConfiguration
                    // uses it in the keys ReadRFConfig0 and ReadRFConfig1, which match
                    // ScratchToRFConfig writes that carry the same page byte.
                    commands.Add(Tuple.Create(Command.ReadRFConfig, new byte[] { 0 }));
                    if (readAllPages)
                    {
                        commands.Add(Tuple.Create(Command.ReadRFConfig, new byte[] { 1 }));
                    }
                }
            }
            else if (device is TTMini)
            {
                // Read SenConfig from EEPROM
                byte[] parameter = new byte[] { 0x00, 0x00, 15, 0x01 };
                // The parameter layout is address low, address high, length low, length high, the
                // same layout UpdateConfiguration uses. The reply is one framed packet.
                commands.Add(Tuple.Create(Command.TTMiniReadEeprom, parameter));
            }

            return commands;
        }

        /// <summary>
        /// Get commands to read all the contents from a device
        /// </summary>
        /// <returns> a List of Message Commands </returns>
        private ArrayList GetReadAllCommands(Temptale device)
        {
            // Multi-alarm devices get the status commands first, so ExtractEepromContents puts the
            // status page and monitor information ahead of the download body. The download command
            // depends on the concrete type, and a multi-alarm type that matches none of these type
            // tests gets only the status commands.
            ArrayList commands = new ArrayList();

            if (device is AbstractMultiAlarm)
            {
                commands.AddRange(GetReadStatusCommands(device));
                if (device is TT4MAEx || device is VaxAlertMA || device is TTDirect)
                    commands.Add(Tuple.Create(Command.FullDownload, new byte[1]));
                else if (device is TT4MA || device is TTGeo)
                    commands.Add(Tuple.Create(Command.FastDownload, new byte[1]));
            }
            else if (device is TTRF2)
            {
                commands.Add(Tuple.Create(Command.ExtendedDownload, new byte[1]));

                commands.Add(Tuple.Create(Command.GetTagConfig, new byte[1]));
                commands.Add(Tuple.Create(Command.TTMiniStop, new byte[1]));
                commands.Add(Tuple.Create(Command.DownloadGLN, new byte[1]));
                commands.Add(Tuple.Create(Command.DownloadData, new byte[1]));
            }
            else if (device is SBRF)
            {
                // SBRF reads both RF config pages before the extended download. ReadAll later
                // takes the location tag count from byte 4 of the extracted contents, which lies
                // in the first page's body.
                commands.Add(Tuple.Create(Command.ReadRFConfig, new byte[1]));
                commands.Add(Tuple.Create(Command.ReadRFConfig, new byte[] { 1 }));
                commands.Add(Tuple.Create(Command.ExtendedDownload, new byte[1]));
            }
            else
            {
                // Any other Temptale type downloads everything with a single ExtendedDownload,
                // whose packet body ExtractEepromContents appends whole.
                commands.Add(Tuple.Create(Command.ExtendedDownload, new byte[1]));
            }
            return commands;
        }

        private Status VerifyConfiguration(string sPrefix,  ArrayList commandList, List<byte[]> results)
        {
            sPrefix += "VerifyConfiguration() ";

            // The map sends each write command and its read counterpart to the read command, so a
            // written page and the same page read back build the same key. For example,
            // ScratchToUserConfig page 1 and UserConfigToScratch page 1 both become
            // "UserConfigToScratch1".
            Dictionary<Command, Command> map = new Dictionary<Command, Command>();

            map[Command.ScratchToSenConfig] = map[Command.SenConfigToScratch] = Command.SenConfigToScratch;
            map[Command.ScratchToUserConfig] = map[Command.UserConfigToScratch] = Command.UserConfigToScratch;
            map[Command.ScratchToUserInfo] = map[Command.UserInfoToScratch] = Command.UserInfoToScratch;
            map[Command.ScratchToAlarmConfig] = map[Command.AlarmConfigToScratch] = Command.AlarmConfigToScratch;
            map[Command.ScratchToPasswordConfig] = map[Command.PasswordConfigToScratch] = Command.PasswordConfigToScratch;
            map[Command.ScratchToRFConfig] = map[Command.ReadRFConfig] = Command.ReadRFConfig;
            map[Command.WriteEeprom] = map[Command.ReadEeprom] = Command.ReadEeprom;
            map[Command.TTMiniWriteEeprom] = map[Command.TTMiniReadEeprom] = Command.TTMiniReadEeprom;
            map[Command.WriteCertificatePages] = map[Command.ReadCertificatePages] = Command.ReadCertificatePages;
            map[Command.ScratchToCertificatePage] = map[Command.CertificatePageToScratch] = Command.CertificatePageToScratch;
            map[Command.WriteGeoRadio] = map[Command.ReadGeoRadio] = Command.ReadGeoRadio;

            // Commands in these two lists that have no case of their own reach the default branch.
            // A writable command there records the pending scratch bytes as a written page. A
            // readable command only sets the key for the ReadScratch that follows it.
            var writableMessages = new[] {
                Command.ScratchToSenConfig, Command.ScratchToUserConfig, Command.ScratchToUserInfo, Command.ScratchToAlarmConfig, Command.ScratchToPasswordConfig, Command.ScratchToRFConfig,
                Command.WriteEeprom, Command.TTMiniWriteEeprom, Command.WriteCertificatePages, Command.ScratchToCertificatePage, Command.WriteGeoRadio
            };

            var readableMessages = new[] {
                Command.SenConfigToScratch, Command.UserConfigToScratch, Command.UserInfoToScratch, Command.AlarmConfigToScratch, Command.PasswordConfigToScratch, Command.ReadRFConfig,
                Command.ReadEeprom, Command.TTMiniReadEeprom, Command.ReadCertificatePages, Command.CertificatePageToScratch, Command.ReadGeoRadio
            };

            // Both dictionaries use the same keys. A later entry overwrites an earlier one, so a
            // page written and read twice, as LockUserConfiguration does for sensor page 0, is
            // checked only in its last form.
            var writtenPages = new Dictionary<string, byte[]>();
            var readPages = new Dictionary<string, byte[]>();

            // scratchWriteBytes holds the last WriteScratch payload until a store command claims
            // it. key carries a read command's identity forward to the ReadScratch that follows
            // it.
            byte[] scratchWriteBytes = null;
            string key = null;

            // results must line up one to one with commandList, because each case reads
            // results[step] for the command at the same position.
            int step = 0; // The index of the command result we're looking at
            int geoPages = 0; // The count of the pages sent to the Geo Radio
            // Maps the start address of each merged written EEPROM block to its current length. It
            // is used to spot a write that begins where an earlier block ends.
            Dictionary<int, int> eepromWritePages = new Dictionary<int, int>();
            foreach (var command in commandList)
            {
                var commandObj = ((Tuple<Command, byte[]>) command);
                var commandType = commandObj.Item1;
                var parameterBytes = commandObj.Item2;

                int parameter = 0;
                if (parameterBytes != null)
                {
                    // The parameter is read little-endian from the first two bytes, or from the
                    // only byte. Both {1,0} and {1} give 1, which is why a scratch write and the
                    // read of the same page build the same key.
                    parameter = parameterBytes[0] | ((parameterBytes.Length > 1)? (parameterBytes[1] << 8) : 0);
                }

                byte[] readBytes;
                switch (commandType)
                {
                    case Command.WriteScratch:
                        // The payload waits here until the store command that follows turns it
                        // into a written page.
                        scratchWriteBytes = parameterBytes;
                        break;
                    case Command.ReadScratch:
                        // With no pending key, for example after StatusToScratch or after a
                        // command from the default branch that is in neither list, the reply is
                        // not recorded.
                        if (key == null)
                            break;

                        // A ReadScratch reply is one leading byte followed by the 32 page bytes,
                        // so bytes 1 to 32 are kept.
                        readBytes = new byte[32];
                        Array.Copy(results[step], 1, readBytes, 0, readBytes.Length);

                        readPages[key] = readBytes;

                        break;
                    case Command.ReadRFConfig:
                        // The reply is a framed packet. A bad format or checksum stops
                        // verification at once with the matching Status.
                        var packetInfoRFCfg = ProcessPacket(sPrefix, results[step]);
                        if (!packetInfoRFCfg.Item1)
                        {
                            return Status.InvalidPacketFormat;
                        }
                        if (!packetInfoRFCfg.Item4)
                        {
                            return Status.ChecksumError;
                        }

                        // Including the page byte gives ReadRFConfig0 and ReadRFConfig1, the same
                        // keys the ScratchToRFConfig writes get in the default branch.
                        key = string.Format("{0}{1}", map[commandType], parameter);
                        readPages[key] = packetInfoRFCfg.Item3;
                        key = null;
                        break;
                    case Command.WriteEeprom:
                        {
                            // We find eeprom bytes by address.
                            var address = parameterBytes[0] | (parameterBytes[1] << 8);
                            // The length comes from the third header byte, which
                            // AppendWriteEepromCommand sets to 32. The payload starts at index 3.
                            var length = parameterBytes[2];

                            // Search through to check for overlap
                            var foundIntersect = false;
                            // A write that starts exactly where a recorded block ends is appended
                            // to that block and keyed by the block's start. For example, 63936
                            // with 32 bytes is recorded as {63936: 32}. A write at 63968 equals
                            // 63936 + 32, so it joins that block, and the entry becomes {63936:
                            // 64} under the key ReadEeprom63936.
                            foreach (var page in eepromWritePages.Keys)
                            {
                                if (page + eepromWritePages[page] == address)
                                {
                                    address = page;
                                    foundIntersect = true;
                                    break;
                                }
                            }

                            key = string.Format("{0}{1}", map[commandType], address);

                            if (!foundIntersect) // There's no intersected parameter, create a new one
                            {
                                // GetRange(3, length) throws when the command carries fewer than 3
                                // + length bytes.
                                writtenPages[key] = (new List<byte>(parameterBytes)).GetRange(3, length).ToArray();
                            }
                            else // Append to the pages already written at the adjoining address.
                            {
                                var previousWritten = (byte[])writtenPages[key].Clone();
                                writtenPages[key] = new byte[previousWritten.Length + length];
                                previousWritten.CopyTo(writtenPages[key], 0);
                                System.Array.Copy(parameterBytes, 3, writtenPages[key], previousWritten.Count(), length);
                            }
                            // The block's new length is recorded so that a further adjoining write
                            // can also join it.
                            eepromWritePages[address] = writtenPages[key].Count();
                            key = null;
                            break;
                        }
                    case Command.TTMiniReadEeprom:
                    case Command.ReadEeprom:
                        {
                            var Packet = results[step];
                            // Both EEPROM read replies are framed packets, and format or checksum
                            // failures stop verification.
                            var packetInfoW = ProcessPacket(sPrefix, Packet);
                            if (!packetInfoW.Item1)
                            {
                                return Status.InvalidPacketFormat;
                            }
                            if (!packetInfoW.Item4)
                            {
                                return Status.ChecksumError;
                            }
                            var readParamter = parameterBytes[0] | (parameterBytes[1] << 8);
                            var byte2 = parameterBytes[2];
                            var byte3 = parameterBytes[3];

                            // ReadEeprom keys include the start address from the first two
                            // parameter bytes, which matches the merged write key. TTMini reads
                            // use one key without an address, because TTMiniWriteEeprom puts all
                            // its writes under that same key.
                            if (commandType == Command.ReadEeprom)
                            {
                                key = map[commandType].ToString() + readParamter;
                            }
                            else // TTMiniReadEeprom
                            {
                                key = map[commandType].ToString();
                            }
                            readPages[key] = packetInfoW.Item3;

                            key = null;
                            break;
                        }
                    case Command.TTMiniWriteEeprom:
                        {
                            // TTMini writes carry a 16-bit length in bytes 2 and 3, with data from
                            // index 4. Every write is appended under one key in command order,
                            // whatever its address. Chunks of 8, 8 and 4 bytes therefore build one
                            // 20-byte entry, which must equal the body of a single
                            // TTMiniReadEeprom.
                            var eepromLength = parameterBytes[2] | (parameterBytes[3] << 8);
                            key = map[commandType].ToString();

                            var previuosLength = 0;
                            if (!writtenPages.ContainsKey(key))
                            {
                                writtenPages[key] = new byte[eepromLength];
                            }
                            else
                            {
                                previuosLength = writtenPages[key].Length;
                                var previousWritten = (byte[])writtenPages[key].Clone();
                                writtenPages[key] = new byte[previuosLength + eepromLength];
                                previousWritten.CopyTo(writtenPages[key], 0);
                            }

                            System.Array.Copy(parameterBytes, 4, writtenPages[key], previuosLength, eepromLength);
                            break;
                        }
                    case Command.WriteCertificatePages:
                        key = map[commandType].ToString();

                        // The single-packet certificate write carries its own framing.
                        // ProcessPacket strips it, so its body can be compared with the body of
                        // the ReadCertificatePages reply.
                        var packetInfoWPages = ProcessPacket(sPrefix, parameterBytes);

                        writtenPages[key] = packetInfoWPages.Item3;
                        break;
                    case Command.ReadCertificatePages:
                        key = map[commandType].ToString();

                        // The certificate read-back shares its key with both kinds of certificate
                        // write, through the map.
                        var packetInfoRPages = ProcessPacket(sPrefix, results[step]);
                        
                        readPages[key] = packetInfoRPages.Item3;
                        break;
                    case Command.ScratchToCertificatePage:
                        // Certificate pages written through scratch are appended in order under
                        // the ReadCertificatePages key, so together they must equal the body of
                        // one ReadCertificatePages reply.
                        key = map[Command.WriteCertificatePages].ToString();

                        if (!writtenPages.ContainsKey(key))
                        {
                            writtenPages[key] = scratchWriteBytes;
                        }
                        else
                        {
                            var storedCert = new List<byte>(writtenPages[key]);
                            storedCert.AddRange(scratchWriteBytes);
                            writtenPages[key] = storedCert.ToArray();
                        }
                        break;
                    case Command.WriteGeoRadio:
                        key = map[commandType].ToString();

                        // The first 6 bytes of each radio write packet are left out and the rest
                        // is appended in order. The read side drops the first 2 body bytes of each
                        // reply packet, so both sides reduce to the bytes after those headers.
                        var radioPage = parameterBytes.Skip(6).ToArray();
                        if (writtenPages.ContainsKey(key))
                        {
                            var radioWritePages = new byte[writtenPages[key].Length + radioPage.Length];
                            System.Array.Copy(writtenPages[key], radioWritePages, writtenPages[key].Length);
                            System.Array.Copy(radioPage, 0, radioWritePages, writtenPages[key].Length, radioPage.Length);
                            writtenPages[key] = radioWritePages;
                        }
                        else
                        {
                            writtenPages[key] = radioPage;
                        }
                        geoPages++;
                        break;
                    case Command.ReadGeoRadio:
                        var readGeoPages = new List<byte>();
                        int readresultIndex = 0;
                        do
                        {
                            // The reply may hold several packets back to back. Each packet's
                            // length sits in bytes 1 to 3, little-endian, and the packet spans
                            // that length plus 5 bytes. A length of 34 gives a 39-byte packet, and
                            // the next packet starts 39 bytes later. The loop ends when the offset
                            // reaches the end of the reply.
                            var packetLength = (results[step][readresultIndex + 1] | (results[step][readresultIndex + 2] << 8) | (results[step][readresultIndex + 3] << 16));
                            var packet = results[step].Skip(readresultIndex).Take(packetLength + 5).ToArray();
                            var packetInfoGeoRadio = ProcessPacket(sPrefix, packet);
                            readresultIndex += packetLength + 5;

                            readGeoPages.AddRange(packetInfoGeoRadio.Item3.Skip(2).ToArray());

                        } while (readresultIndex < results[step].Length);

                        key = map[commandType].ToString();
                        readPages[key] = readGeoPages.ToArray();
                        break;
                    default:
                        // This is the generic case
                        if (Array.IndexOf(writableMessages, commandType) >= 0)
                        {
                            key = map[commandType] + parameter.ToString();
                            writtenPages[key] = scratchWriteBytes;
                        }
                        else if (Array.IndexOf(readableMessages, commandType) >= 0)
                        {
                            key = map[commandType] + parameter.ToString();
                        }
                        else
                        {
                            key = null;
                        }
                        // Cleared in every default case, so one WriteScratch feeds at most one
                        // store command.
                        scratchWriteBytes = null;
                        break;
                }
                step++;
            }

            // A count mismatch means a page was written without a read-back, or the other way
            // round. It fails before any byte is compared.
            if (writtenPages.Count != readPages.Count) 
            {
                InterfaceEventNotifier.Error(String.Format(Resources.ConfigVerifyFail1, writtenPages.Count ,readPages.Count));
                return Status.VerificationError;
            }

            return VerifyConfiguration(sPrefix, writtenPages, readPages);
        }

        internal Status VerifyConfiguration(string sPrefix, Dictionary<string, byte[]> writtenPages, Dictionary<string, byte[]> readPages)
        {
            var doesntMatchExceptions = new Dictionary<string, List<int>>();
            // These keys follow the caller's naming, the read command's name followed by the page
            // number. Sensor config page 0 ignores bytes 0 to 3 and 27 to 31, which the monitor
            // writes itself, and RF config page 0 ignores byte 5.
            doesntMatchExceptions[Command.SenConfigToScratch.ToString() + "0"] = new List<int>(SEN_CONFIG_0_MONITOR_WRITABLE_BYTES);
            doesntMatchExceptions[Command.ReadRFConfig.ToString() + "0"] = new List<int>() { 5 };

            // Only written keys drive the loop, so an extra read-back key is not examined here.
            // The ArrayList overload catches that case through its count check.
            foreach (var key in writtenPages.Keys)
            {
                var written = writtenPages[key];
                if (!readPages.ContainsKey(key))
                {
                    // A written page with no read-back fails without a notifier message, unlike
                    // the checks below.
                    return Status.VerificationError;
                }

                var readback = readPages[key];
                // The length check runs before any byte comparison, so the index loop never reads
                // past the read-back.
                if (written.Length != readback.Length)
                {
                    InterfaceEventNotifier.Error(String.Format(Resources.ConfigVerityFail2, written.Length, key, readback.Length));
                    return Status.VerificationError;
                }

                // All mismatching indices of a page are collected into one error message. The
                // method stops at the first page that has differences, so later pages are not
                // reported.
                var doesntMatchIndices = new List<int>();
                for (int i = 0; i < written.Length; i++)
                {
                    if (!(doesntMatchExceptions.ContainsKey(key) && doesntMatchExceptions[key].IndexOf(i) >= 0) && written[i] != readback[i])
                    {
                        doesntMatchIndices.Add(i);
                    }
                }

                if (doesntMatchIndices.Count > 0)
                {
                    var dataStatus = "Key = " + key + ": ";
                    for (int i = 0; i < doesntMatchIndices.Count; i++)
                    {
                        dataStatus += "index = " + doesntMatchIndices[i] + ", written = " + written[doesntMatchIndices[i]] + ", read = " + readback[doesntMatchIndices[i]] + "\n";
                    }

                    InterfaceEventNotifier.Error(String.Format(Resources.ConfigVerifyFail3, dataStatus));
                    return Status.VerificationError;
                }
            }
            return Status.Success;
        }

        /// <summary>
        /// Verifies that the configuration was written to the device properly, done through comparing the stored configuration.
        /// </summary>
        /// <returns></returns>
        private Status VerifyConfiguration(string sPrefix, ArrayList commandList, TTRF2 device)
        {
            // The TTRF2 check does not parse the replies. It compares the device's current
            // MonitorConfiguration with the one Configure stored, and any field that differs gives
            // VerificationError.
            Status status = Status.Success;
            sPrefix += "VerifyConfiguration() ";

            MonitorConfiguration current = device.MonitorConfiguration;
            if (current.AlarmType != ttrf2MonitorConfiguration.AlarmType ||
                current.AppID != ttrf2MonitorConfiguration.AppID ||
                current.CusID != ttrf2MonitorConfiguration.CusID ||
                current.HighAlarmContinuousThreshold != ttrf2MonitorConfiguration.HighAlarmContinuousThreshold ||
                current.HighAlarmCumulativeThreshold != ttrf2MonitorConfiguration.HighAlarmCumulativeThreshold ||
                current.HighAlarmTemperature != ttrf2MonitorConfiguration.HighAlarmTemperature ||
                current.HighDegreeMinuteContinuousThreshold != ttrf2MonitorConfiguration.HighDegreeMinuteContinuousThreshold ||
                current.HighDegreeMinuteCumulativeThreshold != ttrf2MonitorConfiguration.HighDegreeMinuteCumulativeThreshold ||
                current.LowAlarmContinuousThreshold != ttrf2MonitorConfiguration.LowAlarmContinuousThreshold ||
                current.LowAlarmCumulativeThreshold != ttrf2MonitorConfiguration.LowAlarmCumulativeThreshold ||
                current.LowAlarmTemperature != ttrf2MonitorConfiguration.LowAlarmTemperature ||
                current.LowDegreeMinuteContinuousThreshold != ttrf2MonitorConfiguration.LowDegreeMinuteContinuousThreshold ||
                current.LowDegreeMinuteCumulativeThreshold != ttrf2MonitorConfiguration.LowDegreeMinuteCumulativeThreshold ||
                current.MinDeptTime != ttrf2MonitorConfiguration.MinDeptTime ||
                current.OriginatorNotes != ttrf2MonitorConfiguration.OriginatorNotes ||
                current.SamplingRate != ttrf2MonitorConfiguration.SamplingRate ||
                current.SerialNumber != ttrf2MonitorConfiguration.SerialNumber ||
                current.StartupDelayInterval != ttrf2MonitorConfiguration.StartupDelayInterval ||
                current.TripNumber != ttrf2MonitorConfiguration.TripNumber)
            {
                return Status.VerificationError;
            }
            return status;
        }

        /// <summary>
        /// Lock user configuration - Write 0x00 comparing SEN_Config written with SEN_Config read back
        /// </summary>
        /// <returns></returns>
        private Status LockUserConfiguration(string sPrefix, ref ArrayList oldCommandList, ref List<byte[]> results)
        {
            sPrefix += "LockUserConfiguration() ";

            // First the sensor page 0 that was written is found: the WriteScratch just before a
            // ScratchToSenConfig with page index {0,0}. The loop starts at 1 so that i - 1 is
            // valid, and it does not stop early, so the last such pair wins.
            byte[] writtenPage0 = null;
            for (int i = 1; i < oldCommandList.Count; i++)
            {
                var command = (Tuple<Command, byte[]>)oldCommandList[i];
                if (command.Item1 == Command.ScratchToSenConfig)
                {
                    if (command.Item2[0] == 0 && command.Item2[1] == 0)
                    {
                        var previousCommand = (Tuple<Command, byte[]>)oldCommandList[i - 1];
                        if (previousCommand.Item1 == Command.WriteScratch)
                        {
                            writtenPage0 = previousCommand.Item2;
                        }
                    }
                }
            }

            // Without a 32-byte page 0 write, no lock page can be built.
            if (writtenPage0 == null)
            {
                return Status.LockUserConfigurationFail;
            }

            if (writtenPage0.Length != 32)
            {
                return Status.LockUserConfigurationFail;
            }

            // create the packet we want to write
            byte[] senConfig0 = new byte[32];
            Array.Copy(writtenPage0, 0, senConfig0, 0, senConfig0.Length);

            // Next the page 0 read-back is found: a SenConfigToScratch {0,0} directly followed by
            // a ReadScratch whose reply exists and is longer than one byte. Any other command in
            // between resets the flag. Configure passes all replies but the last, so results can
            // be shorter than the command list, hence the count check.
            byte[] readBackPage0 = null;
            var senconfigReadBack = false;
            // get the read back from the results
            for (int i = 0; i < oldCommandList.Count; i++)
            {
                var command = (Tuple<Command, byte[]>)oldCommandList[i];
                if (command.Item1 == Command.SenConfigToScratch && command.Item2[0] == 0 && command.Item2[1] == 0)
                {
                    senconfigReadBack = true;
                }
                else if (command.Item1 == Command.ReadScratch && senconfigReadBack && results.Count > i && results[i].Length > 1)
                {
                    readBackPage0 = results[i].Skip(1).ToArray(); // [1]: the body of the packet
                    senconfigReadBack = false;
                }
                else
                {
                    senconfigReadBack = false;
                }
            }

            if (readBackPage0 == null)
            {
                return Status.LockUserConfigurationFail;
            }

            if (readBackPage0.Length != 32)
            {
                return Status.LockUserConfigurationFail;
            }

            // Bytes the monitor writes itself are taken from the read-back, so the lock write
            // leaves them as the device holds them.
            foreach (int index in SEN_CONFIG_0_MONITOR_WRITABLE_BYTES)
            {
                senConfig0[index] = readBackPage0[index];  // Copy Monitor Writable bytes from the read back sen0 page to the sen0 write back page
            }

            // Get the Sen0 page with CustomerResets set and cleared
            var referenceDevice = new TT4();
            // A reference TT4 builds page 0 twice, with CustomerResets 0xffff and with 0. Every
            // byte that differs between the two depends on CustomerResets, and those bytes are set
            // to 0 in the page to be written.
            referenceDevice.CustomerResets = 0xffff;
            var defaultSen0Page0 = referenceDevice.GetRennerexConfigPages()[0];
            referenceDevice.CustomerResets = 0;
            var nonDafaultSen0Page0 = referenceDevice.GetRennerexConfigPages()[0];
            // The bits that are different are the non-programmable bits
            for (int i = 0; i < defaultSen0Page0.Length; i++)
            {
                if (defaultSen0Page0[i] != nonDafaultSen0Page0[i])
                {
                    senConfig0[i] = 0;
                }
            }

            ArrayList commands = new ArrayList();
            // The lock batch writes the page, stores it as sensor page 0 and reads it back, so
            // VerifyConfiguration has a matching write and read for key SenConfigToScratch0.
            commands.Add(Tuple.Create(Command.WriteScratch, senConfig0));
            commands.Add(Tuple.Create(Command.ScratchToSenConfig, new byte[] { 0x00, 0x00 }));
            commands.Add(Tuple.Create(Command.SenConfigToScratch, new byte[] { 0x00, 0x00 }));
            commands.Add(Tuple.Create(Command.ReadScratch, new byte[] { 0x00 }));

            Status status = ExecuteSerialCommands(commands, null).Item1;

            // On success both lists are extended. Because the verification dictionaries are keyed,
            // this write and read-back of page 0 replace the earlier ones when VerifyConfiguration
            // walks the extended lists.
            if (serialCommunicator.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
            {
                oldCommandList.AddRange(commands);
                results.AddRange(serialCommunicator.Result);
                return Status.Success;
            }

            return Status.LockUserConfigurationFail;
        }

        private Status ReadSbrfLocations(byte nLocationTags, out byte[] response)
        {
            response = null;
            // With no location tags nothing is sent and response stays null, which ReadAll treats
            // as nothing to append.
            if (nLocationTags > 0)
            {
                // The parameter is {0, nLocationTags - 1}, so three tags send {0, 2}.
                var commandList = new ArrayList() { Tuple.Create<Command, byte[]>(Command.ReadRFLocations, new byte[]{0x00, (byte)(nLocationTags - 1)})};

                var serialCommunicator = this.serialCommunicator as SerialCommunicator;
                var status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands
                if (serialCommunicator.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                {
                    response = serialCommunicator.Result[0]; // We are only expecting a single result back, it contains all of the results
                    var serialResponse = ProcessPacket("ReadSbrfLocations() ", response);

                    if (!serialResponse.Item1)
                    {
                        return Status.InvalidPacketFormat;
                    }
                    if (!serialResponse.Item4)
                    {
                        return Status.ChecksumError;
                    }

                    response = serialResponse.Item3; // Get the raw bytes since this packet is jumbled
                }
                else
                {
                    return status;
                }
            }
            return Status.Success;
        }

        /// <summary>
        /// Reads one RF config page by number and returns the first 32 bytes of its body. Configure
        /// uses page 1 so it can keep the bytes of that page it does not replace.
        /// </summary>
        private Status ReadRFConfigPage(string sPrefix, uint nPage, out byte[] page)
        {
            sPrefix += "ReadRFConfigPage(): ";
            page = null;
            var commandList = new ArrayList() { Tuple.Create<Command, byte[]>(Command.ReadRFConfig, new byte[]{ (byte)nPage})};
            var serialCommunicator = this.serialCommunicator as SerialCommunicator;
            // If the batch fails, the converted communication error is returned and page stays
            // null.
            var status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands
            if (serialCommunicator.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
            {
                var response = serialCommunicator.Result[0]; // We are only expecting a single result back, it contains all of the results
                var readPacketInfo = ProcessPacket(sPrefix, response);

                if (!readPacketInfo.Item1)
                {
                    status = Status.InvalidPacketFormat;
                }
                else if (!readPacketInfo.Item4)
                {
                    status = Status.ChecksumError;
                }
                else
                {
                    page = new byte[32];
                    Array.Copy(readPacketInfo.Item3, page, page.Length); // Copy the result, really just to clean it up.
                    status = Status.Success;
                }
            }
            return status;
        }

        private Status CheckCrc16Support(string sPrefix, out Boolean supportsCrc)
        {
            sPrefix += "CheckCrc16Support(): ";
            supportsCrc = false;

            // One CrcRequest with a zero parameter is sent, and the Status of that batch is
            // returned.
            ArrayList commandList = new ArrayList() { Tuple.Create<Command, byte[]>(Command.CrcRequest, new byte[] { 0x00 }) };

            SerialCommunicator serialCommunicator = this.serialCommunicator as SerialCommunicator;
            var status = ExecuteSerialCommands(commandList, null).Item1 ; // Execute the commands

            CommunicationStatus cstatus = serialCommunicator.CommunicationStatus;
            return status;
        }

        /// <summary>
        /// Start or Stop the device
        /// </summary>
        private Status StartStopDevice(bool isStart)
        {
            string sPrefix = this.GetType().Name + ".StartStopDevice() " + this.ID + ": ";

            // Only serial interfaces can be started or stopped. Drive and unknown types get
            // OperationNotSupported.
            if (IsComObject)
            {
                // A TTRF2 read earlier through this interface goes to the RF path, which needs a
                // different communicator.
                if (attachedDevice is TTRF2)
                {
                    return StartStopRF(isStart);
                }

                Command cmd = isStart ? Command.Start : Command.Stop;
                // TTMini interfaces use their own start and stop command codes.
                if (this.InterfaceType == RennerexInterfaceType.TT_MINI || this.InterfaceType == RennerexInterfaceType.USB_TT_MINI_CABLE)
                {
                    cmd = isStart ? Command.TTMiniStart : Command.TTMiniStop;
                }

                // Send the command
                ArrayList commandList = new ArrayList() { Tuple.Create<Command, byte[]>(cmd, new byte[] { 0x00 }) };

                var serialCommunicator = this.serialCommunicator as SerialCommunicator;
                var status = ExecuteSerialCommands(commandList, null).Item1 ; // Execute the commands
                if (serialCommunicator.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                {
                    // The first byte of the single reply gives the monitor state: 0x01 sleeping,
                    // 0x02 in startup delay, 0x04 stopped. Any other value counts as success.
                    switch (serialCommunicator.Result[0][0])
                    {
                        case 0x01:
                            return Status.DeviceSleeping;
                        case 0x02:
                            return Status.DeviceInStartupDelay;
                        case 0x04:
                            return Status.DeviceStopped;
                        default:
                            return Status.Success;
                    }
                }
                else
                {
                    return status;
                }
            }
            return Status.OperationNotSupported;
        }

        private Status StartStopRF(bool isStart)
        {
            string sPrefix = String.Empty;
            Status status = Status.Success;
            // Starting sends SetTagRecord and stopping sends TTMiniClearDataPointer, the same pair
            // Configure uses to stop and restart TTRF2 recording.
            Command command = isStart ? Command.SetTagRecord : Command.TTMiniClearDataPointer;
            ArrayList commandList = new ArrayList() { Tuple.Create<Command, byte[]>(command, new byte[] { 0x00 }) };
            RF2SerialCommunicator rfCommunicator = this.serialCommunicator as RF2SerialCommunicator;

            // The current communicator cannot handle CRC16 check commands, so we are going to have to swap it out
            if (this.serialCommunicator is SerialCommunicator)
            {
                // The current communicator is disposed before the RF2 one opens. If the RF2
                // communicator fails to open, a new SerialCommunicator is put back, so later
                // serial calls still have a communicator.
                this.serialCommunicator.Dispose();
                rfCommunicator = new RF2SerialCommunicator(ID);
                if (rfCommunicator.CommunicationStatus != CommunicationStatus.ExecutionSuccessful)
                {
                    rfCommunicator.Dispose();
                    this.serialCommunicator = new SerialCommunicator(this.ID, this.InterfaceType);
                    return Status.TTRF2CommunicatorInitFailed;
                }
                this.serialCommunicator = rfCommunicator;
            }
            ExecuteSerialCommands(commandList, null); // Execute the commands
            if (rfCommunicator.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
            {
                // Replies other than sleeping, startup delay and stopped leave the result at
                // Success.
                switch ((MonitorResponse)rfCommunicator.Result[0])
                {
                    case MonitorResponse.Sleeping:
                        status = Status.DeviceSleeping;
                        break;
                    case MonitorResponse.StartupDelay:
                        status = Status.DeviceInStartupDelay;
                        break;
                    case MonitorResponse.Stopped:
                        status = Status.DeviceStopped;
                        break;
                    default:
                        //Ignore
                        break;
                }
            }
            else
            {
                // A failed RF batch is reported as OperationNotSupported rather than as a
                // converted communication error.
                status = Status.OperationNotSupported;
            }

            // Whatever the outcome of the batch, the RF2 communicator is disposed and a plain
            // SerialCommunicator of this interface type replaces it.
            this.serialCommunicator.Dispose();
            SerialCommunicator serialCommunicator = new SerialCommunicator(this.ID, this.InterfaceType);
            this.serialCommunicator = serialCommunicator;
            return status;
        }

        private bool AlterAbsMaCurrentTime(string sPrefix, byte[] statusBytes, List<byte> informationBytes)
        {
            sPrefix += "AlterAbsMaCurrentTime() ";

            try
            {
                // statusBytes is the raw ReadScratch reply including its leading byte, so index 9
                // is byte 8 of the status page. The four bytes replace positions 57 to 60 of the
                // monitor information, keeping its length. A reply too short for either range
                // throws inside the try and yields false.
                var currentTimeOnDuty = (new List<byte>(statusBytes)).GetRange(9, 4);
                informationBytes.RemoveRange(57, 4); // "current time on duty" positions in informationBytes
                informationBytes.InsertRange(57, currentTimeOnDuty);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private string GetCommandsDetail(ArrayList commandList)
        {
            // Formats a command list as a text table: numbered rows of command name, parameter
            // length and the parameter bytes in decimal.
            var sDetail = string.Format("\n{0,-25} / {1,-9} / {2}\n", "Command", "param len", "parameter");
            int count = 1;
            foreach (var command in commandList)
            {
                var commandPacket = ((Tuple<Command, byte[]>)command);
                string commandType = commandPacket.Item1.ToString();
                sDetail += string.Format("{0,-3}. {1,-25} / {2,-9} / ", count, commandType, commandPacket.Item2.Length);
                count++;
                foreach (var value in commandPacket.Item2)
                {
                    sDetail += value + " ";
                }

                // EEPROM rows also get (address, length). WriteEeprom takes its one-byte length
                // from index 2, and ReadEeprom a 16-bit length from indices 2 and 3, so a
                // WriteEeprom at 416 prints (416, 32).
                if (commandPacket.Item1 == Command.ReadEeprom || commandPacket.Item1 == Command.WriteEeprom)
                {
                    var address = commandPacket.Item2[0] | commandPacket.Item2[1] << 8;
                    int length = commandPacket.Item2[2]; // WriteEeprom
                    if (commandPacket.Item1 == Command.ReadEeprom)
                    {
                        length = commandPacket.Item2[2] | commandPacket.Item2[3] << 8;
                    }

                    sDetail += string.Format("({0}, {1})", address, length);
                }
                sDetail += "\n";
            }
            return sDetail;
        }

        private string GetResponseLengths(List<byte[]> result)
        {
            // Lists each reply length after a fixed label, for example "Result lengths = 33 33 5 "
            // for three replies.
            var responseLengths = "Result lengths = ";
            foreach (var response in result)
            {
                responseLengths += response.Length + " ";
            }
            return responseLengths;
        }

        private Tuple<Status, List<byte>> ExtractEepromContents(string sPrefix,
            AbstractTemptale device,
            ArrayList commandList,
            List<byte[]> comResult)
        {
            // Walks the command list in step with the replies and joins the useful bytes in
            // command order; the caller hands them to SetConfiguration or DownloadAll. Every
            // command needs a reply, but only ReadScratch, the packet reads and ReadGeoRadio add
            // bytes. Any malformed reply stops the walk with a null list and a failure Status.
            var results = new List<byte>(); // A list of Arrays of Bytes
            sPrefix += "ExtractEepromContents(): ";

            // numberOfPages and pageCountIndex keep a running two-byte total for ReadGeoRadio
            // data, stored ahead of that data.
            short numberOfPages = 0;
            int pageCountIndex = 0;
            // Check the integrity or our responses
            int commandIndex = 0;
            foreach (var commandObj in commandList)
            {
                var command = ((Tuple<Command, byte[]>)commandObj).Item1;

                byte[] result = commandIndex < comResult.Count ? comResult[commandIndex] : null;
                // A command without a reply at its position means the batch came back short, which
                // fails the whole extraction.
                if (result == null)
                {
                    return Tuple.Create<Status, List<byte>>(Status.UnknownCommunicationError, null);
                }
                switch (command)
                {
                    case Command.ReadScratch:

                        var previousCommand = (Tuple<Command, byte[]>)commandList[commandIndex - 1];

                        Command prevCommandType = previousCommand.Item1;
                        // For a multi-alarm device the status page is not used alone. The
                        // GetMonitorInfo reply, found anywhere in the list, becomes monitor
                        // information with its current time patched from this status reply, and it
                        // is appended right after the 32 status bytes.
                        if (device is AbstractMultiAlarm && prevCommandType == Command.StatusToScratch)
                        {
                            int index = 0;
                            for (; index < commandList.Count; index++)
                            {
                                if (((Tuple<Command, byte[]>)commandList[index]).Item1 == Command.GetMonitorInfo)
                                    break;
                            }

                            // A status read without a GetMonitorInfo command in the same list
                            // cannot be completed.
                            if (index < commandList.Count)
                            {
                                var monitorInfo = PrepareMonitorInformationBytes(sPrefix, comResult[index], result);
                                if (monitorInfo.Item1 != Status.Success)
                                {
                                    return Tuple.Create<Status, List<byte>>(monitorInfo.Item1, null);
                                }

                                results.AddRange(new List<byte>(result).GetRange(1, 32));
                                results.AddRange(monitorInfo.Item2);
                            }
                            else
                            {
                                return Tuple.Create<Status, List<byte>>(Status.UnknownCommunicationError, null);
                            }
                        }
                        else if (result.Length == 33 && result[0] == 0x00)
                        {
                            results.AddRange(new List<byte>(result).GetRange(1, 32));

                            // The padding follows the read of user info page index 2 (first
                            // parameter byte 0x02). Leaving out TTUltra mirrors GetUserInfoPages,
                            // which keeps all pages for TTUltra.
                            if (device is AbstractMultiAlarm && !(device is TTUltra) &&
                                prevCommandType == Command.UserInfoToScratch && previousCommand.Item2[0] == 0x02)
                            {
                                results.AddRange(new byte[32]); // Fill in the user info page that is not read
                            }
                        }
                        else
                        {
                            var errorString = String.Format(Resources.ReadScratchFail2, result.Length, commandIndex);
                            // The error names the reply length and the command position, plus the
                            // first reply byte when there is one.
                            if (result.Length != 0)
                            {
                                errorString = String.Format(Resources.ReadScratchFail3, result.Length, commandIndex, result[0]);
                            }

                            InterfaceEventNotifier.Error(errorString);
                            return Tuple.Create<Status, List<byte>>(Status.UnknownCommunicationError, null);
                        }
                        break;
                    case Command.TTMiniReadEeprom:
                    case Command.ReadCertificatePages:
                    case Command.ReadEeprom:
                    case Command.ExtendedDownload:
                    case Command.FastDownload:
                    case Command.ReadRFConfig:
                    case Command.FullDownload:
                        {
                            // These replies are framed packets, and the body after the 4-byte
                            // header is appended whole.
                            var packetInfoW = ProcessPacket(sPrefix, result);
                            if (!packetInfoW.Item1)
                            {
                                return Tuple.Create<Status, List<byte>>(Status.InvalidPacketFormat, null);
                            }
                            if (!packetInfoW.Item4)
                            {
                                return Tuple.Create<Status, List<byte>>(Status.ChecksumError, null);
                            }
                            results.AddRange(packetInfoW.Item3);
                        }
                        break;
                    case Command.ReadGeoRadio:
                        {
                            int resultIndex = 0;
                            do
                            {
                                // The reply splits into packets the same way VerifyConfiguration
                                // splits it: each spans its 24-bit length plus 5 bytes.
                                var packetLength = (result[resultIndex + 1] | (result[resultIndex + 2] << 8) | (result[resultIndex + 3] << 16));
                                var packet = result.Skip(resultIndex).Take(packetLength + 5).ToArray();
                                var packetInfoRW = ProcessPacket(sPrefix, packet);
                                resultIndex += packetLength + 5;
                                if (!packetInfoRW.Item1)
                                {
                                    return Tuple.Create<Status, List<byte>>(Status.InvalidPacketFormat, null);
                                }
                                if (!packetInfoRW.Item4)
                                {
                                    return Tuple.Create<Status, List<byte>>(Status.ChecksumError, null);
                                }
                                // Each packet adds its declared length minus 2 to the total, for
                                // the 2 leading body bytes that are dropped. The two-byte
                                // little-endian total goes in before the first packet's data and
                                // is updated in place after that. Two packets of length 34 give 32
                                // and then 64, so the total ends as 64, 0 ahead of the packet
                                // data.
                                numberOfPages += (short)(packetInfoRW.Item2 - 2);

                                if (pageCountIndex == 0)
                                {
                                    pageCountIndex = results.Count;
                                    results.AddRange(new byte[] { (byte)numberOfPages, (byte)(numberOfPages >> 8) });
                                }
                                else
                                {
                                    results[pageCountIndex] = (byte)numberOfPages;
                                    results[pageCountIndex + 1] = (byte)(numberOfPages >> 8);
                                }

                                results.AddRange(packetInfoRW.Item3.Skip(2).ToArray());

                            } while (resultIndex < result.Length);
                        }
                        break;
                }

                ++commandIndex;
            }
            return Tuple.Create(Status.Success, results);
        }
       
        /// <summary>
        /// Parses the framing shared by packet replies: byte 0, a 24-bit little-endian data length
        /// in bytes 1 to 3, data from byte 4 and a checksum byte at the end. It returns the format
        /// result, the declared length, the body and the checksum result. On a bad format the body
        /// is null and both flags are false.
        /// </summary>
        private Tuple<bool, int, byte[], bool> ProcessPacket(string sPrefix, byte[] packet)
        {
            sPrefix += " ProcessPacket() ";

            // Fewer than 5 bytes cannot hold the 4 header bytes and the checksum.
            if (packet.Length < 5)
            {
                return Tuple.Create<bool, int, byte[], bool>(false, 0, null, false);
            }

            int dataLength = packet[1] | packet[2] << 8 | packet[3] << 16;

            // The declared length must fit after the 4 header bytes.
            if (packet.Length < 4 + dataLength)
            {
                return Tuple.Create<bool, int, byte[], bool>(false, 0, null, false);
            }

            // checksum[0] is the 8-bit sum of every byte between byte 0 and the last byte, that
            // is, the length bytes and the data. checksum[1] sums only the data. In {0x00, 2, 0,
            // 0, 5, 6, 13} the sum 2+0+0+5+6 = 13 matches the last byte, so checksum[0] passes.
            var checksum = new byte[2];

            for (int i = 1; i < packet.Length - 1; ++i)
            {
                checksum[0] += packet[i];
            }

            for (int i = 4; i < packet.Length - 1; ++i)
            {
                checksum[1] += packet[i];
            }

            bool checksumValid = (packet[packet.Length - 1] == checksum[0]);

            if (!checksumValid)
            {
                // The data-only sum is accepted as a fallback only on these USB serial types.
                // Every other interface must match the full sum.
                if (InterfaceType == RennerexInterfaceType.USB_TT4MA_SERIAL ||
                    InterfaceType == RennerexInterfaceType.USB_VAXALERT_SERIAL ||
                    InterfaceType == RennerexInterfaceType.USB_TTGEO_SERIAL ||
                    InterfaceType == RennerexInterfaceType.USB_TTDIRECT_SERIAL ||
                    InterfaceType == RennerexInterfaceType.USB_TTULTRA_SERIAL)
                {
                    checksumValid = (packet[packet.Length - 1] == checksum[1]);
                }
            }

            // When the declared length plus 5 exceeds the packet, the body is cut one byte short
            // so that it stops before the last byte. A 10-byte packet declaring 6 passes the fit
            // check (4 + 6 = 10), but 5 + 6 = 11 > 10, so the body is bytes 4 to 8.
            int bodyLength = dataLength;
            if (5 + dataLength > packet.Length)
            {
                bodyLength = bodyLength - 1;
            }

            var body = new byte[bodyLength];
            Array.Copy(packet, 4, body, 0, bodyLength);

            return Tuple.Create(true, dataLength, body, checksumValid);
        }
        
        private Tuple<Status, List<byte>> PrepareMonitorInformationBytes(string sPrefix, byte[] informationBytes, byte[] statusBytes)
        {
            sPrefix += "PrepareMonitorInformationBytes() ";

            // Unpacks the GetMonitorInfo reply and patches the current time from the status reply
            // into it. A format, checksum or patch failure maps to InvalidPacketFormat,
            // ChecksumError or UnknownInterfaceError.
            var informationPacket = ProcessPacket(sPrefix, informationBytes);

            if (!informationPacket.Item1)
            {
                return Tuple.Create<Status, List<byte>>(Status.InvalidPacketFormat, null);
            }

            if (!informationPacket.Item4)
            {
                return Tuple.Create<Status, List<byte>>(Status.ChecksumError, null);
            }

            var preparedInformationBytes = new List<byte>(informationPacket.Item3);

            if (!AlterAbsMaCurrentTime(sPrefix, statusBytes, preparedInformationBytes))
            {
                return Tuple.Create<Status, List<byte>>(Status.UnknownInterfaceError, null);
            }

            return Tuple.Create(Status.Success, preparedInformationBytes);
        }

        /// <summary>
        /// TTMini Status bytes are a 6-byte array in order of Current Temperature (2bytes) and Current Time (4bytes)
        /// </summary>
        private List<byte> GetTTMiniStatusBytes(byte[] temperatureBytes, byte[] currentTimeBytes)
        {
            // Current Temperature is collected from 1 to 2 bytes of 1st packet body
            var statusBytes = (new List<byte>(temperatureBytes)).GetRange(1, 2).ToList(); // Current Temperature
            // Current Time can be recognized from 1 to 4 bytes of 2nd packet body
            statusBytes.AddRange((new List<byte>(currentTimeBytes)).GetRange(1, 4).ToList()); // Current Time
           
            // The temperature reply must have at least 3 bytes and the time reply at least 5, or
            // GetRange throws. ReadStatus checks for exactly 3 and 5 bytes before calling.
            return statusBytes;
        }
        
        private List<byte[]> GetUserInfoPages(Temptale temptale)
        {
            var userInfoPages = temptale.GetUserInfoPages();
            // Configure, UpdateConfiguration and GetReadConfigCommands all take user info pages
            // from this method, so the written and read page counts stay equal.
            if (!(temptale is TTUltra) && temptale is AbstractMultiAlarm)
            {
                userInfoPages = temptale.GetUserInfoPages().GetRange(0, temptale.GetUserInfoPages().Count - 1);
            }
            return userInfoPages;
        }

        private ArrayList GetTTMiniEepromWriteCommands(byte[] eepromContents, int nStartAddress)
        {
            // Splits data into TTMiniWriteEeprom commands of at most 8 bytes, each headed by
            // address low, address high, length low and length high. 20 bytes from address 0 give
            // writes of 8 bytes at 0, 8 at 8 and 4 at 16. Empty data gives an empty list.
            var commandList = new ArrayList();
            int pageOffset = 0;
            while (pageOffset < eepromContents.Length)
            {
                var commandPacket = new List<byte>();

                int nLength = (pageOffset + 8 < eepromContents.Length)? 8 : eepromContents.Length - pageOffset;
                commandPacket.Add((byte)(nStartAddress >> 0));
                commandPacket.Add((byte)(nStartAddress >> 8));
                commandPacket.Add((byte)(nLength >> 0));
                commandPacket.Add((byte)(nLength >> 8));
                commandPacket.AddRange(new List<byte>(eepromContents).GetRange(pageOffset, nLength));
                commandList.Add(Tuple.Create(Command.TTMiniWriteEeprom, commandPacket.ToArray()));

                // Increment to the next space
                nStartAddress += nLength;
                pageOffset += nLength;
            }
            return commandList;
        }

        /// <summary>
        /// Convert CommunicationStatus to Status.
        /// </summary>
        private Status ConvertCommunicationStatus(CommunicationStatus cstatus)
        {
            // ExecutionSuccessful and any unlisted value map to UnknownInterfaceError, so the
            // result means something only after a failure.
            switch (cstatus)
            {
                case CommunicationStatus.BaudRateError:
                    return Status.BaudRateError;
                case CommunicationStatus.InvalidResponse:
                    return Status.InvalidResponse;
                case CommunicationStatus.MonitorNotResponding:
                    return Status.MonitorNotResponding;
                case CommunicationStatus.MonitorUnknownCommand:
                    return Status.MonitorUnknownCommand;
                case CommunicationStatus.NoCommunication:
                    return Status.NoCommunication;
                case CommunicationStatus.CommandByteMismatch:
                    return Status.CommandByteMismatch;
                case CommunicationStatus.PasswordMismatch:
                    return Status.PasswordMismatch;
                case CommunicationStatus.UnknownException:
                    return Status.UnknownCommunicationError;
                default:
                    return Status.UnknownInterfaceError;
            }
        }
        #endregion

        #region Constructors / Destructors

        /// <summary>
        /// Creates a TemptaleInterface object and optionally prepares it for communications.
        /// </summary>
        /// <param name="sID">Identifier of the interface, normally the COM port name (e.g., "COM1") or the drive path.</param>
        /// <param name="sDeviceName">The directory or com port name.</param>
        /// <param name="infType">The interface type.</param>
        /// <param name="makeReady">If true, this will create the communicator for the port and
        /// attempt to synchronize with a connected Rennerex monitor.</param>
        /// <param name="interfacePnP">The plug and play interface descriptor.</param>
        public TemptaleInterface(string sID, string sDeviceName, RennerexInterfaceType infType, bool makeReady, ITemptaleInterfacePnP interfacePnP)
        {
            // With makeReady false no communicator is created, and IsReady stays false for serial
            // types.
            ID = sID;
            DeviceName = sDeviceName;
            InterfaceType = infType;
            InterfacePnP = interfacePnP;

            if (makeReady)
            {
                // TTMini interfaces get their own communicator type, but only the direct TT_MINI
                // type is woken with Detect, not the cable variant.
                if (infType == RennerexInterfaceType.TT_MINI || infType == RennerexInterfaceType.USB_TT_MINI_CABLE)
                {
                    serialCommunicator = new TTMiniCommunicator(sID, InterfaceType);
                    if (infType == RennerexInterfaceType.TT_MINI)
                    {
                        ((TTMiniCommunicator)serialCommunicator).Detect(); // This make sure the TTMini is awake by sending the Baud Rate command twice.
                    }
                }
                else if (IsComObject)
                {
                    // Drive and unknown types get no communicator.
                    serialCommunicator = new SerialCommunicator(ID, InterfaceType);
                }
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="TemptaleInterface"/> class.
        /// </summary>
        ~TemptaleInterface()
        {
            // Runs Dispose(false), which also disposes the communicator if it is still held.
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The field is cleared after disposal, so a second call does nothing.
            if (serialCommunicator != null)
            {
                serialCommunicator.Dispose();
                serialCommunicator = null;
            }
        }

        #endregion

        #region Serial Commands

        /// <summary>
        /// Public Method to Read Status of device
        /// </summary>
        /// <returns> Retruns a Status Enum </returns>
        public Status ReadStatus(AbstractTemptale device)
        {
            // attachedDevice is cleared at once and this method never sets it, so TryConfigure and
            // UpdateConfiguration need a fresh configuration read or download after any status
            // read.
            this.attachedDevice = null;
            string sPrefix = this.GetType().Name + ".ReadStatus() " + this.ID + ": ";
            string deviceType = device != null ? device.GetType().ToString() : "null";
            InterfaceEventNotifier.Information(String.Format(Resources.ReadStatusBegin, ID, InterfaceType, deviceType));
            // This stays null unless the serial path runs, and the finally block then logs N/A for
            // the communication status and error.
            AbstractSerialCommunicator snapInterface = null;
            try
            {
                object[] verifyResults = VerifyParameters(sPrefix, device);
                if (!(bool)verifyResults[0])
                {
                    return (Status)verifyResults[1];
                }

                // Only the TT4MA drive is refused here. Other drive types go on and end at
                // UnknownInterfaceError unless their descriptor supplies protocols.
                if (InterfaceType == RennerexInterfaceType.USB_TT4MA_DRIVE)
                {
                    return Status.OperationNotSupported; //Nothing to do here, status comes from file.
                }

                if (device is TTRF2)
                {
                    // We currently do not allow changing the status or settings of a TTRF2 without first reading it. Therefore, we will ignore any requests to read the status.
                    return Status.OperationNotSupported;
                }

                // A descriptor that supplies protocols takes over completely. If it lacks a status
                // protocol the call returns OperationNotSupported and never falls back to serial
                // commands.
                if (InterfacePnP is IProvidesProtocols)
                {
                    var protocolProvider = InterfacePnP as IProvidesProtocols;
                    var protocol = protocolProvider.GetProtocol(typeof (IReadStatusProtocol)) as IReadStatusProtocol;
                    if (protocol != null)
                    {
                        return protocol.ReadStatus(this, device);
                    }
                    return Status.OperationNotSupported;
                }

                if (IsComObject)
                {
                    ArrayList commandList = GetReadStatusCommands(device);
                    snapInterface = this.serialCommunicator as SerialCommunicator;
                    var status = ExecuteSerialCommands(commandList, null).Item1;
                    // Success is judged by the communicator's status rather than the returned
                    // Status. After a failed batch the converted error is returned.
                    if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                    {
                        if (device is IModularSerialMonitor)
                        {
                            (device as IModularSerialMonitor).ProcessStatusResponse(snapInterface.Result);
                            return status;
                        }
                        else if (device is AbstractMultiAlarm)
                        {
                            // Reply positions follow GetReadStatusCommands: [0] is the monitor
                            // information packet and [2] the status scratch reply. The status is
                            // stored without its leading byte, and nothing is stored when
                            // preparation fails.
                            var monitorInformationBytes = PrepareMonitorInformationBytes(sPrefix, snapInterface.Result[0], snapInterface.Result[2]);
                            if (monitorInformationBytes.Item1 == Status.Success)
                            {
                                (device as AbstractMultiAlarm).SetMonitorInformation(monitorInformationBytes.Item2.ToArray());
                                ((device as AbstractMultiAlarm) as Temptale).SetStatus(((new List<byte>(snapInterface.Result[2])).GetRange(1, snapInterface.Result[2].Length - 1)).ToArray());
                            }
                            return monitorInformationBytes.Item1;
                        }
                        else if (device is Temptale)
                        {
                            var temptale = device as Temptale;

                            // The scratch reply must be 33 bytes, one leading byte plus the page.
                            // Otherwise nothing is stored and the batch status is returned.
                            if (snapInterface.Result[1].Length == 33)
                            {
                                var scratchMemory = new byte[32];
                                Array.Copy(snapInterface.Result[1], 1, scratchMemory, 0, scratchMemory.Length);

                                temptale.SetStatus(scratchMemory);
                            }
                            else
                            {
                                return status;
                            }
                        }
                        else if (device is TTMini)
                        {
                            var ttmini = device as TTMini;

                            // A TTMini status is stored only when there are exactly three replies
                            // and the first two are 3 and 5 bytes long.
                            if (snapInterface.Result.Count == 3 && snapInterface.Result[0].Length == 3 && snapInterface.Result[1].Length == 5)
                            {
                                var statusBytes = GetTTMiniStatusBytes(snapInterface.Result[0], snapInterface.Result[1]);
                                ttmini.SetStatus(statusBytes.ToArray());
                            }
                            else
                            {
                                return status;
                            }
                        }
                        else
                        {
                            return status;
                        }
                        return Status.Success;
                    }
                    return status;
                }
                return Status.UnknownInterfaceError;
            }
            finally
            {
                InterfaceEventNotifier.Information(String.Format(
                    Resources.ReadStatusEnd, ID, InterfaceType, deviceType, snapInterface == null ? "N/A" : snapInterface.CommunicationStatus.ToString(),
                        snapInterface == null ? "N/A" : snapInterface.ErrorDescription));
            }
        }

        /// <summary>
        /// Public method to Read the Configuration of a device
        /// Config is read from the Serial Device and saved in the device object
        /// 
        /// </summary>
        /// <returns>Returns a Status Enum </returns>
        public Status ReadConfiguration(AbstractTemptale device)
        {
            this.attachedDevice = null;
            string sPrefix = this.GetType().Name + ".ReadConfiguration() " + this.ID + ": ";
            string deviceType = device != null ? device.GetType().ToString() : "null";
            InterfaceEventNotifier.Information(String.Format(Resources.ReadConfigBegin, ID, InterfaceType, deviceType));
            AbstractSerialCommunicator snapInterface = null;
            try
            {
                object[] verifyResults = VerifyParameters(sPrefix, device);
                if (!(bool)verifyResults[0])
                {
                    return (Status)verifyResults[1];
                }

                if (InterfaceType == RennerexInterfaceType.USB_TT4MA_DRIVE)
                {
                    return Status.OperationNotSupported; //Nothing to do here, config comes from file.
                }

                // The TTRF2 path always ends with a new SerialCommunicator in place, both when the
                // RF2 communicator fails to open and after the batch.
                if (device is TTRF2)
                {
                    // For now we have to overwrite the current communication object with a special one, this isn't pretty.
                    var readCommands = GetReadConfigCommands(device, true);
                    serialCommunicator.Dispose();
                    RF2SerialCommunicator rfCommunicator = new RF2SerialCommunicator(ID);
                    if (rfCommunicator.CommunicationStatus != CommunicationStatus.ExecutionSuccessful)
                    {
                        rfCommunicator.Dispose();
                        this.serialCommunicator = new SerialCommunicator(this.ID, this.InterfaceType);
                        return Status.TTRF2CommunicatorInitFailed;
                    }
                    this.serialCommunicator = rfCommunicator;

                    Status status = ExecuteSerialCommands(readCommands, null).Item1; // Execute the commands
                    // attachedDevice is set only when the RF batch succeeds, and the raw replies
                    // go to the device unparsed.
                    if (rfCommunicator.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                    {
                        (device as TTRF2).SetConfiguration(rfCommunicator.Result);
                        this.attachedDevice = device;
                        status = Status.Success;
                    }
                    
                    rfCommunicator.Dispose();
                    this.serialCommunicator = new SerialCommunicator(this.ID, this.InterfaceType);
                    return status;
                }

                if (InterfacePnP is IProvidesProtocols)
                {
                    var protocolProvider = InterfacePnP as IProvidesProtocols;
                    var protocol = protocolProvider.GetProtocol(typeof(IReadConfigureProtocol)) as IReadConfigureProtocol;
                    if (protocol != null)
                    {
                        // A protocol read that succeeds also records the device for later
                        // TryConfigure and UpdateConfiguration calls.
                        Status readStatus = protocol.ReadConfigure(this, device);
                        if (readStatus == Status.Success)
                            this.attachedDevice = device;
                        return readStatus;
                    }
                    return Status.OperationNotSupported;
                }

                if (IsComObject)
                {
                    ArrayList commandList = GetReadConfigCommands(device, true);
                    Status status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands
                    snapInterface = this.serialCommunicator as SerialCommunicator;
                    if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                    {
                        // Modular devices parse their own raw replies. Other devices go through
                        // ExtractEepromContents, whose joined bytes follow the order of
                        // GetReadConfigCommands.
                        if (device is IModularSerialMonitor)
                        {
                            (device as IModularSerialMonitor).ProcessReadConfigResponse(snapInterface.Result);
                            this.attachedDevice = device;
                            return Status.Success;
                        }
                        else
                        {
                            Tuple<Status, List<byte>> readResult = ExtractEepromContents(sPrefix, device, commandList, snapInterface.Result);
                            List<byte> results = readResult.Item2;
                            if (results != null)
                            {
                                device.SetConfiguration(results.ToArray());
                                this.attachedDevice = device;
                                return Status.Success;
                            }
                            else
                            {
                                return readResult.Item1;
                            }
                        }
                    }
                    return status;
                }
                return Status.UnknownInterfaceError;
            }
            finally
            {
                InterfaceEventNotifier.Information(String.Format(
                    Resources.ReadConfigEnd, ID, InterfaceType, deviceType, snapInterface == null ? "N/A" : snapInterface.CommunicationStatus.ToString(),
                        snapInterface == null ? "N/A" : snapInterface.ErrorDescription));
            }
        }        

        /// <summary>
        /// Guesses the connected device.
        /// </summary>
        /// <returns>A tuple containing the Status, and potentially a device instance if it successfully detected what device might be on the end of the connection.</returns>
        public Tuple<Status, AbstractTemptale> GuessConnectedDevice()
        {
            // Chooses a device object from the interface type, probing the monitor for some types,
            // and returns it unread along with a Status. attachedDevice is cleared, so configuring
            // needs a read of the returned device first.
            this.attachedDevice = null;
            string sPrefix = this.GetType().Name + " ";
            InterfaceEventNotifier.Information(String.Format(Resources.GuessDeviceBegin, ID, InterfaceType));
            AbstractTemptale device = null;
            Status status = Status.UnknownInterfaceError;
            switch (this.InterfaceType)
            {
                case RennerexInterfaceType.USB_RENNEREX_RF_CABLE:
                    // First, try to read the status through the scratch area
                    ArrayList commandList = new ArrayList();
                    // If a scratch status read answers with at least two replies, the monitor
                    // takes scratch commands. The same two commands are then sent again with
                    // ReadRFConfig added. If that also succeeds the monitor is taken as an SBRF,
                    // otherwise as a TT4, with Success forced.
                    commandList.Add(Tuple.Create<Command, byte[]>(Command.StatusToScratch, new byte[] { 0x00 }));
                    commandList.Add(Tuple.Create<Command, byte[]>(Command.ReadScratch, new byte[] { 0x00 }));
                    status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands
                    if (status == Status.Success && serialCommunicator.Result.Count >= 2)
                    {
                        commandList.Add(Tuple.Create<Command, byte[]>(Command.ReadRFConfig, new byte[] { 0x00 }));
                        status = ExecuteSerialCommands(commandList, null).Item1; // See if it returns something like an RF Tag configuration.
                        if (status == Status.Success && serialCommunicator.Result.Count >= 2)
                        {
                            device = new SBRF();
                        }
                        else
                        {
                            status = Status.Success;
                            device = new TT4();
                        }
                    }
                    else
                    {
                        // When the scratch read fails, the port is tried as a TTRF2 with an RF2
                        // communicator and ExtendedDownload. On success that RF2 communicator
                        // stays in serialCommunicator. On a failed download a plain
                        // SerialCommunicator is put back and no device is returned.
                        try
                        { // See if it responds as a TTRF2
                            device = new TTRF2();
                            commandList = new  ArrayList();
                            commandList.Add(Tuple.Create<Command, byte[]>(Command.ExtendedDownload, new byte[] { 0x00 }));
                            this.serialCommunicator.Dispose();
                            RF2SerialCommunicator rfCommunicator = new RF2SerialCommunicator(ID);
                            if(rfCommunicator.CommunicationStatus != CommunicationStatus.ExecutionSuccessful)
                            {
                                device = null;
                            }
                            this.serialCommunicator = rfCommunicator;

                            Status extendedDownloadResult = ExecuteSerialCommands(commandList, null).Item1;
                            if(extendedDownloadResult != Status.Success)
                            {
                                this.serialCommunicator.Dispose();
                                this.serialCommunicator = new SerialCommunicator(this.ID, this.InterfaceType);
                                device = null;
                            }
                            status = extendedDownloadResult;
                        }
                        catch (Exception)
                        {
                            device = null;
                        }
                    }
                    break;
                case RennerexInterfaceType.USB_TT4:
                    device = new TT4USB();
                    status = Status.Success;
                    break;
                case RennerexInterfaceType.USB_TT4MA_SERIAL:
                    var testDevice = new TT4MA();
                    // A status read into a throwaway TT4MA supplies the firmware version, and 56
                    // or above gives TT4MAEx. A failed read returns its Status with no device.
                    status = ReadStatus(testDevice);
                    if (status != Status.Success)
                    {
                        InterfaceEventNotifier.Error(String.Format(Resources.UsbTT4MAFirmware, status.ToString()));
                    }
                    else
                    {
                        var monitorInformation = (testDevice as AbstractMultiAlarm).Information;
                        if (monitorInformation.FirmwareVersion >= 56)
                        {
                            device = new TT4MAEx();
                        }
                        else
                        {
                            device = new TT4MA();
                        }
                    }
                    break;
                case RennerexInterfaceType.USB_TT4MA_DRIVE: //Unlike monitor directly attached to a PC, the status file will not permit us to discern TT4MA from TT4MAEx.
                    // The first file GetFiles returns is decrypted and parsed as XML. A Shipment
                    // element under the root selects TT4MAEx, and its absence selects TT4MA.
                    var ttvs = Directory.GetFiles(this.ID + @"\", "*.ttv");
                    if (ttvs.Length > 0)
                    {
                        var reader = TtxTtvParser.GetDecryptedString(ttvs[0]);
                        XDocument xdoc = XDocument.Parse(reader);
                        var shipmentInfo = xdoc.Root.Element("Shipment");
                        if (shipmentInfo == null)
                        {
                            device = new TT4MA();
                        }
                        else
                        {
                            device = new TT4MAEx();
                        }
                        status = Status.Success;
                    }
                    else
                    {
                        status = Status.FileNotFound;
                    }
                    break;
                case RennerexInterfaceType.TT_MINI:
                case RennerexInterfaceType.USB_TT_MINI_CABLE:
                    device = new TTMini();
                    status = Status.Success;
                    break;
                case RennerexInterfaceType.USB_VAXALERT_SERIAL:
                case RennerexInterfaceType.USB_VAXALERT_DRIVE:
                    device = new VaxAlertMA();
                    status = Status.Success;
                    break;
                case RennerexInterfaceType.USB_TTDIRECT_DRIVE:
                case RennerexInterfaceType.USB_TTDIRECT_SERIAL:
                    device = new TTDirect();
                    status = Status.Success;
                    break;
                case RennerexInterfaceType.USB_TTGEO_SERIAL:
                case RennerexInterfaceType.USB_TTGEO_DRIVE:
                    device = new TTGeo();
                    status = Status.Success;
                    break;
                case RennerexInterfaceType.USB_TTULTRA_DRIVE:
                case RennerexInterfaceType.USB_TTULTRA_SERIAL:
                    device = new TTUltra();
                    status = Status.Success;
                    break;
                case RennerexInterfaceType.USB_TTGEOHAWK_SERIAL:
                case RennerexInterfaceType.USB_TTGEOHAWK_DATA_DRIVE:
                case RennerexInterfaceType.USB_TTGEOHAWK_FIRMWARE_DRIVE:
                    device = new TTGeoHawk();
                    status = Status.Success;
                    break;
                default:
                    // Other serial types first ask the communicator for a protocol. A known
                    // protocol yields a monitor from MonitorDetector, whose command table replaces
                    // the communicator's, and the break leaves the switch with that device.
                    var snapInterface = this.serialCommunicator as SerialCommunicator;
                    bool hasComError = false;
                    try
                    {
                        snapInterface.PingForProtocol();
                        if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                        {
                            var protocolMonitor = MonitorDetector.Instance.BuildNewMonitorWithProtocol(snapInterface.Protocol);
                            if (protocolMonitor != null)
                            {
                                snapInterface.ReplaceCommandTable(protocolMonitor.GetCommandTable());
                                device = protocolMonitor as AbstractTemptale;
                                status = Status.Success;
                                break;
                            }
                        }
                    }
                    catch (InterfaceException)
                    {
                        // A communication error during the ping stops probing, and the converted
                        // error is returned with no device.
                        status = ConvertCommunicationStatus(serialCommunicator.CommunicationStatus);
                        hasComError = true;
                    }

                    if (device == null && !hasComError)
                    {
                        // At this point, we now can assume we have a non-true device port
                        commandList = new ArrayList();
                        // Otherwise sensor config page 0 is read. Result[1] is the ReadScratch
                        // reply, so its bytes 1 and 2 are page bytes 0 and 1, read little-endian.
                        // A value of 5 selects TT4MA. Otherwise bit 0x80 of reply byte 19 (page
                        // byte 18) selects TT4Plus, and anything else gives TT4.
                        AppendReadScratchCommands(commandList, Command.SenConfigToScratch, 1);
                        status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands
                        if (snapInterface.Result.Count >= 2)
                        {
                            var sampleRateTest = (ushort)(snapInterface.Result[1][1] | (snapInterface.Result[1][2] << 8));
                            if (sampleRateTest == 5)
                            {
                                device = new TT4MA();
                            }
                            else if ((snapInterface.Result[1][19] & 0x80) != 0)
                            {
                                device = new TT4Plus();
                            }
                            else
                            {
                                device = new TT4();
                            }
                        }
                    }
                    break;
            }
            InterfaceEventNotifier.Information(String.Format(
                Resources.GuessDeviceEnd, ID, InterfaceType, device == null ? "null" : device.GetType().ToString()));
            return Tuple.Create(status, device);
        }

        /// <summary>
        /// Public method to read all data from a device
        /// </summary>
        /// <returns> a Status enum </returns>
        public Status ReadAll(AbstractTemptale device)
        {
            // attachedDevice is cleared at once. Only the generic serial path sets it again, after
            // a successful download.
            attachedDevice = null;
            string sPrefix = this.GetType().Name + ".ReadAll() " + this.ID + ": ";
            string deviceType = device != null ? device.GetType().ToString() : "null";
            InterfaceEventNotifier.Information(String.Format(Resources.ReadAllBegin, ID, InterfaceType, deviceType));
            AbstractSerialCommunicator snapInterface = null;
            try
            {
                object[] verifyResults = VerifyParameters(sPrefix, device);
                if (!(bool)verifyResults[0])
                {
                    return (Status)verifyResults[1];
                }

                // With protocols, a download protocol must exist before anything runs.
                // Configuration and status protocols run first when present, and the first failure
                // is returned without downloading.
                if (InterfacePnP is IProvidesProtocols)
                {
                    var protocolProvider = InterfacePnP as IProvidesProtocols;
                    var downloadProtocol = protocolProvider.GetProtocol(typeof(IDownloadProtocol)) as IDownloadProtocol;
                    if (downloadProtocol == null)
                    {
                        return Status.OperationNotSupported;
                    }

                    var configProtocol = protocolProvider.GetProtocol(typeof (IReadConfigureProtocol)) as IReadConfigureProtocol;
                    if (configProtocol != null)
                    {
                        var configResult = configProtocol.ReadConfigure(this, device);
                        if (configResult != Status.Success)
                        {
                            return configResult;
                        }
                    }

                    var statusProtocol = protocolProvider.GetProtocol(typeof(IReadStatusProtocol)) as IReadStatusProtocol;
                    if (statusProtocol != null)
                    {
                        var statusResult = statusProtocol.ReadStatus(this, device);
                        if (statusResult != Status.Success)
                        {
                            return statusResult;
                        }
                    }

                    var downloadResult = downloadProtocol.Download(this, device);
                    return downloadResult;
                }

                if (device is TTMini)
                {
                    // Status and configuration reads go in one batch. Replies 0 and 1 are the
                    // status, and ExtractEepromContents takes only the TTMiniReadEeprom body from
                    // the combined list.
                    var commandList = GetReadStatusCommands(device);
                    commandList.AddRange(GetReadConfigCommands(device, true));

                    snapInterface = this.serialCommunicator as SerialCommunicator;
                    var status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands
                    if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                    {
                        var ttmini = device as TTMini;

                        // Concat response to status data part which presents Current temperature and Current time
                        ttmini.SetStatus(GetTTMiniStatusBytes(snapInterface.Result[0], snapInterface.Result[1]).ToArray());

                        Tuple<Status, List<byte>> readResult = ExtractEepromContents(sPrefix, device, commandList, snapInterface.Result);
                        List<byte> results = readResult.Item2;
                        if (results != null)
                        {
                            device.SetConfiguration(results.ToArray());

                            // A stopped TTMini has no data to download, so the download is skipped.
                            if (device.CommandByte == AbstractTemptale.State.STOPPED)
                            {
                                var NoNeedtoSendDownloadHederCommand = Status.DeviceSleeping;
                                status = NoNeedtoSendDownloadHederCommand;
                                return NoNeedtoSendDownloadHederCommand;
                            }

                            // Determine how many eeprom "registers" we have to read.
                            int registers = ttmini.NumberOfDataBytes;
                            if ((((uint)registers * 8) % 12) != 0)
                            {
                                registers += 1;
                            }
                            // The layout is address low, address high, count low, count high, so
                            // only the low 16 bits of the count are sent.
                            var parameter = new byte[] { 0x90, 0x08, (byte)registers, (byte)(registers >> 8) };


                            // The same list is reused for the second batch, which holds only the
                            // data read.
                            commandList.Clear();
                            commandList.Add(Tuple.Create(Command.TTMiniReadEeprom, parameter));
                            status = ExecuteSerialCommands(commandList, null).Item1;
                            if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                            {
                                var serialResponse = ProcessPacket(sPrefix, snapInterface.Result[0]);

                                if (!serialResponse.Item1)
                                {
                                    return Status.InvalidPacketFormat;
                                }
                                if (!serialResponse.Item4)
                                {
                                    return Status.ChecksumError;
                                }
                                device.DownloadAll(serialResponse.Item3); // We can not use 'ExtractEepromContents' because TTMini response does not match the pattern
                                device.ReadTime = System.DateTime.Now;
                                return Status.Success;
                            }
                            return status;
                        }
                        return readResult.Item1; // The status the comes with null readResult
                    }
                    return status;
                }
                else if (device is TTRF2 && InterfaceType == RennerexInterfaceType.USB_RENNEREX_RF_CABLE)
                {
                    var commandList = GetReadAllCommands(device as Temptale);

                    this.serialCommunicator.Dispose();
                    RF2SerialCommunicator rfCommunicator = new RF2SerialCommunicator(this.ID);
                    if (rfCommunicator.CommunicationStatus != CommunicationStatus.ExecutionSuccessful)
                    {
                        rfCommunicator.Dispose();
                        this.serialCommunicator = new SerialCommunicator(this.ID, this.InterfaceType);
                        return Status.TTRF2CommunicatorInitFailed;
                    }
                    this.serialCommunicator = rfCommunicator;

                    Status status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands
                    if (rfCommunicator.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                    {
                        (device as TTRF2).DownloadAll(rfCommunicator.Result);
                        status = Status.Success;
                    }
                    // Whatever the outcome, the RF2 communicator is disposed and a plain
                    // SerialCommunicator is put back.
                    rfCommunicator.Dispose();
                    this.serialCommunicator = new SerialCommunicator(this.ID, this.InterfaceType);
                    return status;
                }
                else if (IsComObject)
                {
                    ArrayList commandList = new ArrayList();

                    if (device is IModularSerialMonitor)
                    {
                        // A modular device supplies its own download commands, and any exception
                        // while it parses the replies becomes InvalidResponse.
                        var commands = (device as IModularSerialMonitor).GetDataDownloadCommands();
                        AddModularCommandsToCommandList(commands, commandList);
                    }
                    else commandList = GetReadAllCommands(device as Temptale);
                   
                    Status status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands
                    snapInterface = this.serialCommunicator as SerialCommunicator;
                    if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                    {
                        if (device is IModularSerialMonitor)
                        {
                            try
                            {
                                (device as IModularSerialMonitor).ProcessDataDownloadResponse(snapInterface.Result);
                                return Status.Success;
                            }
                            catch (Exception)
                            {
                                return Status.InvalidResponse;
                            }
                        }
                        else
                        {
                            Tuple<Status, List<byte>> readResult = ExtractEepromContents(sPrefix, device, commandList, snapInterface.Result);
                            List<byte> results = readResult.Item2;
                            if (results != null)
                            {
                                // SBRF location tags are read in a second batch. The tag count is
                                // byte 4 of the extracted contents, and the tag bytes are appended
                                // after the download so that DownloadAll receives them at the end.
                                if (device is SBRF)
                                {
                                    // We have to read in the paged SBRF location tags
                                    byte[] locationTagsBytes = null;
                                    Status sbrfStatus = ReadSbrfLocations(results[4], out locationTagsBytes);
                                    if (sbrfStatus != Status.Success)
                                    {
                                        return sbrfStatus;
                                    }
                                    if (locationTagsBytes != null)
                                    {
                                        results.AddRange(locationTagsBytes);
                                    }
                                }
                                device.DownloadAll(results.ToArray());
                                device.ReadTime = System.DateTime.Now;
                                attachedDevice = device;
                                return Status.Success;
                            }
                            return readResult.Item1;
                        }
                    }
                    return status;
                }
                else if (InterfaceType == RennerexInterfaceType.USB_TT4MA_DRIVE ||
                         InterfaceType == RennerexInterfaceType.USB_VAXALERT_DRIVE ||
                         InterfaceType == RennerexInterfaceType.USB_TTGEO_DRIVE)
                {
                    // A .ttv file is read only for these three drive types, using the first file
                    // GetFiles returns. ReadTime is set on success, and attachedDevice is not set
                    // on this path.
                    var ttvFiles = Directory.GetFiles(this.ID + @"\", "*.ttv");
                    if (ttvFiles.Length > 0)
                    {
                        var parseResult = TtxTtvParser.Read(ttvFiles[0], device);
                        if (!parseResult.Item1)
                        {
                            return Status.DriveAccessError;
                        }
                        device.ReadTime = System.DateTime.Now;
                    }
                    else
                    {
                        return Status.FileNotFound;
                    }
                    return Status.Success;
                }
                return Status.UnknownInterfaceError;
            }
            finally
            {
                InterfaceEventNotifier.Information(String.Format(
                    Resources.ReadAllEnd, ID, InterfaceType, deviceType, snapInterface == null ? "N/A" : snapInterface.CommunicationStatus.ToString(),
                        snapInterface == null ? "N/A" : snapInterface.ErrorDescription));
            }
        }

        /// <summary>
        /// Public method to write the configuration to a device.
        /// </summary>
        /// <returns>returns a Status Enum</returns>
        internal Status Configure(AbstractTemptale device, DeviceProgramType? programType, Dictionary<string, string> configProperties = null)
        {
            string sPrefix = this.GetType().Name + ".Configure() " + this.ID + ": ";
            string deviceType = device != null ? device.GetType().ToString() : "null";
            InterfaceEventNotifier.Information(String.Format(Resources.WriteConfigBegin, ID, InterfaceType, deviceType));
            AbstractSerialCommunicator snapInterface = null;
            // Protocols and modular devices always receive a dictionary, empty when the caller
            // passed none.
            if (configProperties == null)
            {
                configProperties = new Dictionary<string, string>();
            }
            try
            {
                object[] verifyResults = VerifyParameters(sPrefix, device);
                if (!(bool)verifyResults[0])
                {
                    return (Status)verifyResults[1];
                }

                if (this.InterfaceType == RennerexInterfaceType.USB_TT4MA_DRIVE)
                {
                    return Status.OperationNotSupported;
                }

                if (InterfacePnP is IProvidesProtocols)
                {
                    var protocolProvider = InterfacePnP as IProvidesProtocols;
                    var protocol = protocolProvider.GetProtocol(typeof (IConfigureProtocol)) as IConfigureProtocol;
                    if (protocol != null)
                    {
                        return protocol.Configure(this, device, programType, configProperties);
                    }
                    return Status.OperationNotSupported;
                }

                // For non-modular devices the program type sets CustomerResets before any page is
                // built. SingleUse writes 1, and any other type writes its enum value.
                if (programType.HasValue && !(device is IModularSerialMonitor))
                {
                    var resolvedProgramType = programType.Value;
                    if (resolvedProgramType == DeviceProgramType.SingleUse)
                    {
                        device.CustomerResets = 1;
                    }
                    else
                    {
                        device.CustomerResets = (ushort)resolvedProgramType;
                    }
                }

                // Runs for every device, modular ones included, before any command is built.
                device.InitializeForConfiguration();

                if (this.IsComObject)
                {
                    var commandList = new ArrayList();
                    if (device is IModularSerialMonitor)
                    {
                        var commands = (device as IModularSerialMonitor).GetConfigureCommands();
                        AddModularCommandsToCommandList(commands, commandList);
                    }
                    else
                    {
                        if (device is TTRF2)
                        {
                            // The configuration is stored for the TTRF2 verification overload and
                            // serialized with BinaryFormatter as the SetTagConfig payload. The
                            // maximum data length is serialized the same way as the TTMiniStart
                            // payload.
                            ttrf2MonitorConfiguration = (device as TTRF2).MonitorConfiguration;
                            BinaryFormatter formatter = new BinaryFormatter();
                            byte[] confBytes;
                            using (MemoryStream memStream = new MemoryStream())
                            {
                                formatter.Serialize(memStream, (device as TTRF2).MonitorConfiguration);
                                confBytes = memStream.ToArray();
                            }
                            commandList.Add(Tuple.Create(Command.ExtendedDownload, new byte[0]));
                        
                            commandList.Add(Tuple.Create(Command.TTMiniClearDataPointer, new byte[0])); // This will stop the tag from recording
                            commandList.Add(Tuple.Create(Command.SetTagConfig, confBytes));

                            using (MemoryStream memStream = new MemoryStream())
                            {
                                formatter.Serialize(memStream, (device as TTRF2)._maxDataLength);
                                confBytes = memStream.ToArray();
                            }
                            
                            commandList.Add(Tuple.Create(Command.TTMiniStart, confBytes));
                            commandList.Add(Tuple.Create(Command.SetTagRecord, new byte[0])); // Let the TTRF2 start recording
                        
                            // The current communicator cannot handle CRC16 check commands, so we are going to have to swap it out
                            if (this.serialCommunicator is SerialCommunicator)
                            {
                                this.serialCommunicator.Dispose();
                                RF2SerialCommunicator newCommunicator = new RF2SerialCommunicator(this.ID);
                                if (newCommunicator.CommunicationStatus != CommunicationStatus.ExecutionSuccessful)
                                {
                                    return Status.TTRF2CommunicatorInitFailed;
                                }
                                this.serialCommunicator = newCommunicator;
                            }
                            // snapInterface keeps the RF2 communicator, so the status check after
                            // the batch reads its state even after the field has been replaced.
                            snapInterface = this.serialCommunicator;
                        }
                        else if (device is Temptale)
                        {
                            var temptale = device as Temptale;

                            // Pages go out in this order: sensor config, user config, user info,
                            // then the multi-alarm alarm and password pages and EEPROM regions.
                            // GetReadConfigCommands builds the read-back of each with the same
                            // page counts and addresses.
                            AppendWriteScratchCommands(commandList, Command.ScratchToSenConfig, temptale.GetRennerexConfigPages());
                            AppendWriteScratchCommands(commandList, Command.ScratchToUserConfig, temptale.GetUserConfigPages());
                            var userInfoPages = GetUserInfoPages(temptale);
                            AppendWriteScratchCommands(commandList, Command.ScratchToUserInfo, userInfoPages);

                            if (device is AbstractMultiAlarm)
                            {
                                var multiAlarm = device as AbstractMultiAlarm;
                                // write the alarms
                                AppendWriteScratchCommands(commandList, Command.ScratchToAlarmConfig, multiAlarm.GetAlarmConfigPages());
                                AppendWriteScratchCommands(commandList, Command.ScratchToPasswordConfig, multiAlarm.GetPasswordConfigPages());
                                // Only the first programmer name page is written at 416, matching
                                // the single 32-byte read at that address.
                                AppendWriteEepromCommand(commandList, 416, multiAlarm.GetProgrammerNamePages()[0]);
                                if (device is VaxAlertMA)
                                {
                                    commandList.AddRange(GenerateWriteEepromCommands(63808, (device as VaxAlertMA).GetAlarmEventPages())); //63808 - 0xf940
                                }
                                if (device is TT4MAEx)
                                {
                                    commandList.AddRange(GenerateWriteEepromCommands(63936, (device as TT4MAEx).GetLabelInfoPages())); //63936 - 0xf9c0
                                }
                                if (device is TTGeo)
                                {
                                    commandList.AddRange(GenerateWriteEepromCommands(16768, (device as TTGeo).GetTTGeoConfigPages())); //16768 - 0x4180
                                }
                            }
                            else if (device is SBRF)
                            {
                                byte[] page;
                                // RF config page 1 is read from the device first, and only its
                                // bytes 21 to 28 are replaced from the new configuration, while
                                // page 0 is written whole. If that read fails, nothing is written.
                                Status readStatus = ReadRFConfigPage(sPrefix, 1, out page);
                                if (readStatus != Status.Success)
                                {
                                    return readStatus;
                                }

                                var sbrf = device as SBRF;
                                Array.Copy(sbrf.GetRFConfigPages()[1], 21, page, 21, 8);

                                // Write the configed pages to the monitor
                                commandList.Add(Tuple.Create(Command.WriteScratch, sbrf.GetRFConfigPages()[0])); // Page 0 Write to Scratch
                                commandList.Add(Tuple.Create(Command.ScratchToRFConfig, new byte[1])); // Page 0 Scratch to Config

                                commandList.Add(Tuple.Create(Command.WriteScratch, page)); // modified page 1 to Scratch
                                commandList.Add(Tuple.Create(Command.ScratchToRFConfig, new byte[1] { 1 })); // Modified page 1 Scratch to Config
                            }

                            // Clear LOG
                            commandList.Add(Tuple.Create(Command.ClearDataPointer, new byte[1]));
                            commandList.Add(Tuple.Create(Command.Initialize, new byte[1]));
                            // SetClock
                            uint currentTime = Utilities.CurrentUtcToSeconds();
                            // The clock goes out as four little-endian bytes of the seconds value,
                            // so 0x12345678 is sent as 0x78, 0x56, 0x34, 0x12.
                            byte[] timeBytes = new byte[4] { (byte)(currentTime), (byte)(currentTime >> 8), (byte)(currentTime >> 16), (byte)(currentTime >> 24) };
                            commandList.Add(Tuple.Create(Command.SetClock, timeBytes));
                        }
                        else if (device is TTMini)
                        {
                            var ttmini = device as TTMini;

                            // SenConfig
                            commandList.AddRange(GetTTMiniEepromWriteCommands(ttmini.GetRennerexConfigPages()[0], 0)); // address; 0

                            commandList.Add(Tuple.Create(Command.TTMiniInitialize, new byte[1]));

                            // Clear LOG
                            commandList.Add(Tuple.Create(Command.TTMiniClearDataPointer, new byte[1]));

                            // SetClock 
                            uint currentTime = Utilities.CurrentUtcToSeconds();
                            byte[] timeBytes = new byte[4] { (byte)(currentTime), (byte)(currentTime >> 8), (byte)(currentTime >> 16), (byte)(currentTime >> 24) };
                            commandList.Add(Tuple.Create(Command.TTMiniSetClock, timeBytes)); // Set clock, or else the status field will be 0xffff for time on duty and 0xffff will be treated as Beyond the Horizon
                        }

                        // Verification - read back the configuration; AbstractMultiAlarm devices skip the certificate and radio pages
                        commandList.AddRange(GetReadConfigCommands(device, !(device is AbstractMultiAlarm)));
                    }

                    // Execute the commands
                    Status status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands.
                    // Writes and read-back run as one batch for every device kind.
                    snapInterface = this.serialCommunicator;

                    if (device is TTRF2)
                    {
                        // For a TTRF2 the RF2 communicator is replaced at once by a
                        // SerialCommunicator of the RF cable type, and a failed batch returns
                        // here.
                        this.serialCommunicator.Dispose();
                        this.serialCommunicator = new SerialCommunicator(this.ID, RennerexInterfaceType.USB_RENNEREX_RF_CABLE);

                        if (status != Status.Success)
                        {
                            return status;
                        }
                    }

                    if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                    {
                        if (device is IModularSerialMonitor)
                        {
                            var commPort = device as IModularSerialMonitor;
                            var commandListByteArray = new List<Tuple<byte, byte[]>>();
                            // The list is turned back into raw command bytes so the modular device
                            // can check its own replies. VerifyConfigure outcomes with no mapping
                            // become VerificationError.
                            foreach (Tuple<Command, byte[]> command in commandList)
                            {
                                commandListByteArray.Add(Tuple.Create((byte)command.Item1, command.Item2));
                            }
                            var verifyResult = commPort.VerifyConfigure(sPrefix, commandListByteArray, snapInterface.Result);
                            switch (verifyResult)
                            {
                                case VerifyConfigureStatus.Success:
                                    return Status.Success;
                                case VerifyConfigureStatus.InvalidPacketFormat:
                                    return Status.InvalidPacketFormat;
                                case VerifyConfigureStatus.ChecksumError:
                                    return Status.ChecksumError;
                            }
                            return Status.VerificationError;
                        }
                        else if (device is TTRF2)
                        {
                            return VerifyConfiguration(sPrefix, commandList, device as TTRF2);
                        }
                        else
                        {
                            // All replies except the last are passed on to verification.
                            List<byte[]> results = snapInterface.Result.GetRange(0, snapInterface.Result.Count - 1);

                            // After getting the verification result of commands for test, device's user type is set to single use here for verification of the locking.
                            if (device is Temptale && programType.HasValue && programType == DeviceProgramType.SingleUse)
                            {
                                device.CustomerResets = 0;
                                var lockResult = LockUserConfiguration(sPrefix, ref commandList, ref results);
                                if (lockResult != Status.Success)
                                {
                                    return lockResult;
                                }
                            }

                            return VerifyConfiguration(sPrefix, commandList, results);
                        }
                    }
                    return status;
                }
                else
                {
                    return Status.UnknownInterfaceError;
                }
            }
            finally
            {
                InterfaceEventNotifier.Information(String.Format(
                    Resources.WriteConfigEnd, ID, InterfaceType, deviceType, snapInterface == null ? "N/A" : snapInterface.CommunicationStatus.ToString(),
                        snapInterface == null ? "N/A" : snapInterface.ErrorDescription));
            }
        }

        /// <summary>
        /// Sets up the communications with the attached monitor and then writes out
        /// the alarm certificate pages.
        /// </summary>
        /// <returns></returns>
        internal Status WriteCertificate(AbstractMultiAlarm abma)
        {
            string sPrefix = this.GetType().Name + ".WriteCertificate() " + this.ID + ": ";
            string deviceType = abma != null ? abma.GetType().ToString() : "null";
            InterfaceEventNotifier.Information(String.Format(Resources.WriteCertBegin, ID, InterfaceType, deviceType));
            SerialCommunicator snapInterface = null;
            try
            {
                object[] verifyResults = VerifyParameters(sPrefix, abma);
                if (!(bool)verifyResults[0])
                { 
                    return (Status)verifyResults[1];
                }

                // Only Interface Plus types and these USB serial types are supported. Others,
                // including TTMini, RF cable and drive interfaces, are refused.
                if (InterfaceType != RennerexInterfaceType.SERIAL_INTERFACE_PLUS
                    && InterfaceType != RennerexInterfaceType.USB_INTERFACE_PLUS
                    && InterfaceType != RennerexInterfaceType.USB_TT4MA_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_TTDIRECT_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_VAXALERT_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_TTGEO_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_TTULTRA_SERIAL)
                {
                    return Status.OperationNotSupported;
                }

                // The certificate pages are generated from the device's current data before any
                // command is built.
                abma.GenerateCertificatePages();

                var commandList = new ArrayList();

                // USB serial types write the certificate through scratch, one page at a time.
                if (InterfaceType == RennerexInterfaceType.USB_TT4MA_SERIAL ||
                    InterfaceType == RennerexInterfaceType.USB_TTDIRECT_SERIAL ||
                    InterfaceType == RennerexInterfaceType.USB_TTULTRA_SERIAL ||
                    InterfaceType == RennerexInterfaceType.USB_VAXALERT_SERIAL ||
                    InterfaceType == RennerexInterfaceType.USB_TTGEO_SERIAL)
                {
                    AppendWriteScratchCommands(commandList, Command.ScratchToCertificatePage, abma.GetCertificatePages());
                }
                else
                {
                    // Interface Plus types get all pages as one framed packet: 0x00, a 3-byte
                    // little-endian length, the data and an 8-bit sum of all bytes before it,
                    // which is the framing ProcessPacket checks. 64 data bytes give the header
                    // 0x00, 64, 0, 0.
                    var continuousBytes = new List<byte>();
                    abma.GetCertificatePages().ForEach(delegate(byte[] page) { continuousBytes.AddRange(page); });

                    var packet = new List<byte>();
                    packet.Add(0x00);
                    var length = continuousBytes.Count;
                    packet.Add((byte)(length));
                    packet.Add((byte)(length >> 8));
                    packet.Add((byte)(length >> 16));
                    packet.AddRange(continuousBytes);
                    byte checksum = 0;
                    packet.ForEach(delegate(byte b) { checksum += b; });
                    packet.Add(checksum);

                    commandList.Add(Tuple.Create(Command.WriteCertificatePages, packet.ToArray()));
                }

                // Add a read of the cert pages to allow for verification.
                commandList.Add(Tuple.Create(Command.ReadCertificatePages, new byte[1]));

                snapInterface = this.serialCommunicator as SerialCommunicator;
                Status status = ExecuteSerialCommands(commandList, null).Item1; // Read the buffer back

                if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                {
                    // Find index of the ReadBuffer response
                    var readCertPagesIndex = 0;
                    // The read is the last command, so this index is the position of its reply.
                    foreach (var command in commandList)
                    {
                        if (((Tuple<Command, byte[]>)command).Item1 == Command.ReadCertificatePages)
                        {
                            break;
                        }
                        readCertPagesIndex++;
                    }

                    // Verify the checksum of ReadBuffer packet is valid
                    var certPacketInfo = ProcessPacket(sPrefix, snapInterface.Result[readCertPagesIndex]);
                    // The read-back packet's checksum must pass before the bytes are compared.
                    if (certPacketInfo.Item1)
                    {
                        if (!certPacketInfo.Item4)
                        {
                            return Status.ChecksumError;
                        }
                        else
                        {
                            return VerifyConfiguration(sPrefix, commandList, snapInterface.Result);
                        }
                    }
                }
                return status;
            }
            finally
            {
                InterfaceEventNotifier.Information(String.Format(
                    Resources.WriteCertEnd, ID, InterfaceType, deviceType, snapInterface == null ? "N/A" : snapInterface.CommunicationStatus.ToString(),
                        snapInterface == null ? "N/A" : snapInterface.ErrorDescription));
            }
        }

        internal Status WriteRadioConfiguration(TTGeo geo)
        {
            string sT2WPrefix = this.GetType().Name + ".WriteRadioConfiguration() " + this.ID + ": ";
            string deviceType = geo != null ? geo.GetType().ToString() : "null";
            InterfaceEventNotifier.Information(String.Format(Resources.WriteGeoRadioBegin, ID, InterfaceType, deviceType));
            SerialCommunicator snapInterface = null;
            try
            {
                object[] verifyResults = VerifyParameters(sT2WPrefix, geo);
                if (!(bool)verifyResults[0])
                {
                    return (Status)verifyResults[1];
                }

                // Only the TTGeo serial interface supports radio writes.
                if (InterfaceType != RennerexInterfaceType.USB_TTGEO_SERIAL)
                {
                    return Status.OperationNotSupported;
                }

                // Radio settings are loaded from the device's RadioSettingsProfile XML into geo
                // before the write pages are built. A failed load is reported as
                // InvalidPacketFormat.
                if (!XmlProcessor.ReadTTGeoRadioConfigurationXml(geo, geo.RadioSettingsProfile, (CultureInfo)null).Item1)
                {
                    return Status.InvalidPacketFormat;
                }

                var commandList = new ArrayList();
                // Each write page becomes its own WriteGeoRadio command. One ReadGeoRadio then
                // returns all pages, and VerifyConfiguration strips the per-packet headers on both
                // sides.
                foreach (var packet in geo.GetTTGeoRadioWritePages())
                {
                    commandList.Add(Tuple.Create(Command.WriteGeoRadio, packet));
                }

                // Add a read of the radio pages to allow for verification.
                commandList.Add(Tuple.Create(Command.ReadGeoRadio, new byte[1]));

                snapInterface = this.serialCommunicator as SerialCommunicator;
                Status status = ExecuteSerialCommands(commandList, null).Item1; // Read the buffer back

                if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                {
                    return VerifyConfiguration(sT2WPrefix, commandList, snapInterface.Result);
                }
                return status;
            }
            finally
            {
                InterfaceEventNotifier.Information(String.Format(
                    Resources.WriteCertEnd, ID, InterfaceType, deviceType, snapInterface == null ? "N/A" : snapInterface.CommunicationStatus.ToString(),
                        snapInterface == null ? "N/A" : snapInterface.ErrorDescription));
            }
        }

        /// <summary>
        /// Stops program execution, resets the device.
        /// </summary>
        /// <returns></returns>
        internal Status Reset()
        {
            string sPrefix = this.GetType().Name + ".Reset() " + this.ID + ": ";
            InterfaceEventNotifier.Information(String.Format(Resources.ResetBegin, ID, InterfaceType));
            AbstractSerialCommunicator snapInterface = null;
            try
            {
                // Only these five USB serial types support reset.
                if (InterfaceType != RennerexInterfaceType.USB_TT4MA_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_VAXALERT_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_TTDIRECT_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_TTGEO_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_TTULTRA_SERIAL)
                {
                    return Status.OperationNotSupported;
                }

                var commandList = new ArrayList() { Tuple.Create(Command.Reset, new byte[1]) };

                // The reset skips ExecuteSerialCommands, and Success is returned without checking
                // the communicator status. The end notification reports that status.
                this.serialCommunicator.SetData(commandList, null);
                this.serialCommunicator.Start();
                snapInterface = this.serialCommunicator as SerialCommunicator;
                return Status.Success;
            }
            finally
            {
                InterfaceEventNotifier.Information(String.Format(Resources.ResetEnd, ID, InterfaceType, snapInterface == null ? "N/A" : snapInterface.CommunicationStatus.ToString(),
                    snapInterface == null ? "N/A" : snapInterface.ErrorDescription));
            }
        }

        /// <summary>
        /// Execute a list of a serial commands
        /// </summary>
        /// <param name="commandList"> the list of commands to execute </param>
        /// <returns>returns the Status and the results of the commands</returns>
        internal Tuple<Status, List<byte[]>> ExecuteSerialCommands(ArrayList commandList, SerialCommunicatorFinished onFinished)
        {
            // Every batch in this class except the reset reaches the communicator here: SetData,
            // then Start, with replies collected only on success. A failure throws
            // InterfaceException, which is caught, logged and turned into a Status from the
            // communicator, and results stay null. Most callers read serialCommunicator.Result and
            // CommunicationStatus directly.
            Status status = Status.Success;
            List<byte[]> results = null;

            try
            {
                // The serial cases match IsComObject.
                switch (this.InterfaceType)
                {
                    case RennerexInterfaceType.SERIAL_INTERFACE_PLUS:
                    case RennerexInterfaceType.SERIAL_FIXTURE:
                    case RennerexInterfaceType.USB_INTERFACE_PLUS:
                    case RennerexInterfaceType.USB_RENNEREX_RF_CABLE:
                    case RennerexInterfaceType.USB_TT4MA_SERIAL:
                    case RennerexInterfaceType.TT_MINI:
                    case RennerexInterfaceType.USB_VAXALERT_SERIAL:
                    case RennerexInterfaceType.USB_TTGEO_SERIAL:
                    case RennerexInterfaceType.USB_TTDIRECT_SERIAL:
                    case RennerexInterfaceType.USB_TT_MINI_CABLE:
                    case RennerexInterfaceType.USB_TTULTRA_SERIAL:
                        serialCommunicator.SetData(commandList, onFinished);
                        serialCommunicator.Start();
                        if (serialCommunicator.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                        {
                            results = serialCommunicator.Result;
                        }
                        else
                        {
                            throw new InterfaceException("ExecuteSerialCommands fails. [" + serialCommunicator.ErrorDescription + "]");
                        }
                        break;
                    case RennerexInterfaceType.UNKNOWN:
                        status = Status.UnknownInterfaceError;
                        break;
                    // Drive types and any type not listed cannot run serial commands.
                    case RennerexInterfaceType.USB_TT4:
                    case RennerexInterfaceType.USB_TT4MA_DRIVE:
                    case RennerexInterfaceType.USB_VAXALERT_DRIVE:
                    case RennerexInterfaceType.USB_TTGEO_DRIVE:
                        status = Status.OperationNotSupported;
                        break;
                    default:
                        status = Status.OperationNotSupported;
                        break;
                }
            }
            catch (InterfaceException ex)
            {
                logger.Error("Error Executing Serial Commands", ex);
                status = ConvertCommunicationStatus(serialCommunicator.CommunicationStatus);
            }
            return Tuple.Create(status, results);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Try Configure - Only works if the device is not read locked from the previous successful write.
        /// </summary>
        /// <returns></returns>
        public Status TryConfigure(bool lockConfiguration)
        {
            // attachedDevice is set only by a successful configuration read or serial download,
            // and without it there is nothing to rewrite.
            if (attachedDevice == null)
            {
                return Status.DeviceNotRead;
            }

            // A CustomerResets value above zero allows another write, and a VaxAlertMA also has
            // its alarm events cleared first. lockConfiguration makes this a SingleUse configure,
            // which sets CustomerResets to 1 and then locks sensor page 0.
            if (attachedDevice.CustomerResets > 0)
            {
                if (attachedDevice is VaxAlertMA)
                {
                    (attachedDevice as VaxAlertMA).ClearAlarmEvents();
                }
                DeviceProgramType? programType = null;
                if (lockConfiguration)
                {
                    programType = DeviceProgramType.SingleUse;
                }

                // Configure initializes the attached device again and rewrites its own
                // configuration.
                return Configure(attachedDevice, programType);
            }

            return Status.DeviceIsSingleUse;
        }

        /// <summary>
        /// Create a list of commands to download the logs and then execute it as a group
        /// </summary>
        /// <returns>returns Status.Success if OK, otherwise Status.OperationNotSupported if the attached device provides no logs</returns>
        public Status DownloadLogs()
        {
            var sPrefix = this.GetType().Name + ".DownloadLogs() " + this.ID + ": ";
            
            // Logs need a modular device that provides logs, on a serial interface.
            if(!(attachedDevice is IModularSerialMonitor && attachedDevice is IProvidesLogs && IsComObject))
            {
                return Status.OperationNotSupported;
            }

            var commandList = new ArrayList();
            var logProvider = attachedDevice as IProvidesLogs;
            
            var commands = logProvider.GetLogDownloadCommands();
            AddModularCommandsToCommandList(commands, commandList);

            // On success the raw replies go to the device for parsing.
            var status = ExecuteSerialCommands(commandList, null).Item1;
            if(serialCommunicator.CommunicationStatus != CommunicationStatus.ExecutionSuccessful)
            {
                return status;
            }

            logProvider.ProcessLogDownloadResponse(serialCommunicator.Result);
            return Status.Success;
        }


        /// <summary>
        /// Updates a temtpale in-place with new user configuration, depending on its capability.
        /// </summary>
        /// <returns></returns>
        public Status UpdateConfiguration()
        {
            if (attachedDevice == null)
            {
                return Status.DeviceNotRead;
            }

            string sPrefix = this.GetType().Name + ".UpdateConfiguration() " + this.ID + ": ";
            string deviceType = attachedDevice != null ? attachedDevice.GetType().ToString() : "null";
            InterfaceEventNotifier.Information(String.Format(Resources.UpdateConfigurationBegin, ID, InterfaceType, deviceType));
            AbstractSerialCommunicator snapInterface = null;
            try
            {
                object[] verifyResults = VerifyParameters(sPrefix, attachedDevice);
                if (!(bool)verifyResults[0])
                {
                    return (Status)verifyResults[1];
                }
                // In-place updates are allowed only on the interfaces in
                // UPDATABLE_CONFIG_INTERFACES.
                if (!UPDATABLE_CONFIG_INTERFACES.Contains(InterfaceType))
                {
                    return Status.OperationNotSupported;
                }

                var commandList = new ArrayList();
                if (attachedDevice is TTMini)
                {
                    var ttmini = attachedDevice as TTMini;

                    // Write user information to EEPROM
                    commandList.AddRange(GetTTMiniEepromWriteCommands(ttmini.UserInformation.ToArray(), 0x4f));

                    // Verify - Read EEPROM (0x4f - 0xc0)
                    uint nStartAddress = 0x4f, nLength = (0xc0);
                    var args = new byte[]{(byte)(nStartAddress>>0), (byte)(nStartAddress>>8), (byte)(nLength>>0), (byte)(nLength>>8)};
                    commandList.Add(Tuple.Create(Command.TTMiniReadEeprom, args));
                }
                else
                {
                    // Update user information
                    var userInfoPages = GetUserInfoPages(attachedDevice as Temptale);
                    // Other devices rewrite the user info pages and sensor config page 0, plus
                    // user config page 0 for TT4MAEx, and read the same pages back. The comparison
                    // of sensor page 0 ignores the bytes the monitor writes itself.
                    AppendWriteScratchCommands(commandList, Command.ScratchToUserInfo, userInfoPages);

                    AppendWriteScratchCommands(commandList, Command.ScratchToSenConfig, new List<byte[]>() { (attachedDevice as Temptale).GetRennerexConfigPages()[0] });                    

                    if (attachedDevice is TT4MAEx)
                    {
                        AppendWriteScratchCommands(commandList, Command.ScratchToUserConfig, new List<byte[]>() { (attachedDevice as Temptale).GetUserConfigPages()[0] });
                    }
                    // Verify - Read user confinuration
                    AppendReadScratchCommands(commandList, Command.UserInfoToScratch, userInfoPages.Count);
                    AppendReadScratchCommands(commandList, Command.SenConfigToScratch, 1);
                    if (attachedDevice is TT4MAEx)
                    {
                        AppendReadScratchCommands(commandList, Command.UserConfigToScratch, 1);
                    }

                }
                
                // Execute the commands
                Status status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands.
                snapInterface = this.serialCommunicator as SerialCommunicator;
                // The read-back replies share the batch with the writes, so verification walks the
                // whole list.
                if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                {
                    return VerifyConfiguration(sPrefix, commandList, snapInterface.Result); 
                }
                return status;
            }
            finally
            {
                InterfaceEventNotifier.Information(String.Format(
                    Resources.UpdateConfigurationEnd, ID, InterfaceType, deviceType, snapInterface == null ? "N/A" : snapInterface.CommunicationStatus.ToString(),
                        snapInterface == null ? "N/A" : snapInterface.ErrorDescription));
            }
        }

        /// <summary>
        /// Produce a start signal to the attached device, via wired interface or RF signal. 
        /// </summary>
        public Status StartDevice()
        {
            // Start and stop share StartStopDevice, which also routes a TTRF2 to the RF path.
            return StartStopDevice(true);
        }

        /// <summary>
        /// Produce a stop signal to the attached device, via wired interface or RF signal. 
        /// </summary>
        public Status StopDevice()
        {
            return StartStopDevice(false);
        }

        /// <summary>
        /// Writes shipment data to MAEx device's EEPROM
        /// </summary>
        /// <param name="maex">TT4MAEx or VaxAlertMAEx instance that has valid shipment data</param>
        /// <returns></returns>
        public Status WriteShipmentTag(TT4MAEx maex)
        {
            string sPrefix = this.GetType().Name + ".WriteShipmentTag() " + this.ID + ": ";
            string deviceType = maex != null ? maex.GetType().ToString() : "null";
            InterfaceEventNotifier.Information(String.Format(Resources.WriteShipmentTagBegin, ID, InterfaceType, deviceType));
            AbstractSerialCommunicator snapInterface = null;
            try
            {
                object[] verifyResults = VerifyParameters(sPrefix, maex);
                if (!(bool)verifyResults[0])
                {
                    return (Status)verifyResults[1];
                }

                // Only Interface Plus types and these USB serial types are supported.
                if (InterfaceType != RennerexInterfaceType.SERIAL_INTERFACE_PLUS
                    && InterfaceType != RennerexInterfaceType.USB_INTERFACE_PLUS
                    && InterfaceType != RennerexInterfaceType.USB_TT4MA_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_VAXALERT_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_TTGEO_SERIAL
                    && InterfaceType != RennerexInterfaceType.USB_TTULTRA_SERIAL)
                {
                    return Status.OperationNotSupported;
                }

                var commandList = new ArrayList(); // Add the write commands
                // Label pages are written at addresses 32 apart from 63936 and read back with one
                // ReadEeprom of the page count times 32 bytes. VerifyConfiguration merges the
                // writes into one block under key ReadEeprom63936 for the comparison, so two pages
                // write at 63936 and 63968 and read 64 bytes.
                commandList.AddRange(GenerateWriteEepromCommands(63936, maex.GetLabelInfoPages())); // 0xf9C0

                // Add the read commands
                AppendReadEepromCommand(commandList, 63936, (uint)(maex.GetLabelInfoPages().Count() * 32)); // 0xf9C0

                // Execute the commands
                Status status = ExecuteSerialCommands(commandList, null).Item1; // Execute the commands.
                snapInterface = this.serialCommunicator as SerialCommunicator;
                if (snapInterface.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                {
                    return VerifyConfiguration(sPrefix, commandList, snapInterface.Result);
                }
                return status;
            }
            finally
            {
                InterfaceEventNotifier.Information(String.Format(
                    Resources.WriteShipmentTagEnd, ID, InterfaceType, deviceType, snapInterface == null ? "N/A" : snapInterface.CommunicationStatus.ToString(),
                        snapInterface == null ? "N/A" : snapInterface.ErrorDescription));
            }
        }

        #endregion
    }
}
