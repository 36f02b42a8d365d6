/*
 * Models the VaxAlert multi-alarm logger on top of the shared multi-alarm base. Device settings
 * live as bits and bytes inside the base's configuration pages, and up to nine 11-byte alarm event
 * records are packed back to back into four extra 32-byte pages. A full download is trimmed of
 * skipped regions, then split in order into status, monitor information, multi-alarm status,
 * configuration pages (base pages first, then alarm pages) and 16-bit samples. The same fields are
 * written to and read back from XML and TTX/TTV documents, with alarm events going through
 * SetAlarmEvent and GetAlarmEvent.
 */
namespace Rennerex.Devices
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
    using System.Linq;
	using System.Xml.Linq;

	/// <summary>
	/// This class represents the Rennerex VaxAlert Multialarm device.
	/// </summary>
	public class VaxAlertMA : AbstractMultiAlarm
	{
        /// <summary>
        /// Zero-based event slots; the numeric value times 11 gives the record's byte offset in the
        /// alarm pages, so Event1 starts at 0 and Event9 at 88.
        /// </summary>
        public enum AlarmEventID
        {
            Event1, Event2, Event3, Event4, Event5, Event6, Event7, Event8, Event9
        }

        // Indices of the configuration pages
        private enum rennerexConfigPageID : uint { Page0, Page1, Page2 }
        /// <summary>
        /// Both enums only name page keys into the base's configuration page collections.
        /// </summary>
        private enum userConfigPageID : uint { Page0, Page1, Page2 }

        /// <summary>
        /// Field widths of one alarm event record in order: type, elapsed time, temperature area,
        /// event time.
        /// </summary>
        const int ALARM_TYPE_SIZE = 1;
        const int ELAPSED_TIME_SIZE = 3;
        const int TRIPPED_TEMP_SIZE = 3;
        const int EVENT_TIME_SIZE = 4;
        const int ALARM_EVENT_SIZE = ALARM_TYPE_SIZE + ELAPSED_TIME_SIZE + TRIPPED_TEMP_SIZE + EVENT_TIME_SIZE; // 11

        /// <summary>
        /// Snapshot of one alarm record whose values can only be set through the internal
        /// constructor.
        /// </summary>
        public struct AlarmEvent
        {
            public byte AlarmType { get; private set; }
            public uint ElapsedTime { get; private set; }
            public float TrippedTemperature { get; private set; }
            public DateTime EventTime { get; private set; }
            internal AlarmEvent(byte aType, uint elapTime, float trippedTemp, DateTime eTime)
                : this()
            {
                AlarmType = aType;
                ElapsedTime = elapTime;
                TrippedTemperature = trippedTemp;
                EventTime = eTime;
            }
        }

        /// <summary>
        /// Packs an event into its 11-byte record and writes it at the slot's offset, splitting it
        /// across two 32-byte pages when it crosses a boundary; undefined IDs are ignored. Example:
        /// Event3 (2) starts at byte 22 of page 0, so 10 bytes go there and the last byte starts
        /// page 1.
        /// </summary>
        void SetAlarmEvent(AlarmEventID eventID, AlarmEvent alarmEvent)
        {
            // Confirm that the ID is valid
            if (Enum.IsDefined(typeof(AlarmEventID), eventID))
            {
                // Convert alarm data to binary form so we can easily break them up into predefined areas
                byte[] alarmData = new byte[ALARM_EVENT_SIZE];
                int idxAlarmData = 0;

                alarmData[idxAlarmData] = alarmEvent.AlarmType;
                idxAlarmData += ALARM_TYPE_SIZE;

                Utilities.AssignBytes(alarmData, idxAlarmData, alarmEvent.ElapsedTime, ELAPSED_TIME_SIZE);
                idxAlarmData += ELAPSED_TIME_SIZE;

                // The temperature encoder fills the last two bytes of its 3-byte area (offset +2,
                // then +1), leaving the first byte zero; GetAlarmEvent reads the same two
                // positions.
                Utilities.SetpointToBytes(alarmEvent.TrippedTemperature, ref alarmData[idxAlarmData + 2], out alarmData[idxAlarmData + 1]);
                idxAlarmData += TRIPPED_TEMP_SIZE;

                Utilities.AssignBytes(alarmData, idxAlarmData, Utilities.DateTimeToSeconds(alarmEvent.EventTime), EVENT_TIME_SIZE);

                // Manufacturer has reserved space for total of 9 alarm events starting at 1024 which defines exactly 8 pages
                int eventOffset = (int)eventID * ALARM_EVENT_SIZE;
                // For Event9 (8): offset 88 gives page 2 at offset 24, so 8 bytes go there and 3
                // go to page 3, the last page created by the constructor.
                uint pageNum = (uint)eventOffset / 32;
                int pageOffset = eventOffset % 32;
                int pageBytesLeft = 32 - pageOffset;
                int numToCopyAtCurPage = pageBytesLeft >= ALARM_EVENT_SIZE ? ALARM_EVENT_SIZE : pageBytesLeft;
                int numToCopyAtNextPage = numToCopyAtCurPage == ALARM_EVENT_SIZE ? 0 : ALARM_EVENT_SIZE - numToCopyAtCurPage;

                // copy alarm data to current page
                Array.Copy(alarmData, 0, alarmEventPages[pageNum], pageOffset, numToCopyAtCurPage);

                // if there is still data left, copy it to the next page
                if (numToCopyAtNextPage > 0)
                {
                    Array.Copy(alarmData, numToCopyAtCurPage, alarmEventPages[pageNum + 1], 0, numToCopyAtNextPage);
                }
            }
        }

        /// <summary>
        /// Keys 0 to 3, each a 32-byte page; the 128 bytes hold the 99 bytes of nine records, and
        /// these pages follow the base configuration pages in every length calculation and copy.
        /// </summary>
        protected Dictionary<uint, byte[]> alarmEventPages = new Dictionary<uint, byte[]>();

        public VaxAlertMA()
		{
			// Alarm event area spans over pages 1024-1031 as defined by the manufacturer
			// however, there is only need to have 4 pages as we only support up to 9 alarm events.
            for (uint i = 0; i < 4; i++)
            {
                // Keys must be 0 to 3 in sequence because SetAlarmEvent looks pages up by computed
                // page number.
                alarmEventPages[i] = new byte[32];
            }
		}


		#region Abstract Class Implementation

		public override string MonitorType { get { return "VaxAlert MultiAlarm"; } }

        public override List<AlarmType> GetSupportedAlarmTypes()
        {
            return new List<AlarmType>
            {
                AlarmType.HighTempLimitSingle,
                AlarmType.HighTempLimitCumulative,
                AlarmType.LowTempLimitSingle,
                AlarmType.LowTempLimitCumulative
            };
        }
		public override List<AlarmID> GetSupportedAlarmIDs()
		{
			return new List<AlarmID>
			{
				AlarmID.Alarm1,
				AlarmID.Alarm2,
				AlarmID.Alarm3
			};
		}
		#endregion

		/// <summary>
		/// Read-only here; PopulateFromXml writes byte 24 directly.
		/// </summary>
		public byte ResetReason { get { return rennerexConfigPages[(uint)rennerexConfigPageID.Page0][24]; } }
		public bool AutoStopEnable
		{
			// Bit 4 of byte 26 in Rennerex page 0; the setter changes only that bit.
			get { return (rennerexConfigPages[(uint)rennerexConfigPageID.Page0][26] & (byte)1 << 4) != 0; }
			internal set
			{
				if (value)
				{
					rennerexConfigPages[(uint)rennerexConfigPageID.Page0][26] |= (byte)1 << 4;
				}
				else
				{
					rennerexConfigPages[(uint)rennerexConfigPageID.Page0][26] &= unchecked((byte)~(1 << 4));
				}
			}
		}
		public string AlphaNumericTripNumber
		{
			get
			{
				string ret = "";
				// Reads at most 12 characters from bytes 15 to 26 of page 1, stopping at the first
				// zero byte, with each byte taken as one character.
				for (int i = 0, j = 15; i < 12; i++, j++)
				{
					char c = (char)rennerexConfigPages[(uint)rennerexConfigPageID.Page1][j];
					if (c == 0)
						break;
					ret += c;
				}
				return ret;
			}
			set
			{
				// Longer values are cut to 12 and shorter ones padded with zero bytes so older
				// characters are overwritten; each char is cast to byte, keeping only its low 8
				// bits.
				if (value.Length > 12)
					value = value.Substring(0, 12);
				value = value.PadRight(12, '\0');
				for (int i = 0, j = 15; i < 12; i++, j++)
				{
					rennerexConfigPages[(uint)rennerexConfigPageID.Page1][j] = (byte)value[i];
				}
			}
		}

		public bool LowBatteryCheckEnable
		{
			// Bit 6 of byte 6 in user page 0; the setter changes only that bit.
			get { return (userConfigPages[(uint)userConfigPageID.Page0][6] & 1 << 6) != 0; }
			internal set
			{
				if (value)
				{
					userConfigPages[(uint)userConfigPageID.Page0][6] |= 1 << 6;
				}
				else
				{
					userConfigPages[(uint)userConfigPageID.Page0][6] &= unchecked((byte)~(1 << 6));
				}
			}
		}
		public byte LowBatteryMeasurementInterval
		{
			get { return userConfigPages[(uint)userConfigPageID.Page0][18]; }
			internal set { userConfigPages[(uint)userConfigPageID.Page0][18] = value; }
		}
		public byte LowBatteryVoltageThreshold
		{
			get { return userConfigPages[(uint)userConfigPageID.Page0][19]; }
			internal set { userConfigPages[(uint)userConfigPageID.Page0][19] = value; }
		}
		public ushort AutoStopTime
		{
			get
			{
				// Little-endian 16-bit value: byte 21 is the high byte and byte 20 the low byte,
				// matching the setter.
				ushort ret = (ushort)userConfigPages[(uint)userConfigPageID.Page0][21];
				ret <<= 8;
				ret |= (ushort)userConfigPages[(uint)userConfigPageID.Page0][20];
				return ret;
			}
			internal set
			{
				userConfigPages[(uint)userConfigPageID.Page0][20] = (byte)value;
				userConfigPages[(uint)userConfigPageID.Page0][21] = (byte)(value >> 8);
			}
		}
		public uint StopElapsedTime
		{
			get
			{
				// Little-endian 32-bit value in bytes 12 to 15 of user page 2; with no setter,
				// PopulateFromXml writes these bytes and InitializeForConfiguration zeroes them.
				uint ret = (uint)userConfigPages[(int)userConfigPageID.Page2][12] |
						  (uint)userConfigPages[(int)userConfigPageID.Page2][13] << 8 |
						  (uint)userConfigPages[(int)userConfigPageID.Page2][14] << 16 |
						  (uint)userConfigPages[(int)userConfigPageID.Page2][15] << 24;
				return ret;
			}
		}

        /// <summary>
        /// Gets the alarm event that occurred. Could be null depending on ID.
        /// </summary>
        public AlarmEvent? GetAlarmEvent(AlarmEventID eventID)
        {
            // Null is returned only for an undefined ID; any defined slot is decoded, so a slot
            // that was never written is decoded from zero bytes rather than reported as null.
            AlarmEvent? ret = null;
            if (Enum.IsDefined(typeof(AlarmEventID), eventID))
            {
                // Copy alarm event areas into one array for easier analysis
                // it is done this way because we have to reconstruct alarm
                // data which may be spanning two pages
                List<byte> alarmData = new List<byte>();

                // Concatenating the pages gives one 128-byte array so a record split over two
                // pages can be read with plain offsets; the offsets assume the pages come out in
                // key order 0 to 3.
                foreach (var page in alarmEventPages.Values)
                {
                    alarmData.AddRange(page);
                }

                // Manufacturer has reserved space for total of 9 alarm events starting at 1024 which defines exactly 8 pages
                // eventOffset is in bytes
                int eventOffset = (int)eventID * ALARM_EVENT_SIZE;

                // Start reconstructing alarm event from the big array we have created in the beginning

                // Get the alarm type
                byte aType = alarmData[eventOffset];
                eventOffset += ALARM_TYPE_SIZE;

                // Get the elapsed time
                uint eTime = (uint)(alarmData[eventOffset]) |
                             (uint)(alarmData[eventOffset + 1] << 8) |
                             (uint)(alarmData[eventOffset + 2] << 16);

                eventOffset += ELAPSED_TIME_SIZE;

                // Get the tripped temperature
                float trippedTemp = Utilities.BytesToSetpoint(alarmData[eventOffset + 2], alarmData[eventOffset + 1]);

                eventOffset += TRIPPED_TEMP_SIZE;

                // Get the alarm event time
                uint rawEventTime = (uint)(alarmData[eventOffset]) |
                                    (uint)(alarmData[eventOffset + 1] << 8) |
                                    (uint)(alarmData[eventOffset + 2] << 16) |
                                    (uint)(alarmData[eventOffset + 3] << 24);

                DateTime eventTime = Utilities.SecondsToDateTime(rawEventTime);

                ret = new AlarmEvent(aType, eTime, trippedTemp, eventTime);
            }

            return ret;
        }

		#region Device Specific Page Areas
		/// <summary>
		/// Adds the alarm pages' 128 bytes to the base length; CopyConfigurationPages consumes
		/// exactly this many bytes, so the two must stay in step.
		/// </summary>
		protected override int GetConfigurationAreaLength()
		{
			int totalSize = base.GetConfigurationAreaLength();

            foreach (var page in alarmEventPages.Values)
            {
                totalSize += page.Length;
            }
			return totalSize;
		}

		protected override int CopyConfigurationPages(byte[] response, int nStart, object parameter = null)
		{
			// Base pages come first in the buffer, followed by the alarm pages; the returned
			// position points just past them.
			nStart = base.CopyConfigurationPages(response, nStart);

			foreach (var page in alarmEventPages.Values)
			{
				Array.Copy(response, nStart, page, 0, page.Length);
				nStart += page.Length;
			}

			return nStart;
		}
		#endregion

		protected override bool DownloadAllDataVerified(object data)
		{
			byte[] reply = (byte[])data;
			// 93 is the 32-byte status plus the 61-byte monitor information block that DownloadAll
			// reads first.
			int requiredLength = 93 + GetConfigurationAreaLength();

			if (reply.Length < requiredLength)
			{
				return false;
			}

			return true;
		}

		protected override XDocument GetXDocument(CultureInfo xmlCulture)
		{
			XDocument ret = base.GetXDocument(xmlCulture);

			// Device fields are appended to sections the base document already builds.
			var sensConf = ret.Element("Data").Element("Configuration").Element("RennerexConfiguration");
			sensConf.Add(
				new XElement("ResetReason", ResetReason),
			    new XElement("AutoStopEnable", AutoStopEnable),
			    new XElement("AlphaNumericTripNumber", AlphaNumericTripNumber));

			var userConf = ret.Element("Data").Element("Configuration").Element("UserConfiguration");
			userConf.Add(
				new XElement("LowBatteryCheckEnable", LowBatteryCheckEnable),
				new XElement("LowBatteryMeasurementInterval", LowBatteryMeasurementInterval),
				new XElement("LowBatteryVoltageThreshold", LowBatteryVoltageThreshold),
				new XElement("AutoStopTime", AutoStopTime),
				new XElement("StopElapsedTime", StopElapsedTime));

			var alarmEvents = new XElement("AlarmEvents");
			foreach (var eventID in Enum.GetValues(typeof(AlarmEventID)))
			{
				// .Value cannot fail here because every value from Enum.GetValues is a defined ID.
				var ae = GetAlarmEvent((AlarmEventID)eventID).Value;
				alarmEvents.Add(
					new XElement("AlarmEvent",
						new XAttribute("ID", (AlarmEventID)eventID),
						new XElement("AlarmType", ae.AlarmType),
						new XElement("ElapsedTime", ae.ElapsedTime),
						new XElement("TrippedTemperature", ae.TrippedTemperature),
                        new XElement("EventTime", ae.EventTime.ToString(xmlCulture))));
			}

			ret.Element("Data").Add(alarmEvents);
			return ret;
		}

        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
		{
			XDocument ret = base.CreateTtxTtv(xmlCulture);

			var monitor = ret.Element("MonitorData").Element("Monitor");

			monitor.Attribute("Type").Value = "VAXALERTMA";

			XElement alarmEvents = new XElement("VaxAlarmEvents");

			// Event numbers are written 1-based, and elapsed seconds are shown as days, hours and
			// minutes with seconds dropped: 93784 gives 1D:2H:3M.
			for (uint i = 0; i < 9; i++)
			{
				var alarmEvent = GetAlarmEvent((AlarmEventID)i);

				XElement ae = new XElement("VaxAlarmEvent",
								new XAttribute("EventNumber", i + 1),
								new XAttribute("EventType", Convert.ToInt16(alarmEvent.Value.AlarmType)),
								new XAttribute("EventElapsedTime", string.Format("{0}D:{1}H:{2}M", alarmEvent.Value.ElapsedTime / 86400, alarmEvent.Value.ElapsedTime % 86400 / 3600, alarmEvent.Value.ElapsedTime % 3600 / 60)),
								new XAttribute("EventTemperature", alarmEvent.Value.TrippedTemperature),
								new XAttribute("EventRTCTime", alarmEvent.Value.EventTime.ToString("yyyy-MM-dd-HH:mm:ss", CultureInfo.InvariantCulture)));
				alarmEvents.Add(ae);
			}

			// Element returns the first match, so the events go under the first Sensor's
			// MultiAlarms element.
			ret.Element("MonitorData")
				.Element("Monitor")
				.Element("Sensors")
				.Element("Sensor")
				.Element("MultiAlarms")
				.Add(alarmEvents);

			return ret;
		}

		internal List<byte[]> GetAlarmEventPages()
		{
			return GetPage(alarmEventPages);
		}

		/// <summary>
		/// After base setup, zeroes the four StopElapsedTime bytes (12 to 15 of user page 2) using
		/// a zero-filled buffer.
		/// </summary>
		internal override void InitializeForConfiguration()
		{
			base.InitializeForConfiguration();
			byte[] pos = new byte[32];
			Array.Copy(pos, 0, userConfigPages[(uint)userConfigPageID.Page2], 12, 4);

		}

		internal override void DownloadAll(object data)
		{
			if (!DownloadAllDataVerified(data))
				return;

			// The list holds its own copy of the reply, so the RemoveRange calls below do not
			// alter the caller's data.
			List<byte> bytes = new List<byte>((byte[])((byte[])data).Clone());

			List<byte> buffer = new List<byte>();

			// Copy whatever is there before the status
			int totalBytesToCopy = 893;
			// Resulting buffer: reply bytes 0 to 892, then bytes 1085 to 1212, then everything
			// from byte 2813 on; the range calls need at least 2813 bytes.
			buffer.AddRange(bytes.GetRange(0, totalBytesToCopy));

			// Remove the copied bytes and the area that follows them from the original container
			totalBytesToCopy += 192;
			bytes.RemoveRange(0, totalBytesToCopy);

			// Copy the observation schedule area, this will not be empty
			totalBytesToCopy = 128;
			buffer.AddRange(bytes.GetRange(0, totalBytesToCopy));

			// Remove the copied data and the area up to the sensor values
			totalBytesToCopy += 1600;
			bytes.RemoveRange(0, totalBytesToCopy);

			// Finally, we want only the sensor values
			buffer.AddRange(bytes);

			// Use the buffer to populate the other areas
			byte[] data2 = buffer.ToArray();
			int currentPos = 0;

			// Statuses
			byte[] status = new byte[32];
			// Status (32), monitor information (61) and multi-alarm status (32) are taken one
			// after another from the start of the buffer, before the configuration pages.
			Array.Copy(data2, currentPos, status, 0, status.Length);
			SetStatus(status);
			currentPos += status.Length;

			// Monitor Information
			byte[] monInfo = new byte[61];
			Array.Copy(data2, currentPos, monInfo, 0, monInfo.Length);
			SetMonitorInformation(monInfo);
			currentPos += monInfo.Length;

			// Multi-alarm Status
			byte[] multiAlarmStatus = new byte[32];
			Array.Copy(data2, currentPos, multiAlarmStatus, 0, multiAlarmStatus.Length);
			SetMultiAlarmStatus(multiAlarmStatus);
			currentPos += multiAlarmStatus.Length;

			// Configuration Pages
			currentPos = CopyConfigurationPages(data2, currentPos, null);

			// Sensor Data
			sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
			// Each sample is two bytes, low byte first; a trailing odd byte is ignored by the
			// currentPos + 1 test.
			while (currentPos + 1 < data2.Length)
			{
				//Retrieve the temperature
				ushort temp = (ushort)(data2[currentPos] | ((ushort)data2[currentPos + 1] << 8));
				((LegacySensorData)sensorData[0]).AddDatapoint(temp);
				currentPos += 2;
			}
		}

		internal override void SetConfiguration(object data)
		{
			byte[] reply = (byte[])data;
			int configurationAreaLength = GetConfigurationAreaLength();

			// A reply shorter than the configuration area is ignored and all pages stay unchanged;
			// extra trailing bytes are not read.
			if (reply.Length < configurationAreaLength)
				return;

			CopyConfigurationPages(reply, 0);
		}

		internal override void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
		{
			// Beyond the base fields, old-format XML supplies only these user settings; alarm
			// events, the trip number and the reset reason keep their current bytes.
			base.PopulateFromOldXml(xdoc, xmlCulture);

			XElement usrConf = xdoc.Element("Data").Element("ConfigData").Element("UserConfig");
			AutoStopEnable = Utilities.ExtractValueOrDefault(usrConf, "AutoStopEnabled", xmlCulture, Convert.ToBoolean);
			LowBatteryCheckEnable = Utilities.ExtractValueOrDefault(usrConf, "LowBatteryCheckEnable", xmlCulture, Convert.ToBoolean);
			LowBatteryMeasurementInterval = Utilities.ExtractValueOrDefault(usrConf, "LowBatteryInterval", xmlCulture, Convert.ToByte);
			LowBatteryVoltageThreshold = Utilities.ExtractValueOrDefault(usrConf, "LowBatteryThreshold", xmlCulture, Convert.ToByte);
			AutoStopTime = Utilities.ExtractValueOrDefault(usrConf, "AutoStopTime", xmlCulture, Convert.ToUInt16);
		}

		internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
		{
			base.PopulateFromXml(xdoc, xmlCulture);

			XElement sensConf = xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration");
			// The reset reason has no setter, so it is parsed as a byte and written to byte 24
			// directly; the same variable is later reused for the four StopElapsedTime bytes.
			uint uisResetReason = Convert.ToByte(sensConf.Element("ResetReason").Value, xmlCulture);
			Utilities.AssignBytes(rennerexConfigPages[(uint)rennerexConfigPageID.Page0], 24, uisResetReason, 1);
			AutoStopEnable = Convert.ToBoolean(sensConf.Element("AutoStopEnable").Value, xmlCulture);
			AlphaNumericTripNumber = sensConf.Element("AlphaNumericTripNumber").Value;

			XElement usrConf = xdoc.Element("Data").Element("Configuration").Element("UserConfiguration");
			LowBatteryCheckEnable = Convert.ToBoolean(usrConf.Element("LowBatteryCheckEnable").Value, xmlCulture);
			LowBatteryMeasurementInterval = Convert.ToByte(usrConf.Element("LowBatteryMeasurementInterval").Value, xmlCulture);
			LowBatteryVoltageThreshold = Convert.ToByte(usrConf.Element("LowBatteryVoltageThreshold").Value, xmlCulture);
			AutoStopTime = Convert.ToUInt16(usrConf.Element("AutoStopTime").Value, xmlCulture);
			uisResetReason = Convert.ToUInt32(usrConf.Element("StopElapsedTime").Value, xmlCulture);
			Utilities.AssignBytes(userConfigPages[(uint)userConfigPageID.Page2], 12, uisResetReason, 4);

			// Populate the alarm event values
			XElement alarmEvents = xdoc.Element("Data").Element("AlarmEvents");
			// Only events listed in the XML are rewritten; other slots keep their current bytes.
			foreach (XElement ae in alarmEvents.Elements("AlarmEvent"))
			{
				AlarmEventID eventID = (AlarmEventID)Utilities.FindEnum(typeof(AlarmEventID), ae.Attribute("ID").Value);
				byte aType = Convert.ToByte(ae.Element("AlarmType").Value, xmlCulture);
				uint eTime = Convert.ToUInt32(ae.Element("ElapsedTime").Value, xmlCulture);
				float trippedTemp = Convert.ToSingle(ae.Element("TrippedTemperature").Value, xmlCulture);
				DateTime eventTime = DateTime.Parse(ae.Element("EventTime").Value, xmlCulture);

				SetAlarmEvent(eventID, new AlarmEvent(aType, eTime, trippedTemp, eventTime));
			}
		}

		internal override void PopulateFromTtv(XDocument xdoc, CultureInfo xmlCulture)
		{
			base.PopulateFromTtv(xdoc, xmlCulture);

			var alarmEvents = new List<XElement>(xdoc.Root.Descendants("VaxAlarmEvent"));
			foreach (var alarmEvent in alarmEvents)
			{
				int idNum = 0;
				// NumberStyles.None accepts only digits, so an entry whose number has a sign,
				// spaces or other characters is skipped entirely.
				if (int.TryParse(alarmEvent.Attribute("EventNumber").Value, NumberStyles.None, xmlCulture, out idNum))
				{
					idNum--; // TTV file is 1-based, TTX file is 0-based
					AlarmEventID eventID = (AlarmEventID)Utilities.FindEnum(typeof(AlarmEventID), idNum.ToString());
					byte aType = Convert.ToByte(alarmEvent.Attribute("EventType").Value, xmlCulture);

					var parts = new string[] { "D:", "H:", "M" };
					var elapsed = alarmEvent.Attribute("EventElapsedTime").Value;
					// Splitting "1D:2H:3M" on the three separators gives 1, 2, 3 and an empty
					// tail, so eTime = 86400 + 7200 + 180 = 93780; seconds dropped by CreateTtxTtv
					// are not recovered.
					var elapsedValues = elapsed.Split(parts, StringSplitOptions.None);

					var days = Convert.ToInt32(elapsedValues[0], xmlCulture);
					var hours = Convert.ToInt32(elapsedValues[1], xmlCulture);
					var minutes = Convert.ToInt32(elapsedValues[2], xmlCulture);

					uint eTime = (uint)((days * 24 * 3600) + (hours * 3600) + (minutes * 60));

					var formats = new[] { "yyyy-MM-dd-HH:mm:ss", "M/d/yyyy HH:mm:ss" };

					float trippedTemp = Convert.ToSingle(alarmEvent.Attribute("EventTemperature").Value, xmlCulture);

					var evRTCTime = alarmEvent.Attribute("EventRTCTime").Value;
					// Lowercasing first lets a UTC marker in any letter case be removed before
					// parsing.
					evRTCTime = evRTCTime.ToLower().Replace("utc", "").Trim();

					DateTime eventTime = DateTime.MinValue;
					// Both formats are tried; once one succeeds the other throws and is caught, so
					// the parsed value stays, and if neither matches the time remains
					// DateTime.MinValue.
					foreach (var format in formats)
					{
						try
						{
							eventTime = DateTime.ParseExact(evRTCTime, format, CultureInfo.InvariantCulture);
						}
						catch (FormatException)
						{ }
					}

                    SetAlarmEvent(eventID, new AlarmEvent(aType, eTime, trippedTemp, eventTime));
				}
			}
		}

		/// <summary>
		/// Blanks out all the possible events in the VaxAlert device
		/// </summary>
		internal void ClearAlarmEvents()
		{
			// The keys are copied first so the dictionary is not modified while its key collection
			// is being enumerated; each page is replaced by a fresh zeroed array under the same
			// key.
			var pageIDs = alarmEventPages.Keys.ToList();
			foreach(var id in pageIDs)
			{
				alarmEventPages[id] = new byte[32];
			}
		}

        public override System.Xml.Linq.XDocument DiffConfiguration(AbstractTemptale other)
        {
            var document = base.DiffConfiguration(other);
            // The device fields are compared only when the base result has no Comment element
            // under its root.
            if (document.Root.Element("Comment") == null)
            {
                var elements = new List<string>
                {
                    "AutoStopEnable",
                    "AlphaNumericTripNumber",
                    "LowBatteryCheckEnable",
                    "LowBatteryMeasurementInterval",
                    "LowBatteryVoltageThreshold",
                    "AutoStopTime"
                };

                CompareProperties(elements, other, document);
            }

            return document;
        }
	}
}
