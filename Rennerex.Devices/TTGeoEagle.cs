/*
 * Talks to a logging device over a request/response command protocol. Each Get...Commands method
 * yields (command byte, parameter bytes) pairs, and the matching Process... or VerifyConfigure
 * method receives the replies in the same order. Configuration lives in a byte image,
 * configMemoryMap, laid out by one shared static definition. Typed properties,
 * GetConfigValue/SetConfigValue and the XML import and export all read and write that image
 * through little-endian helpers. Sample blocks and log entries are decoded from read replies into
 * the sensorData list and Logs. The image must be loaded before samples are decoded, because point
 * counts, intervals, start time and start-up delay are read back from it.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;
using System.IO.Ports;
using System.Globalization;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Security;
#endregion


namespace Rennerex.Devices
{
#pragma warning disable 1591 // Ignore XML comments not existing On publicly viewable members
	public class TTGeoEagle : AbstractTemptale, Modular.IModularSerialMonitor, Modular.IModularConfigurationMonitor, Modular.IProvidesCertificate, Modular.IProvidesMemoryMap, Modular.IProvidesLogs, Modular.IProvidesCustomDefaultLoad
	{
		/// <summary>
		/// Key under which MemoryMapManager supplies the configuration map for every instance,
		/// paired with CONFIG_MEMORY_MAP_DEFINITION in the constructor.
		/// </summary>
		private const string CONFIG_MEMORY_MAP_CACHE_KEY = "TTGeoEagleConfig";
		/// <summary>
		/// Tag on the areas that VerifyConfigure leaves out of its comparison: Product ID Number,
		/// Firmware Version Number and Command Byte. Their bytes in the reply copy are replaced by
		/// the sent bytes before comparing, so they always match.
		/// </summary>
		private const string SKIP_ON_CONFIG_VERIFY_TAG = "SkipConfirm";
		/// <summary>
		/// Page size handed to the memory-map definition; it also fixes the byte length of the SIM
		/// APN, SIM Username and SIM Password areas at 32.
		/// </summary>
		public const int CONFIG_MAX_PAGE_SIZE = 32;
		/// <summary>
		/// Per-sensor sample capacity. Each point is a 2-byte little-endian value, so every sample
		/// block is 2500 * 2 = 5000 bytes. These constants cap the stored counts and also step the
		/// EEPROM offset between blocks in GetDataDownloadCommands and DownloadAll.
		/// </summary>
		public const int MAX_TEMPERATURE_POINTS = 2500;
		public const int MAX_LIGHT_POINTS = 2500;
		public const int MAX_BATTERY_POINTS = 2500;
		
		/// <summary>
		/// Built once by SetUpMemoryMapDefinition and shared by all instances. It supplies the area
		/// types looked up by name, the tagged areas used by VerifyConfigure and the keys cleared
		/// by InitializeForConfiguration.
		/// </summary>
		private static readonly Modular.ConfigMemoryMapDefinition CONFIG_MEMORY_MAP_DEFINITION = SetUpMemoryMapDefinition();
		
		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly ICommandTable TTGEOEAGLE_COMMAND_TABLE = BuildCommandTable();
		/// <summary>
		/// Registers protocol details per command: which command resets the device, which replies
		/// come back packetized, fixed reply sizes for RetreiveCurrentTime (5), GetRadioInfo (171)
		/// and ReadSensorsStatus (6), and a wait for FullEEPROMWrite. CompleteModifications is the
		/// last call, made after every setting.
		/// </summary>
		private static ICommandTable BuildCommandTable()
		{
			var ret = new Modular.ModularDeviceCommandTable<TTGeoEagleCommand>();
			ret.MakeResetCommand(TTGeoEagleCommand.InitiateSystemReset);
			ret.SetPacketized(TTGeoEagleCommand.GetDeviceConfiguration);
			ret.SetPacketized(TTGeoEagleCommand.DataOnlyDownload);
			ret.SetPacketized(TTGeoEagleCommand.EEPROMRead);
			ret.SetPacketized(TTGeoEagleCommand.RetreiveFTMTestReport);
			ret.SetPacketized(TTGeoEagleCommand.GetRadioInfo);
			ret.SetPacketized(TTGeoEagleCommand.DownloadLogs);
			// The 5 bytes match ProcessStatusResponse, which skips the first byte and reads the
			// remaining four as a seconds count.
			ret.SetReturnDataSize(TTGeoEagleCommand.RetreiveCurrentTime, 5);
			ret.SetReturnDataSize(TTGeoEagleCommand.GetRadioInfo, 171);
			ret.SetReturnDataSize(TTGeoEagleCommand.ReadSensorsStatus, 6);
			// FullEEPROMWrite is the only command given an explicit wait, and both
			// GetConfigureCommands and GetPageWriteCommands use it for every write they produce.
			ret.SetWaitTime(TTGeoEagleCommand.FullEEPROMWrite, 5000);
			ret.CompleteModifications();
			return ret;
		}
		
		/// <summary>
		/// Fixed en-US TextInfo created with useUserOverride false, so EscapeXmlName produces the
		/// same element names whatever the machine's culture settings. Export and import depend on
		/// agreeing about those names.
		/// </summary>
		private static readonly TextInfo XML_TITLE_TEXT_INFO = new CultureInfo("en-US", false).TextInfo;
		/// <summary>
		/// Little-endian converter used for every multi-byte field, command parameter and sample.
		/// DATA_IS_LITTLE_ENDIAN is a const, so it already has its value when this static field is
		/// initialized, even though it is declared below.
		/// </summary>
		private static readonly EndianAwareBitConverter bitConverter = new EndianAwareBitConverter(DATA_IS_LITTLE_ENDIAN);
		private const bool DATA_IS_LITTLE_ENDIAN = true;

		/// <summary>
		/// Created empty in the constructor, exported inside the sensor element by GetXDocument and
		/// filled from XML by PopulateFromXml.
		/// </summary>
		public TemptaleCertificate Certificate
		{
			get;
			private set;
		}

		/// <summary>
		/// This instance's configuration image; the config properties,
		/// GetConfigValue/SetConfigValue and the response parsers all read or write it by area name
		/// or offset.
		/// </summary>
		private Modular.MemoryMap configMemoryMap;
		public Modular.MemoryMap MemoryMap
		{
			get
			{
				return configMemoryMap;
			}
		}

		/// <summary>
		/// Set by SetDefaultConfig. While it is true, GetConfigureCommands leaves 'Timestamp @
		/// Configuration Time' untouched. It is cleared only when the caller enumerates
		/// GetConfigureCommands to its end.
		/// </summary>
		private bool nextConfigIsDefaultLoad = false;

		/// <summary>
		/// Builds the configuration layout as named areas, each with a byte size, an optional value
		/// type, two flags and optional tags or per-bit labels. GetConfigureCommands writes the
		/// image from offset 0 up to where 'Date of testing' starts, so the entries from there on
		/// are only ever read from the device.
		/// </summary>
		private static Modular.ConfigMemoryMapDefinition SetUpMemoryMapDefinition()
		{
			var ret = new Modular.ConfigMemoryMapDefinition();
			ret.MaxPageSize = CONFIG_MAX_PAGE_SIZE;
			
			// For the two Control Byte entries, the label array index is the bit number. The
			// properties below use bit 4 of Control Byte 0 for the high alarm and bit 0 of Control
			// Byte 1 for the stop key, matching labels 4 and 0.
			var entries = new List<Modular.MemoryMapArea>() {
				new Modular.MemoryMapArea("Product ID Number", 2, false, false, tags: new [] { SKIP_ON_CONFIG_VERIFY_TAG }),
				new Modular.MemoryMapArea("Firmware Version Number", 2, false, false, tags: new [] { SKIP_ON_CONFIG_VERIFY_TAG }),
				new Modular.MemoryMapArea("Manufacturing Serial Number", 4, true, false),
				new Modular.MemoryMapArea("Trip Number", 4, true, false),
				new Modular.MemoryMapArea("Unit Start Time Stamp", 4, TypeCode.DateTime, true, true),
				new Modular.MemoryMapArea("Unit Stop Time Stamp", 4, TypeCode.DateTime, true, true),
				new Modular.MemoryMapArea("Number Customer of Resets", 1, true, false),
				new Modular.MemoryMapArea("Number of Stored Datapoints", 2, true, true),
				new Modular.MemoryMapArea("User Information", 64, TypeCode.String, true, false),
				new Modular.MemoryMapArea("Timestamp @ Configuration Time", 4, TypeCode.DateTime, true, false),
				new Modular.MemoryMapArea("Command Byte", 1, true, false, tags: new [] { SKIP_ON_CONFIG_VERIFY_TAG }),
				new Modular.MemoryMapArea("Device Operating Mode", 1, true, false),
				new Modular.MemoryMapArea("Reserve", 1, true, false),
				new Modular.MemoryMapArea("EEPROM Size", 1, true, false),
				new Modular.MemoryMapArea("Start-Up Delay Time", 4, true, false),
				new Modular.MemoryMapArea("Trip Length Limit", 4, true, false),
				new Modular.MemoryMapArea("Temperature Measurement Interval", 2, true, false),
				new Modular.MemoryMapArea("Reserve", 1, true, false),
				new Modular.MemoryMapArea("High Temperature Alarm Type", 1, true, false),
				new Modular.MemoryMapArea("High Temperature Alarm Limit", 2, true, false),
				new Modular.MemoryMapArea("High Temperature Alarm Counter", 2, true, true),
				new Modular.MemoryMapArea("High Temperature Alarm Threshhold", 2, true, false),
				new Modular.MemoryMapArea("High Temperature Alarm Status", 1, true, true),
				new Modular.MemoryMapArea("Low Temperature Alarm Type", 1, true, false),
				new Modular.MemoryMapArea("Low Temperature Alarm Limit", 2, true, false),
				new Modular.MemoryMapArea("Low Temperature Alarm Counter", 2, true, true),
				new Modular.MemoryMapArea("Low Temperature Alarm Threshhold", 2, true, false),
				new Modular.MemoryMapArea("Low Temperature Alarm Status", 1, true, true),
				new Modular.MemoryMapArea("Control Byte 0", 1, true, false, null, new [] {
					"Battery Event Enable (0 = Disabled, 1 = Enabled)", 
					"Light Event Enable (0 = Disabled, 1 = Enabled)", 
					"Hibernate Event Enable (0 = Disabled, 1 = Enabled)", 
					"Auto Answer Enable (0 = Disabled, 1 = Enabled)", 
					"High Temperature Alarm Enable (0 = Disabled, 1 = Enabled)", 
					"Low Temperature Alarm Enable (0 = Disabled, 1 = Enabled)", 
					"Minimum Battery Voltage Enable (0 = Disabled, 1 = Enabled)", 
					"Trip Length Limit Enable (0 = Disabled, 1 = Enabled)"}),
				new Modular.MemoryMapArea("Control Byte 1", 1, true, false, null, new [] {
					"Stop Key Enable (0 = Disabled, 1 = Enabled)", 
					"Start Key Delay Enable (0 = Disabled, 1 = Enabled)", 
					"Stop Key Delay Enable (0 = Disabled, 1 = Enabled)", 
					"Temp Chamber Test Mode 0 (Radio OFF Single Point Test)", 
					"Temp Chamber Test Mode 1 (DA Test)", 
					"Not Used", 
					"Not Used", 
					"Not Used"}),
				new Modular.MemoryMapArea("Reserve", 4, true, false),
				new Modular.MemoryMapArea("Minimum Battery Voltage", 1, true, false),
				new Modular.MemoryMapArea("Low battery threshold", 1, true, false),
				new Modular.MemoryMapArea("Low battery deadband", 1, true, false),
				new Modular.MemoryMapArea("Light Level deadband", 1, true, false),
				new Modular.MemoryMapArea("Battery level sampling interval", 2, true, false),
				new Modular.MemoryMapArea("Light Sensor sampling interval", 2, true, false),
				new Modular.MemoryMapArea("Network Code", 1, true, false),
				new Modular.MemoryMapArea("SIM Type", 1, true, false),
				new Modular.MemoryMapArea("Modem Type", 1, false, false),
				new Modular.MemoryMapArea("Modem Firmware Version", 16, TypeCode.String, false, false),
				new Modular.MemoryMapArea("IMEI", 15, TypeCode.String, false, false),
				new Modular.MemoryMapArea("ICCID", 20, TypeCode.String, false, false),
				new Modular.MemoryMapArea("Run Mode Check In Interval", 2, true, false),
				new Modular.MemoryMapArea("Phone Home Check In Interval", 4, true, false),
				new Modular.MemoryMapArea("Cell Scan Method", 1, true, false),
				new Modular.MemoryMapArea("Socket Primary IP Address", 15, TypeCode.String, true, false),
				new Modular.MemoryMapArea("Socket Primary Port", 2, true, false),
				new Modular.MemoryMapArea("Socket Timeout", 4, true, false),
				new Modular.MemoryMapArea("Maximum Retries", 1, true, false),
				new Modular.MemoryMapArea("Minimum Signal", 1, true, false),
				new Modular.MemoryMapArea("Long Network Registration Timeout", 4, true, false),
				new Modular.MemoryMapArea("Short Network Registration Timeout", 4, true, false),
				new Modular.MemoryMapArea("NTP IP Address", 15, TypeCode.String, true, false),
				new Modular.MemoryMapArea("NTP Port", 2, true, false),
				new Modular.MemoryMapArea("NTP Sync Retry Interval", 4, true, false),
				new Modular.MemoryMapArea("SIM APN", CONFIG_MAX_PAGE_SIZE, TypeCode.String, true, false),
				new Modular.MemoryMapArea("SIM Username", CONFIG_MAX_PAGE_SIZE, TypeCode.String, true, false),
				new Modular.MemoryMapArea("SIM Password", CONFIG_MAX_PAGE_SIZE, TypeCode.String, true, false),
				new Modular.MemoryMapArea("SIM Authentication type", 1, true, false),
				new Modular.MemoryMapArea("Max Modem On Time", 4, true, false),
				new Modular.MemoryMapArea("Modem Activity Timeout", 4, true, false),
				new Modular.MemoryMapArea("Modem OFF time", 4, true, false),
				new Modular.MemoryMapArea("Modem Minimum  Battery level", 1, true, false),
				new Modular.MemoryMapArea("Reserve", 1, true, false),
				new Modular.MemoryMapArea("Hibernate Check In Interval", 4, true, false),
				new Modular.MemoryMapArea("Out of Coverage Wakeup Interval", 4, true, false),
				new Modular.MemoryMapArea("Out of Coverage No Network time", 4, true, false),
				new Modular.MemoryMapArea("User Information Character Set", 1, true, false),
				new Modular.MemoryMapArea("Software Version Number", 2, true, false),
				new Modular.MemoryMapArea("Number of Stored Battery Samples", 2, true, true),
				new Modular.MemoryMapArea("Number of Stored Light Samples", 2, true, true),
				new Modular.MemoryMapArea("Number of Stored Location Data", 2, true, true),
				new Modular.MemoryMapArea("Number of Log Entries", 2, true, true),
				new Modular.MemoryMapArea("AlphaNumeric SN", 10, TypeCode.String, true, false),
				new Modular.MemoryMapArea("Reserved", 7, false, false),
				new Modular.MemoryMapArea("Date of testing", 4, TypeCode.DateTime, false, false),
				new Modular.MemoryMapArea("Temp Sensor Value in °F", 2, false, false),
				new Modular.MemoryMapArea("Temp Sensor Test Status", 1, false, false),
				new Modular.MemoryMapArea("Battery Voltage", 2, false, false),
				new Modular.MemoryMapArea("Battery Test Status", 1, false, false),
				new Modular.MemoryMapArea("Light Sensor 10bit ADC data", 2, false, false),
				new Modular.MemoryMapArea("Light Sensor Test Status", 1, false, false),
				new Modular.MemoryMapArea("EEPROM Test Status", 1, false, false),
				new Modular.MemoryMapArea("Module Firmware Version", 16, TypeCode.String, false, false),
				new Modular.MemoryMapArea("Module Test Status", 1, false, false),
				new Modular.MemoryMapArea("Modem IMEI", 15, TypeCode.String, false, false),
				new Modular.MemoryMapArea("Modem Test Status", 1, false, false),
				new Modular.MemoryMapArea("SIM card ICCID", 20, TypeCode.String, false, false),
				new Modular.MemoryMapArea("SIM Test Status", 1, false, false),
				new Modular.MemoryMapArea("Antenna RSSI Value", 1, false, false),
				new Modular.MemoryMapArea("Antenna Test Status", 1, false, false),
				new Modular.MemoryMapArea("Buttons Test Status", 1, false, false),
				new Modular.MemoryMapArea("Unused Configuration Area", 64, false, false),
			};
			ret.SetConfigItemsAndSizes(entries);
			return ret;
		}


		/// <summary>
		/// The configuration map comes from the MemoryMapManager singleton under
		/// CONFIG_MEMORY_MAP_CACHE_KEY together with the shared definition.
		/// </summary>
		public TTGeoEagle()
		{
			Certificate = new TemptaleCertificate();
			configMemoryMap = Modular.MemoryMapManager.Instance.GetCachedClone(CONFIG_MEMORY_MAP_CACHE_KEY, CONFIG_MEMORY_MAP_DEFINITION);
			// Three placeholder entries, so that indexes 0, 1 and 2 exist before TemperatureData,
			// LightData and BatteryData assign into them. Those setters replace an index and never
			// add one.
			sensorData.Add(new LegacySensorData(DateTime.MinValue, 0, 0));
			sensorData.Add(new LegacySensorData(DateTime.MinValue, 0, 0));
			sensorData.Add(new LegacySensorData(DateTime.MinValue, 0, 0));
			// Starts empty; ProcessStatusResponse clears and refills it.
			Status = new Dictionary<string, object>();
		}

		#region Public Methods

		/// <summary>
		/// Only sets a flag. The effect happens the next time GetConfigureCommands is enumerated,
		/// which then keeps the stored configuration timestamp.
		/// </summary>
		public void SetDefaultConfig()
		{
			nextConfigIsDefaultLoad = true;
		}

		/// <summary>
		/// Passes overwriteNonWritable false. PopulateFromXml calls the private overload with true
		/// so that it can also restore areas the map treats as non-writable.
		/// </summary>
		public void SetConfigValue(string name, object value)
		{
			SetConfigValue(name, value, false);
		}

		/// <summary>
		/// Decodes one area by its declared type code. Byte returns the first byte. UInt16/UInt32
		/// pass through EndianPad, so a shorter area still converts: the two bytes 10 0E give 3600
		/// as a uint. DateTime converts a seconds count, and String decodes text. Any other type
		/// code throws.
		/// </summary>
		public object GetConfigValue(string name)
		{
			byte[] data = configMemoryMap.GetMappedMemory(name);
			// The lookup uses the exact area name, as listed in SetUpMemoryMapDefinition and
			// returned by ConfigurationProperties.
			switch (CONFIG_MEMORY_MAP_DEFINITION.ConfigAreaLookup[name].Type)
			{
				case TypeCode.Byte:
					return data[0];
				case TypeCode.UInt16:
					return MemoryMapToUShort(data);
				case TypeCode.UInt32:
					return MemoryMapToUInt(data);
				case TypeCode.DateTime:
					return MemoryMapToDateTime(data);
                case TypeCode.String:
                    {
                        Encoding encoding;
                        // Only 'User Information' follows the stored character set. Every other
                        // text area, such as IMEI, ICCID, the IP addresses and AlphaNumeric SN, is
                        // read as ASCII.
                        if (name == "User Information")
                        {
                            var encType = UserInfoCharacterSet;
                            switch (encType)
                            {
                                case UserInfoEncoding.ASCII:
                                    encoding = Encoding.ASCII;
                                    break;
                                case UserInfoEncoding.UTF8:
                                    encoding = Encoding.UTF8;
                                    break;
                                case UserInfoEncoding.Unicode:
                                    encoding = Encoding.Unicode;
                                    break;
                                default:
                                    throw new Exception("Unknown encoding [" + encType + "].");
                            }
                        }
                        else
                        {
                            encoding = Encoding.ASCII;
                        }
                        // Trim() removes whitespace but not the null character, so the second trim
                        // strips the null padding. Whitespace sitting directly before trailing
                        // nulls stays: ABC followed by a space and two nulls comes back as ABC
                        // plus the space.
                        var value = encoding.GetString(data).Trim();
                        return value.Trim(new char[] { '\0' });
                    }
				default:
					throw new Exception("TTGeoEagle does not know how to convert [" + name + "].");
			}
		}

		/// <summary>
		/// Maps the area's TypeCode to a CLR type by name, so UInt16 becomes System.UInt16 and
		/// DateTime becomes System.DateTime. An unknown name gives typeof(object) instead of
		/// throwing, unlike GetConfigValue.
		/// </summary>
		public Type GetTypeOfConfigValue(string name)
		{
			if (CONFIG_MEMORY_MAP_DEFINITION.ConfigAreaLookup.ContainsKey(name))
			{
				var typeCode = CONFIG_MEMORY_MAP_DEFINITION.ConfigAreaLookup[name].Type;
				return Type.GetType("System." + typeCode);
			}
			return typeof(object);
		}

		public ICommandTable GetCommandTable()
		{
			return TTGEOEAGLE_COMMAND_TABLE;
		}

		/// <summary>
		/// Yields a single FullEEPROMWrite covering the whole requested range, copied from the
		/// current image. The offset is cast to ushort, so it must stay below 65536.
		/// </summary>
		public IEnumerable<Tuple<byte, byte[]>> GetPageWriteCommands(int memoryOffset, int count)
		{
			byte[] data = configMemoryMap.GetContentArea(memoryOffset, count);
			yield return Tuple.Create((byte)TTGeoEagleCommand.FullEEPROMWrite, EepromFullWriteParameters((ushort)memoryOffset, data));
		}

		/// <summary>
		/// Iterator: nothing runs until the caller enumerates it, and the steps after each yield
		/// run only as enumeration continues. The sequence writes the configuration image, puts the
		/// unit to sleep, sets its clock to the current UTC seconds, then reads the configuration
		/// back for VerifyConfigure.
		/// </summary>
		public IEnumerable<Tuple<byte, byte[]>> GetConfigureCommands()
		{
			// A normal configure stamps the image with local time before the image is copied, so
			// the stamp is part of what gets written. A default load keeps whatever timestamp the
			// image already holds.
			if (!nextConfigIsDefaultLoad)
			{
				configMemoryMap.SetMappedMemory("Timestamp @ Configuration Time", DateTimeToMemoryMap(DateTime.Now), true, false);
			}
			// Only the bytes before 'Date of testing' are written, so a configure never sends the
			// test-report and unused areas after it.
			int dateOffset = configMemoryMap.GetMappedMemoryLocation("Date of testing").Location;
			byte[] configBytes = configMemoryMap.GetContentArea(0, dateOffset);
			yield return Tuple.Create((byte)TTGeoEagleCommand.FullEEPROMWrite, EepromFullWriteParameters(0, configBytes));
			// A single zero byte is the parameter for commands that take no argument;
			// GetDeviceConfiguration and RetreiveCurrentTime are sent the same way.
			yield return Tuple.Create((byte)TTGeoEagleCommand.InitializeUnitToSleep, new byte[1]);
			// The clock is sent as the 4-byte little-endian seconds count from
			// Utilities.CurrentUtcToSeconds. It is taken when enumeration reaches this step, after
			// the write and sleep commands have been produced.
			uint nowFromBase = Utilities.CurrentUtcToSeconds();
			byte[] nowBytes = bitConverter.GetBytes(nowFromBase);
			yield return Tuple.Create((byte)TTGeoEagleCommand.SetClock, nowBytes);
			yield return Tuple.Create((byte)TTGeoEagleCommand.GetDeviceConfiguration, new byte[1]);
			// Reached only if the caller enumerates past the last yield; stopping early leaves the
			// default-load flag set.
			nextConfigIsDefaultLoad = false;

		}

		/// <summary>
		/// Checks a configure by comparing the bytes each FullEEPROMWrite sent with the
		/// GetDeviceConfiguration reply. Commands and results are matched by index, so result i
		/// must be the reply to command i. Returns VerificationError for missing replies, a missing
		/// readback, a length mismatch or differing bytes, and ChecksumError when the readback
		/// checksum fails.
		/// </summary>
		public Modular.VerifyConfigureStatus VerifyConfigure(string sPrefix, IEnumerable<Tuple<byte, byte[]>> commandList, IEnumerable<byte[]> result)
		{
			// ToList enumerates each sequence here. If commandList is the lazy sequence from
			// GetConfigureCommands, that iterator runs again at this point and rebuilds its
			// commands, including the configuration timestamp.
			var commandListL = commandList.ToList();
			var resultL = result.ToList();
			if (resultL.Count < commandListL.Count)
            {
				// Missing command response so can't verify
                return Modular.VerifyConfigureStatus.VerificationError;
            }
			byte[] returnedConfig = null;
			// Searches from the end, so the last GetDeviceConfiguration in the list supplies the
			// readback.
			for (int i = commandListL.Count - 1; i >= 0; i--)
            {
				var cmdParam = commandListL[i];
				if (cmdParam.Item1 == (byte)TTGeoEagleCommand.GetDeviceConfiguration)
				{
					returnedConfig = resultL[i];
					break;
				}
			}
			if (returnedConfig == null)
            {
                return Modular.VerifyConfigureStatus.VerificationError;
            }
			if (!VerifyChecksum(returnedConfig))
            {
                return Modular.VerifyConfigureStatus.ChecksumError;
            }

			// Reply layout: one leading byte, a 3-byte little-endian length, the data and a 1-byte
			// checksum. The three length bytes are padded to four before conversion, so F4 01 00
			// becomes 500.
			byte[] lengthBytes = returnedConfig.Skip(1).Take(3).ToArray();
			int lengthReportedInResponse = bitConverter.ToInt32(EndianPad(lengthBytes, 4), 0);
			// The total must equal the data length plus 5 (leading byte, three length bytes,
			// checksum), so a 500-byte payload needs a 505-byte reply. The assert fires only in
			// debug builds; the if below is what rejects the reply.
			System.Diagnostics.Debug.Assert(returnedConfig.Length == lengthReportedInResponse + 5);
            if (returnedConfig.Length != lengthReportedInResponse + 5)
            {
                return Modular.VerifyConfigureStatus.VerificationError;
            }

            // Starts as the same array, but each write command clones it before patching, so the
            // caller's result array is not modified.
            var fixedUpReturnedConfig = returnedConfig;
            foreach (var cmd in commandListL)
			{
				if (cmd.Item1 == (byte)TTGeoEagleCommand.FullEEPROMWrite)
				{
					// Write parameters begin with a 2-byte location and a 2-byte length (see
					// EepromFullWriteParameters), and the data starts at byte 4 in both the sent
					// parameters and the reply. The compared length is clipped to what the reply
					// holds past the location: sending 600 bytes at location 0 against a 500-byte
					// reply compares only 500.
					int location = bitConverter.ToInt16(cmd.Item2, 0);
					// Constrain comparison to received buffer
					int lengthSent = Math.Min(bitConverter.ToInt16(cmd.Item2, 2), lengthReportedInResponse - location);

                    fixedUpReturnedConfig = (byte[])fixedUpReturnedConfig.Clone();
                    // SkipConfirm areas that lie wholly inside the compared range get the sent
                    // bytes copied into the reply copy, so differences there never fail
                    // verification. The copy uses 4 plus the area offset in both arrays, which
                    // lines up with the write when its location is 0, as in GetConfigureCommands.
                    var configsToRemove = CONFIG_MEMORY_MAP_DEFINITION.AllDefinedAreas.Where(c => c.HasTag(SKIP_ON_CONFIG_VERIFY_TAG));
                    foreach (var configToRemove in configsToRemove)
                    {
                        int configOffset = configMemoryMap.GetMappedMemoryLocation(configToRemove.Name).Location;
                        if (configOffset >= location && (configOffset + configToRemove.Size) <= (location + lengthSent))
                        {
                            Buffer.BlockCopy(cmd.Item2, 4 + configOffset, fixedUpReturnedConfig, 4 + configOffset, configToRemove.Size);
                        }
                    }

                    // Compares sent and returned bytes starting at location + 4. ByteArrayCompare
                    // also returns false when the range runs past either array.
                    if (!ByteArrayCompare(cmd.Item2, sizeof(int) + location, fixedUpReturnedConfig, sizeof(int) + location, lengthSent))
                    {
                        return Modular.VerifyConfigureStatus.VerificationError;
                    }
				}
			}
			return Modular.VerifyConfigureStatus.Success;
		}

		public bool SupportsGetStatus()
		{
			return true;
		}
		/// <summary>
		/// Only reads the device clock; ProcessStatusResponse expects that reply as the first
		/// result.
		/// </summary>
		public IEnumerable<Tuple<byte, byte[]>> GetStatusCommands()
		{
			yield return Tuple.Create((byte)TTGeoEagleCommand.RetreiveCurrentTime, new byte[1]);
		}

		public void ProcessStatusResponse(IEnumerable<byte[]> result)
		{
			// Cleared first, so an empty result leaves Status empty rather than holding an earlier
			// time.
			Status.Clear();
			var enumerator = result.GetEnumerator();
			if (enumerator.MoveNext())
			{
				// Skips the leading byte and reads the next four as seconds; if more bytes came
				// back, EndianPad keeps only the first four.
				DateTime end = MemoryMapToDateTime(enumerator.Current.Skip(1).ToArray());
				Status["Time"] = end;
			}
		}

		/// <summary>
		/// Reads the whole configuration image in one EEPROMRead from offset 0, with MapSize
		/// narrowed to ushort for the length field.
		/// </summary>
		public IEnumerable<Tuple<byte, byte[]>> GetReadConfigCommands()
		{
			yield return Tuple.Create((byte)TTGeoEagleCommand.EEPROMRead, EepromReadParameters(0, (ushort)configMemoryMap.MapSize));
		}

		/// <summary>
		/// Uses only the first reply. A bad checksum throws with the computed and received values.
		/// A reply shorter than the writable area plus the 5 header and checksum bytes is ignored
		/// silently by SetConfigurationInternal.
		/// </summary>
		public void ProcessReadConfigResponse(IEnumerable<byte[]> result)
		{
			var dataResult = result.ToList();
			if (dataResult.Count > 0)
			{
				byte[] packet = dataResult[0];
				// Make sure the data is OK
				if (!VerifyChecksum(packet))
				{
					throw new Exception("Packetized data checksum error. Expected [" + CalculateChecksum(packet) + "] Received [" + packet[packet.Length - 1] + "].");
				}
				SetConfigurationFromCommandResponse(dataResult[0]);
			}
		}

		/// <summary>
		/// Five commands, whose replies ProcessDataDownloadResponse consumes in this order:
		/// configuration image, temperature block, battery block, light block, then the log
		/// download. Each block is read at full capacity (5000 bytes) regardless of how many points
		/// are stored, so with MapSize M the reads start at M, M + 5000 and M + 10000.
		/// </summary>
		public IEnumerable<Tuple<byte, byte[]>> GetDataDownloadCommands()
		{
			yield return Tuple.Create((byte)TTGeoEagleCommand.EEPROMRead, EepromReadParameters(0, (ushort)configMemoryMap.MapSize));
			// The sample blocks follow the configuration image directly, so MapSize is both the
			// length of the first read and the start of the second.
			ushort startPoint = (ushort)configMemoryMap.MapSize;
			ushort readChunkSize = MAX_TEMPERATURE_POINTS * 2;
			yield return Tuple.Create((byte)TTGeoEagleCommand.EEPROMRead, EepromReadParameters(startPoint, readChunkSize));
			startPoint += readChunkSize;
			readChunkSize = MAX_BATTERY_POINTS * 2;
			yield return Tuple.Create((byte)TTGeoEagleCommand.EEPROMRead, EepromReadParameters(startPoint, readChunkSize));
			startPoint += readChunkSize;
			readChunkSize = MAX_LIGHT_POINTS * 2;
			yield return Tuple.Create((byte)TTGeoEagleCommand.EEPROMRead, EepromReadParameters(startPoint, readChunkSize));
			startPoint += readChunkSize;
			// The log download takes a single zero byte as its parameter, as in
			// GetLogDownloadCommands.
			yield return Tuple.Create((byte)TTGeoEagleCommand.DownloadLogs, new byte[] { 0 });
		}
		/// <summary>
		/// Decodes the replies from GetDataDownloadCommands by position. The configuration is
		/// applied first, because the counts, intervals, StartTime and StartUpDelay used to build
		/// each sample block are read from the freshly loaded image.
		/// </summary>
		public void ProcessDataDownloadResponse(IEnumerable<byte[]> result)
		{
			var dataResult = result.ToList();
			// Fewer than five replies throws before anything is changed; any replies beyond five
			// are ignored.
			if (dataResult.Count < 5)
			{
				throw new Exception("Error: Expected more data from TTGeoEagle.");
			}

			// Do the config comms first
			int index = 0;
			byte[] packet = dataResult[index++];
			// Make sure the data is OK
			if (!VerifyChecksum(packet))
			{
				throw new Exception("Packetized data checksum error. Expected [" + CalculateChecksum(packet) + "] Received [" + packet[packet.Length - 1] + "].");
			}
			// Only this packet's checksum is checked; the sample and log packets are used as
			// received.
			SetConfigurationFromCommandResponse(packet);
			byte[] dataBytes;

			// Stored counts are capped at 2500, which the count properties already do. If a packet
			// holds fewer points than the count, ExtractReadingsFromData stops at the end of the
			// data.
			int temperatureReadings = Math.Min((int)NumberOfDataPoints, MAX_TEMPERATURE_POINTS);
			uint temperatureReadingInterval = MeasurementInterval;
			// Code dealing with data that starts at offset 4, because there's a 4 byte length header we don't care about
			dataBytes = dataResult[index++];
			// Sample data starts after the 4-byte header, so the first point is read from offset
			// 4.
			TemperatureData = ExtractReadingsFromData(dataBytes, 4, temperatureReadings, temperatureReadingInterval);

			int batteryReadings = Math.Min((int)NumberOfBatteryPoints, MAX_BATTERY_POINTS);
			uint batteryReadingInterval = BatteryMeasurementInterval;
			dataBytes = dataResult[index++];
			// The second and third reads are battery then light, matching GetDataDownloadCommands.
			// BatteryData and LightData store into sensorData indexes 2 and 1.
			BatteryData = ExtractReadingsFromData(dataBytes, 4, batteryReadings, batteryReadingInterval);

			int lightReadings = Math.Min((int)NumberOfLightPoints, MAX_LIGHT_POINTS);
			uint lightReadingInterval = LightMeasurementInterval;
			dataBytes = dataResult[index++];
			LightData = ExtractReadingsFromData(dataBytes, 4, lightReadings, lightReadingInterval);

			byte[] logPacket = dataResult[index++];
			// Log entries occupy the packet between the 4-byte header and the trailing checksum. A
			// 23-byte packet gives 23 - 1 - 4 = 18 bytes, which is three 6-byte entries.
			Logs = ExtractLogsFromData(logPacket, 4, logPacket.Length - 1 - 4).ToList();
		}

		/// <summary>
		/// A single log download whose reply ProcessLogDownloadResponse decodes.
		/// </summary>
		public IEnumerable<Tuple<byte, byte[]>> GetLogDownloadCommands()
		{
			yield return Tuple.Create((byte)TTGeoEagleCommand.DownloadLogs, new byte[] { 0 });
		}

		/// <summary>
		/// Uses the first reply with the same layout as the log packet in a full download. There is
		/// no checksum check here, and an empty result throws from the list indexer.
		/// </summary>
		public void ProcessLogDownloadResponse(IEnumerable<byte[]> result)
		{
			var dataResult = result.ToList();
			byte[] packet = dataResult[0];
			Logs = ExtractLogsFromData(packet, 4, packet.Length - 1 - 4).ToList();
		}

		public void SetStopButtonEnable(bool value)
		{
			StopButtonEnable = value;
		}

		/// <summary>
		/// Fixed identifier string for this device type.
		/// </summary>
		public override string MonitorType
		{
			get
			{
				return "TTGeoEagle";
			}
		}
		#endregion
		
		#region Data Management
		/// <summary>
		/// Null until a data or log download has been processed; each download replaces the whole
		/// collection.
		/// </summary>
		public ICollection<TTGeoEagleLogEntry> Logs
		{
			get;
			private set;
		}

		/// <summary>
		/// Holds 'Time' after ProcessStatusResponse; this class adds no other keys.
		/// </summary>
		public Dictionary<string, object> Status
		{
			get;
			private set;
		}

		/// <summary>
		/// sensorData index 0 is temperature, 1 is light and 2 is battery. GetXDocument and
		/// PopulateFromXml handle only index 0.
		/// </summary>
		public SensorData TemperatureData
		{
			get
			{
				return sensorData[0];
			}
			private set
			{
				sensorData[0] = value;
			}
		}

		public SensorData LightData
		{
			get
			{
				return sensorData[1];
			}
			private set
			{
				sensorData[1] = value;
			}
		}

		public SensorData BatteryData
		{
			get
			{
				return sensorData[2];
			}
			private set
			{
				sensorData[2] = value;
			}
		}
		#endregion
		
		#region Config Values
		/// <summary>
		/// Read-only fields decode through EndianPad, so a 2-byte area converts directly to ushort.
		/// </summary>
		public override ushort ProductId
		{
			get
			{
				return MemoryMapToUShort(configMemoryMap.GetMappedMemory("Product ID Number"));
			}
		}

		public override ushort FirmwareVersion
		{
			get
			{
				return MemoryMapToUShort(configMemoryMap.GetMappedMemory("Firmware Version Number"));
			}
		}
		/// <summary>
		/// Get the serial number of the Temptale.
		/// </summary>
		/// <value>The serial number of the tag.</value>
		public override string SerialNumber
		{
			get
			{
				// Decoded through GetConfigValue, so the 10-byte ASCII area comes back with its
				// whitespace and null padding trimmed.
				return ($"{GetConfigValue("AlphaNumeric SN")}");
			}
			internal set
			{
				// Encoded as ASCII, so any character outside that range is stored as '?'.
				byte[] data = Encoding.ASCII.GetBytes(value);
				configMemoryMap.SetMappedMemory("AlphaNumeric SN", data, true, false);
			}
		}

		/// <summary>
		/// Gets the number of customer resets.
		/// </summary>
		/// <value>The customer resets.</value>
		public override ushort CustomerResets
		{
			get
			{
				// The area is one byte, so the result is always 0 to 255.
				return MemoryMapToByte(configMemoryMap.GetMappedMemory("Number Customer of Resets"));
			}
			internal set
			{
				// The value is cast to byte, so in the default unchecked context only its low byte
				// is stored: 300 is written as 44.
				configMemoryMap.SetMappedMemory("Number Customer of Resets", bitConverter.GetBytes((byte)value), true, false);
			}
		}

		public override UserInfoEncoding UserInfoCharacterSet
		{
			get
			{
				// Reads part of the character-set byte through GetMappedMemoryPartialByte with
				// argument 15. Any value that is not ASCII, Unicode or UTF8 reads back as ASCII,
				// so the encoding switches in GetConfigValue and SetConfigValue always find a
				// match.
				byte encValue = configMemoryMap.GetMappedMemoryPartialByte("User Information Character Set", 15);
				var encEnum = (UserInfoEncoding)encValue;
				switch (encEnum)
				{
					case UserInfoEncoding.ASCII:
					case UserInfoEncoding.Unicode:
					case UserInfoEncoding.UTF8:
						return encEnum;
					default:
						return UserInfoEncoding.ASCII;
				}
			}
			// An unsupported value is stored as ASCII rather than rejected.
			set
			{
				switch (value)
				{
					case UserInfoEncoding.ASCII:
					case UserInfoEncoding.Unicode:
					case UserInfoEncoding.UTF8:
						break;
					default:
						value = UserInfoEncoding.ASCII;
						break;
				}
				byte mapValue = (byte)value;
				configMemoryMap.SetMappedMemoryPartialByte("User Information Character Set", 15, mapValue);
			}
		}

		public override EepromSize EepromSize
		{
			get
			{
				// Only 0 and 1 are mapped. Any other stored byte reports UNKNOWN, while the setter
				// throws for anything but the two sizes.
				switch (MemoryMapToByte(configMemoryMap.GetMappedMemory("EEPROM Size")))
				{
					case 0:
						return EepromSize.EEPROM_32K;
					case 1:
						return EepromSize.EEPROM_64K;
				}
				return EepromSize.UNKNOWN;
			}
			internal set
			{
				byte val;
				switch (value)
				{
					case EepromSize.EEPROM_32K:
						val = 0;
						break;
					case EepromSize.EEPROM_64K:
						val = 1;
						break;
					default:
						throw new Exception("Cannot set TTGeoEagle EEPROM size to " + value);
				}
				configMemoryMap.SetMappedMemory("EEPROM Size", bitConverter.GetBytes(val), true, false);
			}
		}

		public override ushort NumberOfDataPoints
		{
			get
			{
				// Capped at 2500, so a larger stored count never asks for points past the end of
				// the temperature block.
				var dataPoints = MemoryMapToUShort(configMemoryMap.GetMappedMemory("Number of Stored Datapoints"));
				return Math.Min(dataPoints, (ushort)MAX_TEMPERATURE_POINTS);
			}
		}
		
		/// <summary>
		/// Returns the same capped value as NumberOfDataPoints.
		/// </summary>
		public ushort NumberOfTemperaturePoints
		{
			get
			{
				return NumberOfDataPoints;
			}
		}

		public ushort NumberOfBatteryPoints
		{
			get
			{
				var dataPoints = MemoryMapToUShort(configMemoryMap.GetMappedMemory("Number of Stored Battery Samples"));
				return Math.Min(dataPoints, (ushort)MAX_BATTERY_POINTS);
			}
		}

		public ushort NumberOfLightPoints
		{
			get
			{
				var dataPoints = MemoryMapToUShort(configMemoryMap.GetMappedMemory("Number of Stored Light Samples"));
				return Math.Min(dataPoints, (ushort)MAX_LIGHT_POINTS);
			}
		}

		/// <summary>
		/// Unlike the sample counts, this value is not capped.
		/// </summary>
		public ushort NumberOfLocationPoints
		{
			get
			{
				return MemoryMapToUShort(configMemoryMap.GetMappedMemory("Number of Stored Location Data"));
			}
		}

		

		/// <summary>
		/// Byte values sent as the first item of each command tuple. The command table and
		/// VerifyConfigure compare against them after casting to byte.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
		public enum TTGeoEagleCommand : byte
		{
			// Communications
			GetDeviceConfiguration = 0x89,
			DataOnlyDownload = 0x8A,
			TerminateCommunications = 0x38,
			InitiateSystemReset = 0x53,

			// Real Time Commands
			SetClock = 0x65,
			InitializeUnitToSleep = 0x67,
			StartUnit = 0x68,
			StopUnit = 0x69,

			// Engineering Commands
			EEPROMRead = 0x74,
			EEPROMWrite = 0x75,
			RetreiveFTMTestReport = 0x87,
			RetreiveCurrentTime = 0x88,
			ModifyDeviceOperationMode = 0x80,

			//Cellular Commands
			GetRadioInfo = 0x81,
			SendATCommands = 0x82,
			EnableDisableModem = 0x83,

			//Module POST Commands
			ReadSensorsStatus = 0x84,
			DownloadLogs = 0x85,
			FullEEPROMWrite = 0x86,
		}

        #region Command and response handling

		/// <summary>
		/// Splits a log region into 6-byte entries: a code byte, a power-on-state byte and a 4-byte
		/// seconds timestamp. Only whole entries that fit inside both length and the array are
		/// produced, and a trailing partial entry is dropped. This is a lazy iterator, so callers
		/// materialize it with ToList.
		/// </summary>
		private System.Collections.Generic.IEnumerable<TTGeoEagleLogEntry> ExtractLogsFromData(byte[] dataBytes, int offset, int length)
		{
			for (int i = 0; i + 6 <= length; i += 6)
			{
				var pos = i + offset;
				// Stops without error when the declared length runs past the actual packet.
				if (pos + 6 > dataBytes.Length)
				{	// avoid indexing out of range
					yield break;
				}
				var LogCode = dataBytes[pos];
				var PowerOnState = dataBytes[pos + 1];
				var timestamp = MemoryMapToDateTime(dataBytes.Skip(pos + 2).Take(4).ToArray());
				var entry = new TTGeoEagleLogEntry(timestamp, PowerOnState, LogCode);
				yield return entry;
			}
		}

		/// <summary>
		/// Builds a sample series starting at StartTime with StartUpDelay and the given interval,
		/// adding one ushort per 2 bytes from offset. With offset 4 and 3 points it reads bytes
		/// 4-5, 6-7 and 8-9. It stops early if the array ends, so a short packet yields fewer
		/// points instead of throwing.
		/// </summary>
		private SensorData ExtractReadingsFromData(byte[] dataBytes, int offset, int numberOfPoints, uint interval)
		{
			// StartTime and StartUpDelay are read from the configuration image, which must already
			// hold the matching configuration.
			LegacySensorData data = new LegacySensorData(StartTime, StartUpDelay, interval);
			for (int i = 0; i < numberOfPoints; i++)
			{
				int pos = offset + (2 * i);
				if (dataBytes.Length < pos + 2)
				{
					break;
				}
				ushort p = bitConverter.ToUInt16(dataBytes, pos);
				data.AddDatapoint(p);
			}
			return data;
		}

		/// <summary>
		/// Only checks that the data covers the configuration image; shorter sample blocks are
		/// tolerated later by ExtractReadingsFromData.
		/// </summary>
		protected bool DownloadAllDataVerified(byte[] data)
		{
			int requiredLength = configMemoryMap.MapSize;
			if (data.Length < requiredLength)
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Extends the base XML. It re-encodes the user information and serial number, rebuilds
		/// Configuration from the memory map, and inserts the temperature series and certificate.
		/// </summary>
		protected override XDocument GetXDocument(CultureInfo xmlCulture)
		{
			// User Information is replaced with text decoded using the stored character set and
			// escaped by ConvertAndEscapeXmlValue; UnEscapeXmlValue undoes the same escape on
			// import.
			XDocument ret = base.GetXDocument(xmlCulture);
			// Make sure the "User Information" is entity encoded or we lose spaces in the conversion to XML
			XElement getUserInfo = ret.Root.Descendants("UserInformation").FirstOrDefault();
			if (getUserInfo != null)
			{
				getUserInfo.Value = ConvertAndEscapeXmlValue($"{GetConfigValue("User Information")}");
			}

			// A loop over a one-element array; adding a name here applies the same escaping to
			// another base element.
			foreach (string name in new string[] { "SerialNumber" })
			{
				var node = ret.Root.Descendants(name).FirstOrDefault();
				if (node != null)
				{
					// Make sure the value is entity encoded or we lose spaces in the conversion to XML
					node.Value = ConvertAndEscapeXmlValue(node.Value);
				}
			}

			XElement GetConfiguration = ret.Root.Element("Configuration");
			// Whatever the base document put in Configuration is discarded, and every child is
			// rebuilt from the memory map.
			GetConfiguration.RemoveAll();
			foreach (var key in ConfigurationProperties)
			{
				var upperKey = key.ToUpperInvariant();
				// Reserved and unused areas, matched case-insensitively by prefix, are not
				// exported; PopulateFromXml skips the same prefixes.
				if (upperKey.StartsWith("RESERVE") || upperKey.StartsWith("UNUSED"))
				{
					continue;
				}
				// Element names come from EscapeXmlName, and import must compute the same name to
				// find each value.
				var escapedKey = EscapeXmlName(key);
				var value = GetConfigValue(key);
				// An area whose type GetConfigValue cannot convert throws on the line above, so
				// export fails rather than skipping it.
				if (value != null)
				{
					var escapedValue = ConvertAndEscapeXmlValue(value);
					var newElement = new XElement(escapedKey, escapedValue);
					GetConfiguration.Add(newElement);
				}
			}

			// Add the Sensor data into its XML element
			var dataElement = new XElement("Sensor", new XAttribute("index", SensorIndex.Sensor1), sensorData[0].GetXElement());
			// Only temperature (index 0) is exported, as Sensor1, placed right after
			// Data/StatusWhenRead; the base document must contain that element.
			ret.Element("Data").Element("StatusWhenRead").AddAfterSelf(dataElement);

			// Create the Certificate element
			XElement certElement = Certificate.GetXElement(xmlCulture)[SensorIndex.Sensor1];
			// The Sensor1 certificate is nested inside the sensor element.
			dataElement.Add(certElement);

			return ret;
		}

		/// <summary>
		/// Loads the image only if the payload between the header and tail is at least the writable
		/// area; otherwise it returns without changes and without error. For example, with
		/// WritableArea 600, a 604-byte reply with header 4 and tail 1 has 599 bytes and is
		/// ignored.
		/// </summary>
		private void SetConfigurationInternal(byte[] dataBytes, int headerBytes, int bytesToExcludeAtEnd)
		{
			int writeAreaToCheck = configMemoryMap.WritableArea;
			if (dataBytes.Length - (headerBytes + bytesToExcludeAtEnd) < writeAreaToCheck)
			{
				return;
			}
			configMemoryMap.ReadFromBytes(dataBytes, headerBytes, bytesToExcludeAtEnd, 0);

		}

		/// <summary>
		/// Device replies carry a 4-byte length header and a trailing checksum byte, and both are
		/// excluded from the image.
		/// </summary>
		private void SetConfigurationFromCommandResponse(byte[] data)
		{
			// Data starts with a 4 byte length descriptor
			// The end of the data also has a checksum
			byte[] dataPortion = data;
			int headerBytes = 4;
			int tailerBytes = 1;
			SetConfigurationInternal(dataPortion, headerBytes, tailerBytes);
		}

		/// <summary>
		/// Loads one named area from a read reply. Unlike SetConfigurationInternal, it rejects a
		/// corrupt or short packet with an exception.
		/// </summary>
		private void ProcessReadConfigItemResponse(string name, byte[] packet, bool overwriteNonWritable = false)
		{
			// Make sure the data is OK
			if (!VerifyChecksum(packet))
			{
				throw new Exception("Packetized data checksum error. Expected [" + CalculateChecksum(packet) + "] Received [" + packet[packet.Length - 1] + "].");
			}
			// Skip the 4 byte length header and the trailing checksum
			int dataLength = packet.Length - 4 - 1;
			// A packet needs at least 5 bytes, for the header and checksum, to carry zero data
			// bytes.
			if (dataLength < 0)
			{
				throw new Exception("Packet data too small.");
			}
			configMemoryMap.SetMappedMemory(name, packet.Skip(4).Take(dataLength).ToArray(), true, overwriteNonWritable);
		}

		/// <summary>
		/// Restores the configuration from exported XML, then rebuilds the temperature series and
		/// certificate. Values go through the private SetConfigValue with overwriteNonWritable
		/// true, so areas the map treats as non-writable are restored too.
		/// </summary>
		internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
		{
			XElement configElement = xdoc.Root.Element("Configuration");

			var allKeys = ConfigurationProperties.ToList();
			allKeys.Remove("User Information Character Set");
			// The character set is applied first so that "User Information" is decoded with it
			var charsetKey = "User Information Character Set";
			// The character set is moved to the front of the key list, so it is stored before
			// 'User Information' is encoded with it.
			allKeys.Insert(0, charsetKey);
			foreach (var key in allKeys)
			{
				var upperKey = key.ToUpperInvariant();
				if (upperKey.StartsWith("RESERVE") || upperKey.StartsWith("UNUSED"))
				{
					continue;
				}
				// Name and value escaping mirror GetXDocument, and keys with no matching element
				// keep their current value.
				var escapedKey = EscapeXmlName(key);
				var xEle = configElement.Descendants(escapedKey).FirstOrDefault();
				if (xEle != null)
				{
					string escapedValue = xEle.Value;
					var value = UnEscapeXmlValue(escapedValue);
					if (value != null)
					{
						// SetConfigValue converts the string per area type: numbers through
						// uint.TryParse, dates through DateTime.TryParse, and text through the
						// chosen encoding.
						SetConfigValue(key, value, true);
					}
				}
			}
			// Repopulate the Sensor data from the XML data
			sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
			// Built after the configuration loop, so StartTime, StartUpDelay and
			// MeasurementInterval reflect the imported values.
			TemperatureData.PopulateFromXml(xdoc, xmlCulture, SensorIndex.Sensor1, StartTime, StartUpDelay, MeasurementInterval);
			Certificate.PopulateFromXml(xdoc, xmlCulture);
		}

		/// <summary>
		/// A raw image with no header or checksum, loaded under the same writable-area length
		/// check.
		/// </summary>
		internal override void SetConfiguration(object data)
		{
			byte[] dataBytes = (byte[])data;
			int headerBytes = 0;
			int tailerBytes = 0;
			SetConfigurationInternal(dataBytes, headerBytes, tailerBytes);
		}
        #endregion
		
		/// <summary>
		/// Decodes a raw EEPROM image: configuration first, then three fixed 5000-byte blocks for
		/// temperature, battery and light. Input shorter than MapSize is ignored entirely.
		/// </summary>
		internal override void DownloadAll(object data)
		{
			byte[] dataBytes = (byte[])data;
			if (DownloadAllDataVerified(dataBytes))
			{
				int pos = 0;
				// The configuration is loaded before the counts and intervals below are read,
				// because they come from it.
				configMemoryMap.ReadFromBytes(dataBytes, pos, 0, 0);
				pos += configMemoryMap.MapSize;

				int temperatureMaxDataPoints = MAX_TEMPERATURE_POINTS;
				int temperatureReadings = Math.Min(NumberOfDataPoints, temperatureMaxDataPoints);
				uint temperatureReadingInterval = MeasurementInterval;
				TemperatureData = ExtractReadingsFromData(dataBytes, pos, temperatureReadings, temperatureReadingInterval);
				// Offsets advance by full capacity, not by stored count. With MapSize M the blocks
				// start at M, M + 5000 and M + 10000, the same layout GetDataDownloadCommands
				// reads.
				pos += temperatureMaxDataPoints * 2;

				int batteryMaxDataPoints = MAX_BATTERY_POINTS;
				int batteryReadings = Math.Min(NumberOfBatteryPoints, batteryMaxDataPoints);
				uint batteryReadingInterval = BatteryMeasurementInterval;
				BatteryData = ExtractReadingsFromData(dataBytes, pos, batteryReadings, batteryReadingInterval);
				pos += batteryMaxDataPoints * 2;

				int lightMaxDataPoints = MAX_LIGHT_POINTS;
				int lightReadings = Math.Min(NumberOfLightPoints, lightMaxDataPoints);
				uint lightReadingInterval = LightMeasurementInterval;
				LightData = ExtractReadingsFromData(dataBytes, pos, lightReadings, lightReadingInterval);
				pos += lightMaxDataPoints * 2;
			}
		}

		#region String Helper Methods
		/// <summary>
		/// Resets, through DefaultOrClear, each area the definition lists for initialization.
		/// </summary>
		internal override void InitializeForConfiguration()
		{
			foreach (var key in CONFIG_MEMORY_MAP_DEFINITION.KeysToClearForInitialization)
			{
				configMemoryMap.DefaultOrClear(key);
			}
		}

		/// <summary>
		/// Overload taking a map location; it narrows the location and size to ushort.
		/// </summary>
		private static byte[] EepromReadParameters(Modular.MemoryMap.MapEntryLocation location)
		{
			return EepromReadParameters((ushort)location.Location, (ushort)location.Size);
		}
		/// <summary>
		/// Parameter layout is a 2-byte little-endian location, then a 2-byte length. Reading 5000
		/// bytes at 600 gives 58 02 88 13.
		/// </summary>
		private static byte[] EepromReadParameters(ushort location, ushort length)
		{
			byte[] locationBytes = bitConverter.GetBytes(location);
			byte[] lengthBytes = bitConverter.GetBytes(length);

			byte[] ret = locationBytes.Concat(lengthBytes).ToArray();
			return ret;
		}

		/// <summary>
		/// Parameter layout is a 2-byte location, a 2-byte data length, then the data. Writing 300
		/// bytes at 0 starts 00 00 2C 01, and VerifyConfigure reads the location and length back
		/// from these first four bytes.
		/// </summary>
		private static byte[] EepromFullWriteParameters(ushort location, byte[] data)
		{
			var packet = new byte[data.Length + 4];
			var locationBytes = bitConverter.GetBytes(location);
			Buffer.BlockCopy(locationBytes, 0, packet, 0, 2);
			var dataLengthBytes = bitConverter.GetBytes((ushort)data.Length);
			Buffer.BlockCopy(dataLengthBytes, 0, packet, 2, 2);
			Buffer.BlockCopy(data, 0, packet, 4, data.Length);
			return packet;
		}

		/// <summary>
		/// Fits little-endian bytes to an exact width. Equal length is returned as is, shorter
		/// input is zero-filled at the high end, and longer input keeps only the first size bytes.
		/// For example, 10 0E padded to 4 gives 10 0E 00 00, which is 3600.
		/// </summary>
		private static byte[] EndianPad(byte[] data, int size)
		{
			if (data.Length == size)
			{
				return data;
			}

			byte[] newData = new byte[size];
			int offset = 0;
			if (data.Length < size)
			{
				// Little endian, pad to the left, bitConverter.ToInt64(new byte[] {0xFF, 0xFF, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00}, 0) == 65535
				Buffer.BlockCopy(data, 0, newData, offset, data.Length);
			}
			else if (data.Length > size)
			{
				// Truncation keeps the low-order bytes, so a value too large for the target width
				// loses its high bytes.
				Buffer.BlockCopy(data, offset, newData, 0, size);
			}
			return newData;
		}

		/// <summary>
		/// A reply is valid when its last byte equals the sum of the bytes between its first and
		/// last bytes.
		/// </summary>
		private static bool VerifyChecksum(byte[] serialResponse)
		{
			byte checksum = CalculateChecksum(serialResponse);
			return serialResponse[serialResponse.Length - 1] == checksum;
		}

		/// <summary>
		/// Sums bytes 1 through Length - 2 modulo 256, excluding the first byte and the checksum
		/// byte itself. For example, 89 01 02 03 sums to 01 + 02 = 03, which matches the last byte.
		/// Callers report this value as 'Expected' in their error messages.
		/// </summary>
		private static byte CalculateChecksum(byte[] serialResponse)
		{
			byte checksum = 0;

			// Exclude the first byte as it's not part of the checksum
			for (int i = 1; i < serialResponse.Length - 1; i++)
			{
				checksum += serialResponse[i];
			}
			return checksum;
		}

		/// <summary>
		/// Compares length bytes from each offset, returning false for a null array or a range past
		/// either end. The work is split into 8-byte blocks plus a remainder checked as 4, 2 and 1
		/// bytes, so length 15 is one block plus 4 + 2 + 1. The build must allow unsafe code.
		/// </summary>
		private unsafe static bool ByteArrayCompare(byte[] a1, int a1offset, byte[] a2, int a2offset, int length)
		{
			if (a1 == null || a2 == null) return false;
			if (a1offset + length > a1.Length || a2offset + length > a2.Length) return false;

			// Get number of 8 byte chunks
			int hits = length / 8;
			// Get remaining bytes (0-7)
			int part = length & 7;

			// Setup 2 byte pointers
			fixed (byte* p1 = a1, p2 = a2)
			{
				// The fixed statement pins both arrays while the pointers are moved from the array
				// bases to the offsets and dereferenced.
				byte* x1 = p1;
				byte* x2 = p2;

				// Advance both pointers to the offsets in the two arrays
				x1 += a1offset;
				x2 += a2offset;

				// Compare 8 bytes at a time
				for (int i = 0; i < hits; i++, x1 += 8, x2 += 8)
				{
					if (*(long*)x1 != *(long*)x2)
					{
						return false;
					}
				}

				// Handle rest of data
				if ((part & 4) != 0)
				{
					// Each bit of length & 7 is checked once, widest first, and the pointers
					// advance exactly past the bytes already compared.
					if (*(int*)x1 != *(int*)x2)
					{
						return false;
					}
					x1 += 4;
					x2 += 4;
				}
				if ((part & 2) != 0)
				{
					if (*(short*)x1 != *(short*)x2)
					{
						return false;
					}
					x1 += 2;
					x2 += 2;
				}
				if ((part & 1) != 0)
				{
					if (*x1 != *x2)
					{
						return false;
					}
				}
				// Otherwise, all bytes were equal
				return true;
			}
		}

		/// <summary>
		/// Turns an area name into an XML element name: title case, remove whitespace, then encode
		/// characters not allowed in names. 'Trip Number' becomes TripNumber. 'AlphaNumeric SN'
		/// becomes AlphanumericSN, because title casing lowercases the rest of a mixed-case word
		/// but leaves all-capital words. '@' is encoded as _x0040_.
		/// </summary>
		private static string EscapeXmlName(string name)
		{
			name = XML_TITLE_TEXT_INFO.ToTitleCase(name);
			name = new string(name.ToCharArray().Where(c => !char.IsWhiteSpace(c)).ToArray());
			name = XmlConvert.EncodeName(name);
			return name;
		}

		/// <summary>
		/// Undoes the SecurityElement.Escape applied by ConvertAndEscapeXmlValue. '&amp;amp;' is
		/// replaced last, so text that was originally '&amp;lt;', exported as '&amp;amp;lt;', comes
		/// back as '&amp;lt;' and not '&lt;'. It returns a string despite the object return type.
		/// </summary>
		private static object UnEscapeXmlValue(string xmlValue)
		{
			return xmlValue.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
		}
		/// <summary>
		/// Formats the listed value types with XmlConvert and anything else with string
		/// concatenation. It then keeps only printable ASCII and escapes the XML special
		/// characters.
		/// </summary>
		private static string ConvertAndEscapeXmlValue(object value)
		{
			string valStr;

			// all possible "Value Types"
			if (value is bool)
			{
				valStr = XmlConvert.ToString((bool)value);
			}
			else if (value is byte)
			{
				valStr = XmlConvert.ToString((byte)value);
			}
			else if (value is char)
			{
				valStr = XmlConvert.ToString((char)value);
			}
			else if (value is DateTime)
			{
				// Dates use a fixed 'yyyy-MM-dd HH:mm:ss' layout without a zone, which
				// ConvertDateTimeFromStringIfPossible parses back on import.
				valStr = XmlConvert.ToString((DateTime)value, "yyyy-MM-dd HH:mm:ss");
			}
			else if (value is DateTimeOffset)
			{
				valStr = XmlConvert.ToString((DateTimeOffset)value);
			}
			else if (value is decimal)
			{
				valStr = XmlConvert.ToString((decimal)value);
			}
			else if (value is double)
			{
				valStr = XmlConvert.ToString((double)value);
			}
			else if (value is Int16)
			{
				valStr = XmlConvert.ToString((short)value);
			}
			else if (value is Int32)
			{
				valStr = XmlConvert.ToString((int)value);
			}
			else if (value is Int64)
			{
				valStr = XmlConvert.ToString((long)value);
			}
			else if (value is SByte)
			{
				valStr = XmlConvert.ToString((sbyte)value);
			}
			else if (value is Single)
			{
				valStr = XmlConvert.ToString((float)value);
			}
			else if (value is TimeSpan)
			{
				valStr = XmlConvert.ToString((TimeSpan)value);
			}
			else if (value is UInt16)
			{
				valStr = XmlConvert.ToString((ushort)value);
			}
			else if (value is UInt32)
			{
				valStr = XmlConvert.ToString((uint)value);
			}
			else if (value is UInt64)
			{
				valStr = XmlConvert.ToString((ulong)value);
			}
			else
			{
				valStr = value + "";
			}
			// Keep printable ASCII characters only
			valStr = Regex.Replace(valStr, "[^\\u0020-\\u007E]+", String.Empty);
			// Characters outside 0x20-0x7E, including tabs, line breaks and accented letters, are
			// removed before escaping, so such text does not survive an export and import.
			// SecurityElement.Escape then replaces ampersand, angle brackets and both quote
			// characters.
			return SecurityElement.Escape(valStr);
		}
		#endregion

		#region State of Monitor Methods
		/// <summary>
		/// Encodes a value for its area and writes it to the map. A name like 'Control Byte 0:4'
		/// addresses bit 4 of a byte area. The bit is set only when the value is a uint, or a
		/// string parsing to one, that is nonzero; any other value, including a bool, clears it. A
		/// name whose suffix is not a number, or whose area is not a byte, falls through and is
		/// looked up whole.
		/// </summary>
		private void SetConfigValue(string name, object value, bool overwriteNonWritable)
		{
			// Is this a "bit position packed into a byte" variable?
			if (name.Contains(':'))
			{
				string packedName = name.Substring(0, name.IndexOf(':'));
				string bitPosSuffix = name.Substring(name.IndexOf(':') + 1);
				int bitPos;
				if (int.TryParse(bitPosSuffix, out bitPos))
				{
					// It is indeed a specific bit entry in one of the packed bit options
					if (CONFIG_MEMORY_MAP_DEFINITION.ConfigAreaLookup.ContainsKey(packedName) &&
						CONFIG_MEMORY_MAP_DEFINITION.ConfigAreaLookup[packedName].Type == TypeCode.Byte)
					{
						value = ConvertUIntFromStringIfPossible(value);
						bool boolValue = (value is uint) && (uint)value != 0;
						configMemoryMap.SetMappedMemoryBit(packedName, bitPos, boolValue);
						return;
					}
				}
			}

			byte[] data;
			// Numeric strings become uint first, and Convert then narrows them. A value that
			// doesn't fit, such as '300' for a Byte area, throws OverflowException, and a
			// non-numeric string is left for Convert to parse or reject.
			switch (CONFIG_MEMORY_MAP_DEFINITION.ConfigAreaLookup[name].Type)
			{
				case TypeCode.Byte:
					value = ConvertUIntFromStringIfPossible(value);
					data = new byte[] { Convert.ToByte(value) };
					break;
				case TypeCode.UInt16:
					value = ConvertUIntFromStringIfPossible(value);
					data = bitConverter.GetBytes(Convert.ToUInt16(value));
					break;
				case TypeCode.UInt32:
					value = ConvertUIntFromStringIfPossible(value);
					data = bitConverter.GetBytes(Convert.ToUInt32(value));
					break;
				case TypeCode.DateTime:
					// A string that DateTime.TryParse cannot read stays a string, and the cast to
					// DateTime below then throws InvalidCastException.
					value = ConvertDateTimeFromStringIfPossible(value);
					data = DateTimeToMemoryMap((DateTime)value);
					break;
				case TypeCode.String:
					{
						Encoding encoding;
						// Same encoding choice as GetConfigValue, so a value written here and read
						// back there uses one character set.
						if (name == "User Information")
						{
							var encType = UserInfoCharacterSet;
							switch (encType)
							{
								case UserInfoEncoding.ASCII:
									encoding = Encoding.ASCII;
									break;
								case UserInfoEncoding.UTF8:
									encoding = Encoding.UTF8;
									break;
								case UserInfoEncoding.Unicode:
									encoding = Encoding.Unicode;
									break;
								default:
									throw new Exception("Unknown encoding [" + encType + "].");
							}
						}
						else
						{
							encoding = Encoding.ASCII;
						}
						// Null text is stored as the bytes of an empty string, while a non-string
						// value makes the cast below throw.
						if (value == null)
						{
							value = string.Empty;
						}
						data = encoding.GetBytes((string)value);
						break;
					}
				default:
					throw new Exception("TTGeoEagle does not know how to convert [" + name + "].");
			}
			// overwriteNonWritable is true only when the call comes from PopulateFromXml.
			configMemoryMap.SetMappedMemory(name, data, true, overwriteNonWritable);
		}

		/// <summary>
		/// Turns a string into a uint when uint.TryParse accepts it, so '42' gives 42u. Negative,
		/// decimal or non-numeric strings, and all non-string values, pass through unchanged.
		/// </summary>
		private object ConvertUIntFromStringIfPossible(object value)
		{
			if (value is string)
			{
				uint tmp;
				if (uint.TryParse(value.ToString(), out tmp))
				{
					return tmp;
				}
			}
			return value;
		}

		/// <summary>
		/// Same pattern for dates, parsed by DateTime.TryParse under the current culture.
		/// </summary>
		private object ConvertDateTimeFromStringIfPossible(object value)
		{
			if (value is string)
			{
				DateTime tmp;
				if (DateTime.TryParse(value.ToString(), out tmp))
				{
					return tmp;
				}
			}
			return value;
		}

		/// <summary>
		/// These helpers pad or truncate through EndianPad before converting, so the area size need
		/// not match the target width.
		/// </summary>
		protected byte MemoryMapToByte(byte[] data)
		{
			return bitConverter.ToByte(EndianPad(data, sizeof(byte)), 0);
		}

		protected ushort MemoryMapToUShort(byte[] data)
		{
			return bitConverter.ToUInt16(EndianPad(data, sizeof(ushort)), 0);
		}

		protected uint MemoryMapToUInt(byte[] data)
		{
			return bitConverter.ToUInt32(EndianPad(data, sizeof(uint)), 0);
		}

		/// <summary>
		/// Device timestamps are 4-byte seconds counts converted by Utilities.SecondsToDateTime;
		/// DateTimeToMemoryMap below produces the 4 bytes for the reverse direction.
		/// </summary>
		protected DateTime MemoryMapToDateTime(byte[] data)
		{
			uint seconds = MemoryMapToUInt(data);
			return Utilities.SecondsToDateTime(seconds);
		}

		protected byte[] DateTimeToMemoryMap(DateTime data)
		{
			uint seconds = Utilities.DateTimeToSeconds(data);
			return bitConverter.GetBytes(seconds);
		}
        #endregion

		#region XML Reading/Writing

		/// <summary>
		/// Area names from the definition's lookup, used as the keys for XML export and import.
		/// </summary>
		public IEnumerable<string> ConfigurationProperties
		{
			get
			{
				return CONFIG_MEMORY_MAP_DEFINITION.ConfigAreaLookup.Keys;
			}
		}

        #endregion
        #region Configuration Getters


        public override DateTime StartTime
        {
            get
            {
                return MemoryMapToDateTime(configMemoryMap.GetMappedMemory("Unit Start Time Stamp"));
            }
            protected set
            {
                configMemoryMap.SetMappedMemory("Unit Start Time Stamp", DateTimeToMemoryMap(value), true, false);
            }
        }

        public override DateTime StopTime
        {
            get
            {
                return MemoryMapToDateTime(configMemoryMap.GetMappedMemory("Unit Stop Time Stamp"));
            }
            protected set
            {
                configMemoryMap.SetMappedMemory("Unit Stop Time Stamp", DateTimeToMemoryMap(value), true, false);
            }
        }

        /// <summary>
        /// The raw byte is cast to the State enum, so values with no named member pass through
        /// unchanged.
        /// </summary>
        public override AbstractTemptale.State CommandByte
        {
            get
            {
                return (State)MemoryMapToByte(configMemoryMap.GetMappedMemory("Command Byte"));
            }
        }

        /// <summary>
        /// The interval area is 2 bytes, and the getter widens it to uint through EndianPad; the
        /// battery and light intervals below work the same way.
        /// </summary>
        public override uint MeasurementInterval
        {
            get
            {
                return MemoryMapToUInt(configMemoryMap.GetMappedMemory("Temperature Measurement Interval"));
            }
            set
            {
                configMemoryMap.SetMappedMemory("Temperature Measurement Interval", bitConverter.GetBytes(value), true, false);
            }
        }

        public uint BatteryMeasurementInterval
        {
            get
            {
                return MemoryMapToUInt(configMemoryMap.GetMappedMemory("Battery level sampling interval"));
            }
            set
            {
                configMemoryMap.SetMappedMemory("Battery level sampling interval", bitConverter.GetBytes(value), true, false);
            }
        }

        public uint LightMeasurementInterval
        {
            get
            {
                return MemoryMapToUInt(configMemoryMap.GetMappedMemory("Light Sensor sampling interval"));
            }
            set
            {
                configMemoryMap.SetMappedMemory("Light Sensor sampling interval", bitConverter.GetBytes(value), true, false);
            }
        }

        public override uint StartUpDelay
        {
            get
            {
                return MemoryMapToUInt(configMemoryMap.GetMappedMemory("Start-Up Delay Time"));
            }
            set
            {
                configMemoryMap.SetMappedMemory("Start-Up Delay Time", bitConverter.GetBytes(value), true, false);
            }
        }

        /// <summary>
        /// In the Control Byte 1 bit labels, bit 3 is the first temperature chamber test mode and
        /// bit 4 the second.
        /// </summary>
        public bool TestMode0Enable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 1", 3);
            }
            internal set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 1", 3, value);
            }
        }

        public bool TestMode1Enable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 1", 4);
            }
            internal set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 1", 4, value);
            }
        }

        public override bool StopButtonEnable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 1", 0);
            }
            internal set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 1", 0, value);
            }
        }

        /// <summary>
        /// Control Byte 0 bits used here follow the labels in SetUpMemoryMapDefinition: 0 battery,
        /// 1 light, 2 hibernate, 3 auto answer, 4 high alarm, 5 low alarm, 6 minimum battery, 7
        /// trip length.
        /// </summary>
        public virtual bool BatteryEventEnable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 0", 0);
            }
            internal set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 0", 0, value);
            }
        }

        public virtual bool LightEventEnable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 0", 1);
            }
            internal set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 0", 1, value);
            }
        }

        public virtual bool HibernateModeEnable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 0", 2);
            }
            internal set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 0", 2, value);
            }
        }

        public virtual bool AutoAnswerEnable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 0", 3);
            }
            internal set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 0", 3, value);
            }
        }

        public virtual bool MinimumBatteryVoltageEnable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 0", 6);
            }
            internal set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 0", 6, value);
            }
        }

        public virtual bool TripLengthLimitEnable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 0", 7);
            }
            internal set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 0", 7, value);
            }
        }
        #endregion
        #region Control Bits
        /// <summary>
        /// Control Byte 1 bits: 0 is the stop key, 1 the start key delay and 2 the stop key delay.
        /// </summary>
        public override bool StopButtonDelay
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 1", 2);
            }
            set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 1", 2, value);
            }
        }

        public virtual bool HiAlarmEnable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 0", 4);
            }
            set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 0", 4, value);
            }
        }

        public virtual bool LoAlarmEnable
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 0", 5);
            }
            set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 0", 5, value);
            }
        }

        /// <summary>
        /// Always reads false, and setting it always throws NotSupportedException.
        /// </summary>
        public override bool MultiDrop
        {
            get
            {
                return false;
            }
            internal set
            {
                throw new NotSupportedException("TTGeoEagle does not support MultiDrop");
            }
        }

        /// <summary>
        /// Always reads false, and setting it always throws NotSupportedException.
        /// </summary>
        public override bool LcdAlarmNotification
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException("TTGeoEagle does not support LcdAlarmNotification");
            }
        }

        public override bool StartButtonDelay
        {
            get
            {
                return configMemoryMap.GetMappedMemoryBit("Control Byte 1", 1);
            }
            set
            {
                configMemoryMap.SetMappedMemoryBit("Control Byte 1", 1, value);
            }
        }
        #endregion


        public override ushort SoftwareVersion
        {
            get
            {
                return MemoryMapToUShort(configMemoryMap.GetMappedMemory("Software Version Number"));
            }
            set
            {
                configMemoryMap.SetMappedMemory("Software Version Number", bitConverter.GetBytes(value), true, false);
            }
        }

        public override uint TripNumber
        {
            get
            {
                return MemoryMapToUInt(configMemoryMap.GetMappedMemory("Trip Number"));
            }
            set
            {
                configMemoryMap.SetMappedMemory("Trip Number", bitConverter.GetBytes(value), true, false);
            }
        }

        /// <summary>
        /// Raw bytes of the area with no decoding or trimming, unlike GetConfigValue("User
        /// Information").
        /// </summary>
        public override IEnumerable<byte> UserInformation
        {
            get
            {
                return configMemoryMap.GetMappedMemory("User Information");
            }
            set
            {
                configMemoryMap.SetMappedMemory("User Information", value.ToArray(), true, false);
            }
        }

        /// <summary>
        /// Gets the ICCID of the SIM card.
        /// </summary>
        /// <value>The ICCID of the SIM card.</value>
        public string ICCID
        {
            // ASCII text with surrounding whitespace and null padding trimmed, as for every text
            // area except User Information.
            get
            {
                return ($"{GetConfigValue("ICCID")}");
            }
        }

        /// <summary>
        /// Gets the IMEI of the Modem.
        /// </summary>
        /// <value>The IMEI of the Modem.</value>
        public string IMEI
        {
            // Decoded the same way as ICCID, from the 15-byte IMEI area.
            get
            {
                return ($"{GetConfigValue("IMEI")}");
            }
        }

        #endregion
	}
#pragma warning restore 1591
}
