/*
 * Extends TT4MA with three 32-byte configuration pages and a sorted table of numbered radio
 * parameters, and moves both between device byte buffers, XML documents and radio write pages. A
 * full download is read in order: 32 status bytes, 61 monitor-information bytes, the base
 * configuration pages, these three pages, and then 16-bit readings. SetConfiguration reads only
 * the configuration pages plus an optional length-prefixed radio block, which is split into
 * key/length/value records. Most Geo settings are bit fields or bytes in page 2, while the radio
 * settings read and write table entries. PopulateFromRadioConfigurationXml merges a radio
 * parameter document into the table, overwrites selected keys from the properties, and packs the
 * result into write pages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    /// <summary>
    /// Device model whose extra state is ttGeoConfigPages and geoRadioParameters; every property
    /// below reads or writes one of those two stores.
    /// </summary>
    public class TTGeo : TT4MA
    {
        /// <summary>
        /// Keys 0 to 2, each a 32-byte page created in the constructor; pages are copied to and
        /// from buffers in the order Values enumerates them.
        /// </summary>
        protected Dictionary<uint, byte[]> ttGeoConfigPages = new Dictionary<uint, byte[]>();
        /// <summary>
        /// Filled only by PopulateFromRadioConfigurationXml, and handed out as cloned arrays by
        /// GetTTGeoRadioWritePages.
        /// </summary>
        protected List<byte[]> ttGeoRadioWritePages = new List<byte[]>();
        /// <summary>
        /// Sorted by radio key, so XML export, GetGeoRadioParameters and write-page packing all run
        /// in ascending key order.
        /// </summary>
        SortedDictionary<int, GeoRadioParameter> geoRadioParameters = new SortedDictionary<int, GeoRadioParameter>();

        public TTGeo()
            : base()
        {
            // Properties in this class only address page 2; pages 0 and 1 are carried through
            // buffers unchanged.
            for (uint x = 0; x < 3; x++)
            {
                ttGeoConfigPages[x] = new byte[32];
            }

            // Starts empty and keeps that value unless PopulateFromXml finds a
            // RadioSettingsProfile element.
            RadioSettingsProfile = "";
        }

        /// <summary>
        /// Adds the three 32-byte pages to the base length, so the result is the base length plus
        /// 96.
        /// </summary>
        protected override int GetConfigurationAreaLength()
        {
            int length = base.GetConfigurationAreaLength();
            foreach (byte[] page in ttGeoConfigPages.Values)
            {
                length += page.Length;
            }

            return length;
        }

        /// <summary>
        /// Copies the base pages, then these pages, from response starting at nStart, and returns
        /// the offset just past what it consumed. When parameter is true and bytes remain, it also
        /// reads a radio block: a two-byte little-endian length followed by that many bytes. For
        /// example, the bytes 0x05 0x00 give a 5-byte block.
        /// </summary>
        protected override int CopyConfigurationPages(byte[] response, int nStart, object parameter = null)
        {
            // The base area comes first in the buffer, so these pages start where the base copy
            // stopped; parameter is not passed to the base.
            nStart = base.CopyConfigurationPages(response, nStart);
            foreach (byte[] page in ttGeoConfigPages.Values)
            {
                Array.Copy(response, nStart, page, 0, page.Length);
                nStart += page.Length;
            }

            // parameter is cast to bool, so any non-null value that is not a bool throws;
            // SetConfiguration passes true, DownloadAll passes nothing.
            if (parameter != null && (bool)parameter)
            {
                // With no bytes after the pages, the radio table is left as it was.
                if (nStart < response.Length)
                {
                    // read radio config data
                    int radioConfigLength = response[nStart] | (response[nStart + 1] << 8);
                    // Skips the two length bytes so the copy starts at the first record.
                    nStart += 2;
                    byte[] radioConfigData = new byte[radioConfigLength];
                    Array.Copy(response, nStart, radioConfigData, 0, radioConfigData.Length);
                    // Moves past the block so the returned offset points at the next data.
                    nStart += radioConfigLength;

                    // Adds or replaces table entries with the parsed records; existing keys not in
                    // the block stay.
                    PopulateGeoRadioParameters(radioConfigData);
                }
            }


            return nStart;
        }

        protected override bool DownloadAllDataVerified(object data)
        {
            byte[] response = (byte[])data;
            // 93 is the 32 status bytes plus the 61 monitor-information bytes that DownloadAll
            // reads before the configuration pages.
            int monSize = 93 + GetConfigurationAreaLength();
            if (response.Length < monSize)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Extends the base document with GeoConfiguration and RadioConfiguration elements under
        /// Data/Configuration; PopulateFromXml reads the same element names back.
        /// </summary>
        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            XDocument xdoc = base.GetXDocument(xmlCulture);

            xdoc.Element("Data").Element("Configuration").Add(new XElement("GeoConfiguration"));
            xdoc.Element("Data").Element("Configuration").Element("GeoConfiguration").Add(
                new XElement("TripLengthLimitEnable", TripLengthLimitEnable),
                new XElement("TripLengthLimit", TripLengthLimit),
                new XElement("AutoAirplaneModeEnabled", AutoAirplaneModeEnabled),
                new XElement("AirplaneModeDelay", AirplaneModeDelay),
                new XElement("AirplaneModeLength", AirplaneModeLength),
                new XElement("LowBatteryPercentageAlarm", LowBatteryPercentageAlarm),
                new XElement("StartupBatteryPercentageAlarm", StartupBatteryPercentageAlarm)
                );

            // Radio values come from the property getters, which return 0 or false when their key
            // is absent from the table.
            xdoc.Element("Data").Element("Configuration").Add(new XElement("RadioConfiguration"));
            xdoc.Element("Data").Element("Configuration").Element("RadioConfiguration").Add(
                    new XElement("RunModeReportingInterval", RunModeReportingInterval),
                    new XElement("RunModeReportingIntervalOverride", RunModeReportingIntervalOverride),
                    new XElement("HomeModeReportingInterval", HomeModeReportingInterval),
                    new XElement("OceanContainerMode", OceanContainerMode),
                    new XElement("CellCoverageThreshold", CellCoverageThreshold),
                    new XElement("CellCoverageCheck", CellCoverageCheck),
                    new XElement("LightAlarmThreshold", LightAlarmThreshold),
                    new XElement("LightAlarmDeadband", LightAlarmDeadband),
                    new XElement("LowBatteryPercentageGuardband", LowBatteryPercentageGuardband),
                    new XElement("RadioSettingsProfile", RadioSettingsProfile)
                );

            // Populate additional radio config parameters
            foreach (var key in geoRadioParameters)
            {
                // Every table entry is also written as Radio_Key_<key> with its string Value, in
                // ascending key order; entries created only from bytes have no Value set.
                var val = key.Value;
                xdoc.Element("Data").Element("Configuration").Element("RadioConfiguration").Add(new XElement($"Radio_Key_{key.Key}", val.Value));
            }

            return xdoc;
        }


        /// <summary>
        /// The auxiliary configuration pages
        /// </summary>
        internal List<byte[]> GetTTGeoConfigPages()
        {
            // Hands the three pages to the inherited GetPage helper.
            return GetPage(ttGeoConfigPages);
        }

        internal List<byte[]> GetTTGeoRadioWritePages()
        {
            // Clones each page, so callers cannot change the stored write pages through the
            // returned arrays.
            return ttGeoRadioWritePages.Select(ttGeoRadioPage => (byte[])ttGeoRadioPage.Clone()).ToList();
        }

        internal List<GeoRadioParameter> GetGeoRadioParameters()
        {
            // The list is new, but its items are the same objects held in the table, so changes to
            // them reach the table.
            return geoRadioParameters.Values.ToList();
        }

        internal override void SetConfiguration(object data)
        {
            byte[] response = (byte[])data;
            // Parses from offset 0: this response holds configuration pages and the radio block,
            // with no status or monitor-information prefix.
            int nRtn = CopyConfigurationPages(response, 0, parameter: true);
        }

        internal override void DownloadAll(object data)
        {
            // A response shorter than 93 bytes plus the configuration area is ignored without
            // error.
            if (DownloadAllDataVerified(data))
            {
                byte[] response = (byte[])data;

                // Copy status
                byte[] sts = new byte[32];
                int nStart = 0;
                // Bytes 0 to 31 are status, bytes 32 to 92 monitor information, and the
                // configuration area follows.
                Array.Copy(response, nStart, sts, 0, sts.Length);
                SetStatus(sts);
                nStart += sts.Length;
                // Copy monitor information
                byte[] mi = new byte[61];
                Array.Copy(response, nStart, mi, 0, mi.Length);
                SetMonitorInformation(mi);
                nStart += mi.Length;

                // Copy Configurations
                nStart = CopyConfigurationPages(response, nStart);

                // Replaces any earlier readings with a new series built from StartTime,
                // StartUpDelay and MeasurementInterval.
                sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
                // Reads while two bytes remain; an odd trailing byte is ignored.
                while (nStart + 1 < response.Length)
                {
                    // Little-endian: the bytes 0x34 0x12 give 0x1234, or 4660.
                    ushort tempCData = (ushort)(response[nStart] | (ushort)(response[nStart + 1] << 8));
                    // Add the temperature data
                    ((LegacySensorData)sensorData[0]).AddDatapoint(tempCData);
                    // move the response pointer to the next point.
                    nStart += 2;
                }
            }
        }

        /// <summary>
        /// Reads Param elements under Root/Params, each with an integer Key attribute and an
        /// optional DataLength. A missing Key attribute makes the int cast throw. Returns false
        /// without building pages when a string value is too long, and leaves the parameters
        /// already merged in place.
        /// </summary>
        internal bool PopulateFromRadioConfigurationXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            // populate dictionary from radio configuration
            foreach (XElement el in xdoc.Root.Element("Params").Elements("Param"))
            {
                var val = el.Value;
                uint dataLength;
                // A missing or non-numeric DataLength marks the value as a string.
                if (!uint.TryParse((string)el.Attribute("DataLength"), out dataLength))
                {
                    dataLength = (uint)Encoding.UTF8.GetByteCount(el.Value);
                    // The limit is checked in UTF-8 bytes, while GetParameterPacket later measures
                    // the string in characters.
                    if (dataLength > 256)
                    {
                        return false;
                    }
                    // 256 is the marker GeoRadioParameter uses to treat Value as text instead of a
                    // number.
                    dataLength = 256;
                }

                var key = (int)el.Attribute("Key");

                // Existing entries are updated in place, so objects returned earlier by
                // GetGeoRadioParameters see the new values.
                if (geoRadioParameters.ContainsKey(key))
                {
                    geoRadioParameters[key].Key = key;
                    geoRadioParameters[key].Length = dataLength;
                    geoRadioParameters[key].Value = val;
                }
                else
                {
                    geoRadioParameters.Add(key, new GeoRadioParameter { Key = key, Length = dataLength, Value = val });
                }
            }

            // Overwrite specific keys with GeoTemptale properties
            geoRadioParameters[2].Value = RunModeReportingInterval.ToString();
            // These writes, with the one above, use the indexer, so keys 2, 3, 6, 7, 8, 10, 11,
            // 12, 14, 15 and 41 must already be in the table or a KeyNotFoundException is thrown.
            // Booleans become "1" or "0" so they can later be parsed as numbers.
            geoRadioParameters[41].Value = RunModeReportingIntervalOverride ? "1" : "0";
            geoRadioParameters[3].Value = HomeModeReportingInterval.ToString();
            geoRadioParameters[12].Value = OceanContainerMode ? "1" : "0";
            geoRadioParameters[15].Value = CellCoverageThreshold.ToString();
            geoRadioParameters[14].Value = CellCoverageCheck.ToString();
            geoRadioParameters[6].Value = LowBatteryPercentageAlarm.ToString();
            geoRadioParameters[7].Value = LowBatteryPercentageGuardband.ToString();
            geoRadioParameters[8].Value = StartupBatteryPercentageAlarm.ToString();
            geoRadioParameters[10].Value = LightAlarmThreshold.ToString();
            geoRadioParameters[11].Value = LightAlarmDeadband.ToString();

            // Create radio config write pages
            int cnt = 0;
            // Counts every packet processed, so the final page can be closed after the last one.
            int total = 0;
            List<byte> byteList = new List<byte>();
            // Reserves the six header bytes at the start of each page; they are filled in when the
            // page is closed.
            byteList.AddRange(new byte[6]);
            foreach (var key in geoRadioParameters.Values)
            {
                // Each packet is the key byte, the length byte and then the value bytes.
                byte[] defaultValueAry = key.GetParameterPacket();
                // A page may not exceed 300 bytes, header included. The header is byte 0 = 0,
                // bytes 1 to 3 the page size little-endian, byte 4 the packet count, and byte 5 =
                // 1. Example: a 6-byte header plus packets of 10 and 12 bytes gives a size of 28
                // (28, 0, 0) and a count of 2.
                if (defaultValueAry.Length + byteList.Count > 300)
                {
                    var count = byteList.Count;
                    byteList[0] = 0;
                    byteList[1] = (byte)(count);
                    byteList[2] = (byte)(count >> 8);
                    byteList[3] = (byte)(count >> 16);
                    byteList[4] = (byte)(cnt);
                    byteList[5] = 1;
                    ttGeoRadioWritePages.Add(byteList.ToArray());
                    byteList = new List<byte>();
                    byteList.AddRange(new byte[6]);
                    cnt = 0;
                }

                foreach (byte val in defaultValueAry)
                {
                    byteList.Add(val);
                }

                cnt++;
                total++;

                // Closes the last page with the same header layout; an empty table produces no
                // pages.
                if (total == geoRadioParameters.Count)
                {
                    var count = byteList.Count;
                    byteList[0] = 0;
                    byteList[1] = (byte)(count);
                    byteList[2] = (byte)(count >> 8);
                    byteList[3] = (byte)(count >> 16);
                    byteList[4] = (byte)(cnt);
                    byteList[5] = 1;
                    ttGeoRadioWritePages.Add(byteList.ToArray());
                }
            }

            return true;
        }

        public override string MonitorType
        {
            get { return "Temptale Geo"; }
        }

        /// <summary>
        /// Bit 0x02 of byte 19 in page 2; clearing it with 0xFD keeps bit 0x01, which belongs to
        /// AutoAirplaneModeEnabled.
        /// </summary>
        public bool TripLengthLimitEnable
        {
            get
            {
                return (ttGeoConfigPages[2][19] & 0x02) != 0;
            }

            internal set
            {
                if (value)
                {
                    ttGeoConfigPages[2][19] |= 0x02;
                }
                else
                {
                    ttGeoConfigPages[2][19] &= 0xFD;
                }
            }
        }

        /// <summary>
        /// Byte 17 of page 2, stored as a raw byte.
        /// </summary>
        public byte TripLengthLimit
        {
            get
            {
                return ttGeoConfigPages[2][17];
            }

            internal set
            {
                ttGeoConfigPages[2][17] = value;
            }
        }

        /// <summary>
        /// Bit 0x01 of byte 19 in page 2; clearing it with 0xFE keeps the TripLengthLimitEnable
        /// bit.
        /// </summary>
        public bool AutoAirplaneModeEnabled
        {
            get
            {
                return (ttGeoConfigPages[2][19] & 0x01) != 0;
            }

            internal set
            {
                if (value)
                {
                    ttGeoConfigPages[2][19] |= 0x01;
                }
                else
                {
                    ttGeoConfigPages[2][19] &= 0xFE;
                }
            }
        }

        /// <summary>
        /// Little-endian in page 2: byte 12 is the low byte and byte 13 the high byte. For example,
        /// 0x2C and 0x01 give 300.
        /// </summary>
        public ushort AirplaneModeDelay
        {
            get
            {
                ushort rtn = ttGeoConfigPages[2][13];
                rtn = (ushort)(rtn << 8);
                rtn |= ttGeoConfigPages[2][12];
                return rtn;
            }

            internal set
            {
                ttGeoConfigPages[2][12] = (byte)value;
                ttGeoConfigPages[2][13] = (byte)(value >> 8);
            }
        }

        /// <summary>
        /// Same little-endian layout as AirplaneModeDelay, using bytes 14 (low) and 15 (high) of
        /// page 2.
        /// </summary>
        public ushort AirplaneModeLength
        {
            get
            {
                ushort rtn = ttGeoConfigPages[2][15];
                rtn = (ushort)(rtn << 8);
                rtn |= ttGeoConfigPages[2][14];
                return rtn;
            }

            internal set
            {
                ttGeoConfigPages[2][14] = (byte)value;
                ttGeoConfigPages[2][15] = (byte)(value >> 8);
            }
        }

        /// <summary>
        /// Byte 16 of page 2; PopulateFromRadioConfigurationXml also copies it into radio key 6.
        /// </summary>
        public byte LowBatteryPercentageAlarm
        {
            get
            {
                return ttGeoConfigPages[2][16];
            }

            internal set
            {
                ttGeoConfigPages[2][16] = value;
            }
        }

        /// <summary>
        /// Radio key 7 as a four-byte value. The getter needs at least four bytes in ByteValue, and
        /// the setter stores the value low byte first.
        /// </summary>
        public int LowBatteryPercentageGuardband
        {
            get
            {
                return geoRadioParameters.ContainsKey(7) ? BitConverter.ToInt32(geoRadioParameters[7].ByteValue.ToArray(), 0) : 0;
            }

            set
            {
                if (!geoRadioParameters.ContainsKey(7))
                {
                    geoRadioParameters[7] = new GeoRadioParameter();
                }
                geoRadioParameters[7].ByteValue = new List<byte> { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
            }
        }

        /// <summary>
        /// Byte 18 of page 2; PopulateFromRadioConfigurationXml also copies it into radio key 8.
        /// </summary>
        public byte StartupBatteryPercentageAlarm
        {
            get
            {
                return ttGeoConfigPages[2][18];
            }

            internal set
            {
                ttGeoConfigPages[2][18] = value;
            }
        }

        /// <summary>
        /// Radio key 2, with the same four-byte layout as LowBatteryPercentageGuardband.
        /// </summary>
        public int RunModeReportingInterval
        {
            get
            {
                return geoRadioParameters.ContainsKey(2) ? BitConverter.ToInt32(geoRadioParameters[2].ByteValue.ToArray(), 0) : 0;
            }

            set
            {
                if (!geoRadioParameters.ContainsKey(2))
                {
                    geoRadioParameters[2] = new GeoRadioParameter();
                }
                geoRadioParameters[2].ByteValue = new List<byte> { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
            }
        }

        /// <summary>
        /// Radio key 41 as a single byte; any nonzero first byte reads as true, and the setter
        /// writes 1 or 0.
        /// </summary>
        public bool RunModeReportingIntervalOverride
        {
            get
            {
                return geoRadioParameters.ContainsKey(41) ? BitConverter.ToBoolean(geoRadioParameters[41].ByteValue.ToArray(), 0) : false;
            }

            set
            {
                if (!geoRadioParameters.ContainsKey(41))
                {
                    geoRadioParameters[41] = new GeoRadioParameter();
                }
                var dataValue = value ? (byte)1 : (byte)0;
                geoRadioParameters[41].ByteValue = new List<byte> { dataValue };
            }
        }

        /// <summary>
        /// Radio key 3, with the same four-byte layout.
        /// </summary>
        public int HomeModeReportingInterval
        {
            get
            {
                return geoRadioParameters.ContainsKey(3) ? BitConverter.ToInt32(geoRadioParameters[3].ByteValue.ToArray(), 0) : 0;
            }

            set
            {
                if (!geoRadioParameters.ContainsKey(3))
                {
                    geoRadioParameters[3] = new GeoRadioParameter();
                }
                geoRadioParameters[3].ByteValue = new List<byte> { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
            }
        }

        /// <summary>
        /// Radio key 12 as a single byte, handled like RunModeReportingIntervalOverride.
        /// </summary>
        public bool OceanContainerMode
        {
            get
            {
                return geoRadioParameters.ContainsKey(12) ? BitConverter.ToBoolean(geoRadioParameters[12].ByteValue.ToArray(), 0) : false;
            }

            set
            {
                if (!geoRadioParameters.ContainsKey(12))
                {
                    geoRadioParameters[12] = new GeoRadioParameter();
                }
                var dataValue = value ? (byte)1 : (byte)0;
                geoRadioParameters[12].ByteValue = new List<byte> { dataValue };
            }
        }

        /// <summary>
        /// Radio key 15, with the same four-byte layout.
        /// </summary>
        public int CellCoverageThreshold
        {
            get
            {
                return geoRadioParameters.ContainsKey(15) ? BitConverter.ToInt32(geoRadioParameters[15].ByteValue.ToArray(), 0) : 0;
            }

            set
            {
                if (!geoRadioParameters.ContainsKey(15))
                {
                    geoRadioParameters[15] = new GeoRadioParameter();
                }
                geoRadioParameters[15].ByteValue = new List<byte> { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
            }
        }

        /// <summary>
        /// Radio key 14, with the same four-byte layout.
        /// </summary>
        public int CellCoverageCheck
        {
            get
            {
                return geoRadioParameters.ContainsKey(14) ? BitConverter.ToInt32(geoRadioParameters[14].ByteValue.ToArray(), 0) : 0;
            }

            set
            {
                if (!geoRadioParameters.ContainsKey(14))
                {
                    geoRadioParameters[14] = new GeoRadioParameter();
                }
                geoRadioParameters[14].ByteValue = new List<byte> { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
            }
        }

        /// <summary>
        /// Radio key 10, with the same four-byte layout.
        /// </summary>
        public int LightAlarmThreshold
        {
            get
            {
                return geoRadioParameters.ContainsKey(10) ? BitConverter.ToInt32(geoRadioParameters[10].ByteValue.ToArray(), 0) : 0;
            }

            set
            {
                if (!geoRadioParameters.ContainsKey(10))
                {
                    geoRadioParameters[10] = new GeoRadioParameter();
                }
                geoRadioParameters[10].ByteValue = new List<byte> { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
            }
        }

        /// <summary>
        /// Radio key 11, with the same four-byte layout.
        /// </summary>
        public int LightAlarmDeadband
        {
            get
            {
                return geoRadioParameters.ContainsKey(11) ? BitConverter.ToInt32(geoRadioParameters[11].ByteValue.ToArray(), 0) : 0;
            }

            set
            {
                if (!geoRadioParameters.ContainsKey(11))
                {
                    geoRadioParameters[11] = new GeoRadioParameter();
                }
                geoRadioParameters[11].ByteValue = new List<byte> { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
            }
        }

        /// <summary>
        /// Written to and read from RadioConfiguration in the XML, but not part of the
        /// DiffConfiguration property list.
        /// </summary>
        public string RadioSettingsProfile { get; set; }

        /// <summary>
        /// Starts from the base diff. The Geo and radio properties are only compared when the base
        /// result has no Comment element under its root.
        /// </summary>
        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            XDocument xdoc = base.DiffConfiguration(other);
            if (xdoc.Root.Element("Comment") == null)
            {
                List<string> propertyList = new List<string>
                {
                    "TripLengthLimitEnable",
                    "TripLengthLimit",
                    "AutoAirplaneModeEnabled",
                    "AirplaneModeDelay",
                    "AirplaneModeLength",
                    "LowBatteryPercentageAlarm",
                    "StartupBatteryPercentageAlarm",
                    "RunModeReportingInterval",
                    "RunModeReportingIntervalOverride",
                    "HomeModeReportingInterval",
                    "OceanContainerMode",
                    "CellCoverageThreshold",
                    "CellCoverageCheck",
                    "LightAlarmThreshold",
                    "LightAlarmDeadband",
                    "LowBatteryPercentageGuardband"
                };
                CompareProperties(propertyList, other, xdoc);
            }
            return xdoc;
        }


        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            // The base content is read first. The GeoConfiguration and RadioConfiguration elements
            // and each named child must exist, or the element access throws. Radio setters create
            // table entries that are missing.
            base.PopulateFromXml(xdoc, xmlCulture);
            //GeoConfiguration
            var el = xdoc.Element("Data").Element("Configuration").Element("GeoConfiguration");
            TripLengthLimitEnable = Convert.ToBoolean(el.Element("TripLengthLimitEnable").Value, xmlCulture);
            TripLengthLimit = Convert.ToByte(el.Element("TripLengthLimit").Value, xmlCulture);
            AutoAirplaneModeEnabled = Convert.ToBoolean(el.Element("AutoAirplaneModeEnabled").Value, xmlCulture);
            AirplaneModeDelay = Convert.ToUInt16(el.Element("AirplaneModeDelay").Value, xmlCulture);
            AirplaneModeLength = Convert.ToUInt16(el.Element("AirplaneModeLength").Value, xmlCulture);
            LowBatteryPercentageAlarm = Convert.ToByte(el.Element("LowBatteryPercentageAlarm").Value, xmlCulture);
            StartupBatteryPercentageAlarm = Convert.ToByte(el.Element("StartupBatteryPercentageAlarm").Value, xmlCulture);

            //RadioConfiguration
            el = xdoc.Element("Data").Element("Configuration").Element("RadioConfiguration");
            RunModeReportingInterval = Convert.ToInt32(el.Element("RunModeReportingInterval").Value, xmlCulture);
            RunModeReportingIntervalOverride = Convert.ToBoolean(el.Element("RunModeReportingIntervalOverride").Value, xmlCulture);
            HomeModeReportingInterval = Convert.ToInt32(el.Element("HomeModeReportingInterval").Value, xmlCulture);
            OceanContainerMode = Convert.ToBoolean(el.Element("OceanContainerMode").Value, xmlCulture);
            CellCoverageThreshold = Convert.ToInt32(el.Element("CellCoverageThreshold").Value, xmlCulture);
            CellCoverageCheck = Convert.ToInt32(el.Element("CellCoverageCheck").Value, xmlCulture);
            LightAlarmThreshold = Convert.ToInt32(el.Element("LightAlarmThreshold").Value, xmlCulture);
            LightAlarmDeadband = Convert.ToInt32(el.Element("LightAlarmDeadband").Value, xmlCulture);
            LowBatteryPercentageGuardband = Convert.ToInt32(el.Element("LowBatteryPercentageGuardband").Value, xmlCulture);

            // read radio config
            el = xdoc.Element("Data").Element("Configuration").Element("RadioConfiguration");
            // Reset first, so a document without the element leaves an empty profile instead of
            // the previous one.
            RadioSettingsProfile = "";
            if (el != null)
            {
                el = el.Element("RadioSettingsProfile");
                if (el != null)
                {
                    RadioSettingsProfile = el.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Splits data into records of one key byte, one length byte and that many value bytes, and
        /// stores each as a table entry with ByteValue set. For example, 02 04 3C 00 00 00 gives
        /// key 2 with four bytes, which RunModeReportingInterval reads as 60. A last record with
        /// fewer bytes than its length keeps what is there.
        /// </summary>
        private void PopulateGeoRadioParameters(byte[] data)
        {
            int curr = 0;
            while (curr < data.Length)
            {
                int key = data[curr++];
                uint length = (uint)data[curr++];
                var value = data.Skip(curr).Take((int)length).ToArray();
                curr += (int)length;

                geoRadioParameters[key] = new GeoRadioParameter { Key = key, Length = length, ByteValue = new List<byte>(value) };
            }
        }

        /// <summary>
        /// One radio setting. A Length of 256 marks Value as text; any other Length means Value is
        /// an unsigned number of that many bytes.
        /// </summary>
        internal class GeoRadioParameter
        {
            /// <summary>
            /// Explicit bytes; while this list is empty, ByteValue is derived from Value and
            /// Length.
            /// </summary>
            private List<byte> _values = new List<byte>();

            public int Key { get; set; }

            public uint Length { get; set; }

            public string Value { get; set; }

            public List<byte> ByteValue
            {
                get
                {
                    // An explicit list is returned itself, while a derived list is rebuilt on each
                    // call, so changes to a derived list are not kept.
                    if (_values.Count > 0)
                    {
                        return _values;
                    }

                    byte[] values;

                    // Numeric case: Value is parsed with ulong.Parse and written into Length bytes
                    // by Utilities.AssignBytes.
                    if (Length != 256)
                    {
                        values = new byte[Length];
                        Utilities.AssignBytes(values, 0, ulong.Parse(Value), Length);
                    }
                    else
                    {
                        // Text case: a 256-byte buffer holding each character cast to a byte, with
                        // the rest left zero.
                        values = new byte[Length];
                        for (int j = 0, i = 0; i < Value.Length; j++, i++)
                        {
                            values[j] = (i >= Length) ? (byte)0 : (byte)Value[i];
                        }
                    }

                    return new List<byte>(values);
                }

                set
                {
                    _values = value;
                }
            }

            /// <summary>
            /// Builds the wire form: key byte, length byte, then the value bytes, matching the
            /// records PopulateGeoRadioParameters reads.
            /// </summary>
            public byte[] GetParameterPacket()
            {
                byte[] packet;

                if (Length != 256)
                {
                    packet = new byte[Length + 2];
                    Utilities.AssignBytes(packet, 2, ulong.Parse(Value), Length);
                }
                else
                {
                    // first set the actual length
                    Length = (uint)Value.Length;
                    // For text, the length is the character count, so "abc" gives the packet key,
                    // 3, 0x61, 0x62, 0x63.
                    packet = new byte[Length + 2];
                    for (int j = 2, i = 0; i < Value.Length; j++, i++)
                    {
                        packet[j] = (i >= Length) ? (byte)0 : (byte)Value[i];
                    }
                }

                packet[0] = (byte)Key;
                // Key and Length are cut to one byte each.
                packet[1] = (byte)Length;

                return packet;
            }
        }
    }
}
