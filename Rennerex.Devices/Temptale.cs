/*
 * Represents a temperature logger's configuration as three dictionaries of raw byte pages, and
 * exposes each device setting as a property that packs or unpacks bits and little-endian integers
 * at fixed offsets in those pages. Device bytes are split into the pages by
 * CopyConfigurationPages, and status blocks are decoded into Status by SetStatus. Copies of the
 * pages come back out through the Get...Pages methods. The same settings are moved to and from the
 * class's own XML, an older XML layout, and TTX/TTV monitor files, each time after the base class
 * has handled its part. DiffConfiguration compares the model-specific settings against another
 * logger.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    /// <summary>
    /// Abstract: every concrete subclass must supply DownloadAllDataVerified and fill the page
    /// dictionaries.
    /// </summary>
    public abstract class Temptale : SingleSensorTemptale, Modular.IProvidesCertificate
    {
        /// <summary>
        /// Placeholder written to the alpha serial field whenever a numeric serial is stored. The
        /// SerialNumber getter treats an alpha field equal to it the same as an all-'\0' field and
        /// keeps the numeric value.
        /// </summary>
        private  const string DefaultAlphaSerialNumber = "4BSN4BSN4B";

        #region member variables
        /// <summary>
        /// Offsets in the rennerex configuration page 0 (the getters read the number of data points at 16-17).
        /// </summary>
        protected enum Index
        {
            Number_of_data_points = 16
        }

        /// <summary>
        /// Offsets in the user configuration page 2 (the StartTime and StopTime getters read 4-7 and 8-11).
        /// </summary>
        protected static class AlarmSettings
        {
            public const int StartTime = 4;
            public const int StopTime = 8;
        }

        /// <summary>
        /// Raw pages keyed by page number. Page 0 holds product, firmware, serial, sensor and state
        /// bytes. Page 1 holds the ten alpha serial characters at 0-9 and calibration offsets at
        /// 12-14. The dictionaries start empty and every property indexes fixed keys, so the pages
        /// must be added before any property is read or written, or a KeyNotFoundException results.
        /// </summary>
        protected Dictionary<uint, byte[]> rennerexConfigPages = new Dictionary<uint, byte[]>();
        /// <summary>
        /// User configuration pages: page 0 holds timing, display flags, software version and trip
        /// number. Page 2 holds the start and stop times at 4-11 and LCD contrast at 28.
        /// </summary>
        protected Dictionary<uint, byte[]> userConfigPages = new Dictionary<uint, byte[]>();
        /// <summary>
        /// User information pages, joined in enumeration order by the UserInformation getter and
        /// rewritten as 32-byte blocks by its setter.
        /// </summary>
        protected Dictionary<uint, byte[]> userInfoPages = new Dictionary<uint, byte[]>();
        #endregion

        #region constructor
        public Temptale()
        {
            Certificate = new TemptaleCertificate();
            // Until SetStatus decodes a valid block, Status is the default struct: flags false,
            // numbers zero, time DateTime.MinValue and NumericSerialNumber null.
            Status = default(TemptaleStatus);
        }
        #endregion

        #region additional properties
        /// <summary>
        /// Replaced as a whole by SetStatus. Because TemptaleStatus is a struct, callers get a copy
        /// and cannot alter the stored status through it.
        /// </summary>
        public Temptale.TemptaleStatus Status
        {
            get;
            private set;
        }

        /// <summary>
        /// Created once in the constructor and filled by the PopulateFrom... methods. GetXDocument
        /// attaches its sensor 1 element to the output.
        /// </summary>
        public TemptaleCertificate Certificate
        {
            get;
            private set;
        }
        #endregion


        #region helper functions for reading
        /// <summary>
        /// Abstract, so every concrete subclass must supply its own implementation.
        /// </summary>
        protected abstract bool DownloadAllDataVerified(object data);

        /// <summary>
        /// Page 0 bytes 4-7 as a little-endian unsigned number in decimal text. For example, bytes
        /// 39 30 00 00 (hex) give "12345". All four bytes 0xFF give "4294967295", which
        /// SerialNumber treats like zero.
        /// </summary>
        private string NumericSerialNumber
        {
            get
            {
                return (rennerexConfigPages[0][4] + ((ulong)rennerexConfigPages[0][5] << 8) + ((ulong)rennerexConfigPages[0][6] << 16) + ((ulong)rennerexConfigPages[0][7] << 24)).ToString();
            }
            set
            {
                UInt32 val = 0;
                // Text that is not a valid UInt32 (letters, a minus sign, values above 4294967295)
                // leaves the four bytes untouched instead of throwing.
                if (UInt32.TryParse(value, out val))
                {
                    rennerexConfigPages[0][4] = (byte)((val >> 0) & 0xFF);
                    rennerexConfigPages[0][5] = (byte)((val >> 8) & 0xFF);
                    rennerexConfigPages[0][6] = (byte)((val >> 16) & 0xFF);
                    rennerexConfigPages[0][7] = (byte)((val >> 24) & 0xFF);
                }
            }
        }

        /// <summary>
        /// Page 1 bytes 0-9 read as ten single-byte characters, each byte becoming the char with
        /// the same code. Trailing '\0' padding is kept, so the result is always ten characters
        /// long.
        /// </summary>
        private string AlphaNumericSerialNumber
        {
            get
            {
                string ret = "";
                for (int i = 0; i < 10; i++)
                {
                    ret += ((char)(rennerexConfigPages[1])[i]).ToString();
                }

                return ret;
            }
            set
            {
                const int MAX_LENGTH = 10;
                // A value longer than ten characters is not truncated: the whole field is blanked
                // to ten '\0' characters, which SerialNumber then reads as empty. Shorter values
                // are padded with '\0' to exactly ten.
                if (value.Length > MAX_LENGTH)
                {
                    value = new string('\0', MAX_LENGTH);
                }
                value = value.PadRight(MAX_LENGTH, '\0');

                // Each char is cast to byte, which keeps only its low eight bits, so characters
                // above U+00FF do not read back unchanged.
                for (int i = 0; i < MAX_LENGTH; i++)
                {
                    (rennerexConfigPages[1])[i] = (byte)value[i];
                }
            }
        }

        /// <summary>
        /// Shared step of PopulateFromTtx and PopulateFromTtv. It copies the sensor type, probe
        /// flag, stop time and point count from a monitor file into the pages, after the base class
        /// has read its own fields.
        /// </summary>
        private void PopulateFromTtxTtv(XDocument xdoc, CultureInfo xmlCulture)
        {
            XElement monitor = xdoc.Root.Element("Monitor");
            // Single throws InvalidOperationException unless exactly one Sensor descendant has
            // Num="1", which is the element CreateTtxTtv writes.
            XElement sensor = monitor.Descendants("Sensor").Single(elem => elem.Attribute("Num") != null && elem.Attribute("Num").Value == "1");
            XAttribute type = sensor.Attribute("Type");
            string sensorType = type.Value.ToUpper();

            PrimarySensorTypeID = Utilities.GetSensorTypeID(sensorType);
            // The probe bit is only set here, never cleared, so a type without "PROBE" keeps
            // whatever probe bit the pages already held. The "ProbeAmbient" name produced by
            // GetSensorType passes this test, so it reads back with the probe bit set.
            if (sensorType.Contains("PROBE"))
                PrimarySensorProbe = true;

            DateTime dt;
            // A missing MonitorStopped element or V attribute throws NullReferenceException. Text
            // that does not parse falls back to the time for zero seconds.
            if (!DateTime.TryParse(monitor.Element("MonitorStopped").Attribute("V").Value, xmlCulture, DateTimeStyles.None, out dt))
                dt = Utilities.SecondsToDateTime(0);
            uint stopTime = Utilities.DateTimeToSeconds(dt);
            // Stored little-endian in four bytes at user config page 2 offset 8, the same bytes
            // the StopTime getter reads.
            Utilities.AssignBytes(userConfigPages[2], AlarmSettings.StopTime, stopTime, 4);

            // Convert.ToUInt16 throws FormatException for non-numeric text and OverflowException
            // above 65535, because the count has only two bytes at page 0 offset 16.
            ushort nNumberOfDataPoints = Convert.ToUInt16(sensor.Element("NumberOfPoints").Attribute("V").Value, xmlCulture);
            Utilities.AssignBytes(rennerexConfigPages[0], (int)Index.Number_of_data_points, nNumberOfDataPoints, 2);
        }
        #endregion


        #region helper functions for saving
        /// <summary>
        /// Returns a clone of each page in dictionary enumeration order, so callers can change the
        /// list and the arrays without touching this object's pages.
        /// </summary>
        protected List<byte[]> GetPage(Dictionary<uint, byte[]> pages)
        {
            List<byte[]> ret = new List<byte[]>();
            foreach (byte[] config in pages.Values)
            {
                ret.Add((byte[])config.Clone());
            }
            return ret;
        }

        /// <summary>
        /// Sums the byte counts of all pages in the three dictionaries. This is the span
        /// CopyConfigurationPages consumes, so the two must stay in step when either is overridden.
        /// </summary>
        protected virtual Int32 GetConfigurationAreaLength()
        {
            Int32 nResult = 0;

            foreach (byte[] byteData in rennerexConfigPages.Values)
            {
                nResult += byteData.Length;
            }
            foreach (byte[] byteData in userConfigPages.Values)
            {
                nResult += byteData.Length;
            }
            foreach (byte[] byteData in userInfoPages.Values)
            {
                nResult += byteData.Length;
            }
            return nResult;
        }

        /// <summary>
        /// Fills the existing page arrays in place from consecutive bytes of response, starting at
        /// nStart: Rennerex pages first, then user config pages, then user info pages, each group
        /// in enumeration order. Returns the offset just past the last byte copied; for example,
        /// nStart 4 with three 32-byte pages returns 100. If response is too short, Array.Copy
        /// throws ArgumentException, and pages already copied stay overwritten. This implementation
        /// does not use parameter.
        /// </summary>
        protected virtual Int32 CopyConfigurationPages(byte[] response, Int32 nStart, object parameter = null)
        {
            foreach (byte[] oneConfig in rennerexConfigPages.Values)
            {
                Array.Copy(response, nStart, oneConfig, 0, oneConfig.Length);
                nStart += oneConfig.Length;
            }
            foreach (byte[] oneConfig in userConfigPages.Values)
            {
                Array.Copy(response, nStart, oneConfig, 0, oneConfig.Length);
                nStart += oneConfig.Length;
            }
            foreach (byte[] oneInfo in userInfoPages.Values)
            {
                Array.Copy(response, nStart, oneInfo, 0, oneInfo.Length);
                nStart += oneInfo.Length;
            }

            return nStart;
        }

        /// <summary>
        /// Extends the base XML with this model's fields, using the element names that
        /// PopulateFromXml reads back. The base document must be rooted at Data and contain
        /// NumberOfDataPoints, Configuration/RennerexConfiguration,
        /// Configuration/UserConfiguration, StatusWhenRead and Sensor children, or the chained
        /// Element calls throw NullReferenceException.
        /// </summary>
        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            XDocument xdoc = base.GetXDocument(xmlCulture);

            // Data
            xdoc.Element("Data").Element("NumberOfDataPoints").AddAfterSelf(new XElement("FirstActivationTime", FirstActivationTime.ToString(xmlCulture)));

            //Configuration
            xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration").Add
            (
                new XElement("RadioSupported", RadioSupported),
                new XElement("BlockDownload", BlockDownload),
                new XElement("PrimarySensorThermType", PrimarySensorThermType),
                new XElement("PrimarySensorProbe", PrimarySensorProbe),
                new XElement("SecondarySensorTypeID", SecondarySensorTypeID),
                new XElement("SecondarySensorThermType", SecondarySensorThermType),
                new XElement("SecondarySensorProbe", SecondarySensorProbe),
                new XElement("SecondarySensorEnabled", SecondarySensorEnabled),
                new XElement("Sensor1CalibrationOffset1", Sensor1CalibrationOffset1),
                new XElement("Sensor1CalibrationOffset2", Sensor1CalibrationOffset2),
                new XElement("Sensor1CalibrationOffset3", Sensor1CalibrationOffset3)
            );

            // XElement writes booleans as "true"/"false", which Convert.ToBoolean accepts on read.
            // Enums are written by name and bytes as decimal numbers.
            xdoc.Element("Data").Element("Configuration").Element("UserConfiguration").Add
            (
                new XElement("LcdBlink", LcdBlink),
                new XElement("LcdTemperatureUnit", LcdTemperatureUnit),
                new XElement("LcdSummary", LcdSummary),
                new XElement("CelsiusWith2Decimal", CelsiusWith2Decimal),
                new XElement("DisplayCurrentTemperature", DisplayCurrentTemperature),
                new XElement("FlashDriveWriteEnable", FlashDriveWriteEnable),
                new XElement("LcdContrast", LcdContrast)
            );

            // Values come from the last decoded status block. Before SetStatus succeeds they are
            // the default struct values.
            xdoc.Element("Data").Element("StatusWhenRead").Add
            (
                new XElement("CurrentTime", Status.CurrentTime.ToString(xmlCulture)),
                new XElement("LastTemperature", Status.LastTemperature)
            );

            // Certificate
            XElement sensor1Cert = Certificate.GetXElement(xmlCulture)[SensorIndex.Sensor1];
            // Single throws unless exactly one Sensor child has an index attribute equal to
            // SensorIndex.Sensor1's name. A Sensor child with no index attribute throws
            // NullReferenceException. The certificate element is appended inside the matching
            // sensor.
            XElement sensor1 = xdoc.Root.Elements("Sensor").Single(e => e.Attribute("index").Value == SensorIndex.Sensor1.ToString());
            sensor1.Add(sensor1Cert);
            return xdoc;
        }

        /// <summary>
        /// Adds a Sensors block with one sensor, numbered 1, holding type, units, first point time,
        /// point count, startup delay, interval, and the primary sensor's data and marked points.
        /// Units are "Percent" for humidity and "Fahrenheit" for every other type.
        /// </summary>
        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            XDocument ret = base.CreateTtxTtv(xmlCulture);

            ret.Element("MonitorData").Element("Monitor").Add
            (
                new XElement
                (
                    "Sensors",
                    new XElement
                    (
                        "Sensor",
                        new XAttribute("Num", "1"),
                        new XAttribute("Type", GetSensorType(PrimarySensorTypeID)),
                        new XAttribute("Units", PrimarySensorTypeID == SensorTypeID.HUMIDITY ? "Percent" : "Fahrenheit"),
                        new XElement("FirstPointRecorded", new XAttribute("V", DateTimeConvertToDesc(FirstDataPointTime))),
                        new XElement("NumberOfPoints", new XAttribute("V", NumberOfDataPoints)),
                        new XElement("StartupDelay", new XAttribute("V", StartUpDelay)),
                        new XElement("Interval", new XAttribute("V", MeasurementInterval)),
                        PrimarySensorData.GetTtxTtvDataPoints(),
                        PrimarySensorData.GetTtxTtvMarkedPoints()
                    )
                )
            );

            return ret;
        }

        /// <summary>
        /// Maps a sensor type to its monitor-file name. AMBIENT becomes "ProbeAmbient" when the
        /// primary probe bit is set, whichever sensor the type came from. Any type not listed falls
        /// back to "AmbientSensor".
        /// </summary>
        protected string GetSensorType(SensorTypeID sensorType)
        {
            string sensorType2 = "AmbientSensor";

            switch (sensorType)
            {
                case SensorTypeID.AMBIENT:
                    sensorType2 = "AmbientSensor";
                    if (PrimarySensorProbe)
                        sensorType2 = "ProbeAmbient";
                    break;
                case SensorTypeID.HUMIDITY:
                    sensorType2 = "HumiditySensor";
                    break;
                case SensorTypeID.DRYICE:
                    sensorType2 = "DryIceSensor";
                    break;
                case SensorTypeID.BIO:
                    sensorType2 = "Bio";
                    break;
                default:
                    sensorType2 = "AmbientSensor";
                    break;
            }

            return sensorType2;
        }
        #endregion
        #region Modular.IProvidesCertificate Members
        /// <summary>
        /// Each of these returns copies through GetPage, so the caller's changes do not reach this
        /// object's pages.
        /// </summary>
        internal List<byte[]> GetRennerexConfigPages()
        {
            return GetPage(rennerexConfigPages);
        }

        internal List<byte[]> GetUserConfigPages()
        {
            return GetPage(userConfigPages);
        }

        internal List<byte[]> GetUserInfoPages()
        {
            return GetPage(userInfoPages);
        }
        #endregion

        /// <summary>
        /// Clears the data point count to zero (two bytes at page 0 offset 16) and leaves every
        /// other configuration byte as it is.
        /// </summary>
        internal override void InitializeForConfiguration()
        {
            Utilities.AssignBytes(rennerexConfigPages[0], (int)Index.Number_of_data_points, UInt16.MinValue, 2);
        }

        /// <summary>
        /// Reads the older layout, with Rennerex settings under Data/ConfigData/RennerexCfg and
        /// user settings under Data/ConfigData/UserConfig, some under other names (BlinkDisplay,
        /// DisplayCurrTmp, LCDData, LcdContrastSetting). The base reader runs first. Each value
        /// here goes into its own bits of the pages, so the order of the assignments does not
        /// matter. Calibration offsets are not read from this layout.
        /// </summary>
        internal override void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromOldXml(xdoc, xmlCulture);

            //Configuration
            XElement configData = xdoc.Element("Data").Element("ConfigData").Element("RennerexCfg");

            RadioSupported = Utilities.ExtractValueOrDefault<Boolean>(configData, "RadioSupported", xmlCulture, Convert.ToBoolean);
            BlockDownload = Utilities.ExtractValueOrDefault<Boolean>(configData, "BlockDownload", xmlCulture, Convert.ToBoolean);
            CelsiusWith2Decimal = Utilities.ExtractValueOrDefault<Boolean>(configData, "CelsiusWith2Decimal", xmlCulture, Convert.ToBoolean);
            LcdBlink = Utilities.ExtractValueOrDefault<Boolean>(configData, "BlinkDisplay", xmlCulture, Convert.ToBoolean);
            DisplayCurrentTemperature = Utilities.ExtractValueOrDefault<Boolean>(configData, "DisplayCurrTmp", xmlCulture, Convert.ToBoolean);
            PrimarySensorThermType = Utilities.ExtractValueOrDefault<Byte>(configData, "PrimarySensorThermType", xmlCulture, Convert.ToByte);
            PrimarySensorProbe = Utilities.ExtractValueOrDefault<Boolean>(configData, "PrimarySensorProbe", xmlCulture, Convert.ToBoolean);
            SecondarySensorTypeID = (SensorTypeID)Utilities.FindEnumFromXml(configData, "SecondarySensorTypeID", xmlCulture, typeof(SensorTypeID));
            SecondarySensorThermType = Utilities.ExtractValueOrDefault<Byte>(configData, "SecondarySensorThermType", xmlCulture, Convert.ToByte);
            SecondarySensorProbe = Utilities.ExtractValueOrDefault<Boolean>(configData, "SecondarySensorProbe", xmlCulture, Convert.ToBoolean);
            SecondarySensorEnabled = Utilities.ExtractValueOrDefault<Boolean>(configData, "SecondarySensorEnabled", xmlCulture, Convert.ToBoolean);

            //User Configuration
            XElement userConfig = xdoc.Element("Data").Element("ConfigData").Element("UserConfig");

            // LCDTempUnits is read directly, so a missing element throws NullReferenceException.
            // Any text that IsCelsiusInXml does not report as Celsius is stored as Fahrenheit.
            bool celsius = Utilities.IsCelsiusInXml(userConfig.Element("LCDTempUnits").Value, "LCD temperature unit");
            LcdTemperatureUnit = celsius ? TemperatureUnit.Celsius : TemperatureUnit.Fahrenheit;

            LcdContrast = Utilities.ExtractValueOrDefault<Byte>(userConfig, "LcdContrastSetting", xmlCulture, Convert.ToByte);
            LcdSummary = Utilities.ExtractValueOrDefault<Boolean>(userConfig, "LCDData", xmlCulture, Convert.ToBoolean);
            FlashDriveWriteEnable = Utilities.ExtractValueOrDefault<Boolean>(userConfig, "FlashDriveWriteEnabled", xmlCulture, Convert.ToBoolean);

            // The certificate reads the same document after the device fields.
            Certificate.PopulateFromOldXml(xdoc, xmlCulture);
        }

        /// <summary>
        /// Reads back the document produced by GetXDocument. Rennerex fields come from the first
        /// element of each name anywhere in the document, so ToArray()[0] throws
        /// IndexOutOfRangeException when one is missing. User fields come from
        /// Root/Configuration/UserConfiguration, and every one read through Element(...).Value
        /// throws if its element is missing.
        /// </summary>
        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromXml(xdoc, xmlCulture);

            //Configuration
            RadioSupported = Convert.ToBoolean(xdoc.Descendants("RadioSupported").ToArray()[0].Value, xmlCulture);
            BlockDownload = Convert.ToBoolean(xdoc.Descendants("BlockDownload").ToArray()[0].Value, xmlCulture);
            PrimarySensorThermType = Convert.ToByte(xdoc.Descendants("PrimarySensorThermType").ToArray()[0].Value, xmlCulture);
            PrimarySensorProbe = Convert.ToBoolean(xdoc.Descendants("PrimarySensorProbe").ToArray()[0].Value, xmlCulture);
            SecondarySensorTypeID = (SensorTypeID)Utilities.FindEnum(typeof(SensorTypeID), xdoc.Descendants("SecondarySensorTypeID").ToArray()[0].Value);
            SecondarySensorThermType = Convert.ToByte(xdoc.Descendants("SecondarySensorThermType").ToArray()[0].Value, xmlCulture);
            SecondarySensorProbe = Convert.ToBoolean(xdoc.Descendants("SecondarySensorProbe").ToArray()[0].Value, xmlCulture);
            SecondarySensorEnabled = Convert.ToBoolean(xdoc.Descendants("SecondarySensorEnabled").ToArray()[0].Value, xmlCulture);

            // Calibration offsets are single bytes, so text outside 0-255 throws
            // OverflowException.
            Sensor1CalibrationOffset1 = Convert.ToByte(xdoc.Descendants("Sensor1CalibrationOffset1").ToArray()[0].Value, xmlCulture);
            Sensor1CalibrationOffset2 = Convert.ToByte(xdoc.Descendants("Sensor1CalibrationOffset2").ToArray()[0].Value, xmlCulture);
            Sensor1CalibrationOffset3 = Convert.ToByte(xdoc.Descendants("Sensor1CalibrationOffset3").ToArray()[0].Value, xmlCulture);

            //User Configuration
            XElement xConfig = xdoc.Root.Element("Configuration").Element("UserConfiguration");

            LcdBlink = Convert.ToBoolean(xConfig.Element("LcdBlink").Value, xmlCulture);
            LcdTemperatureUnit = (TemperatureUnit)Utilities.FindEnum(typeof(TemperatureUnit), xConfig.Element("LcdTemperatureUnit").Value);
            LcdSummary = Convert.ToBoolean(xConfig.Element("LcdSummary").Value, xmlCulture);
            CelsiusWith2Decimal = Convert.ToBoolean(xConfig.Element("CelsiusWith2Decimal").Value, xmlCulture);
            DisplayCurrentTemperature = Convert.ToBoolean(xConfig.Element("DisplayCurrentTemperature").Value, xmlCulture);
            FlashDriveWriteEnable = Utilities.ExtractValueOrDefault<Boolean>(xConfig, "FlashDriveWriteEnable", xmlCulture, Convert.ToBoolean);

            LcdContrast = Convert.ToByte(xConfig.Element("LcdContrast").Value, xmlCulture);

            Certificate.PopulateFromXml(xdoc, xmlCulture);
        }

        /// <summary>
        /// Base TTX reading runs first, then the shared sensor, stop time and point count parsing.
        /// </summary>
        internal override void PopulateFromTtx(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromTtx(xdoc, xmlCulture);
            PopulateFromTtxTtv(xdoc, xmlCulture);
        }

        /// <summary>
        /// Same order as PopulateFromTtx: base TTV reading, then the shared parsing.
        /// </summary>
        internal override void PopulateFromTtv(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromTtv(xdoc, xmlCulture);
            PopulateFromTtxTtv(xdoc, xmlCulture);
        }

        /// <summary>
        /// Decodes a 32-byte status block into a new TemptaleStatus. A block of any other length is
        /// ignored and the previous Status is kept. The layout is little-endian: 0-1 product ID,
        /// 2-3 firmware, 4-7 serial number, 8-11 current time in seconds, 12-13 last temperature,
        /// 14 state in its low five bits, 15 alarm flags in bits 0-3, 16-17 data point count.
        /// </summary>
        internal void SetStatus(byte[] status)
        {
            if (status.Length != 32)
            {
                return;
            }
            // For example, bytes 8-11 = 10 00 00 00 (hex) give 16 seconds, which are passed to
            // SecondsToDateTime.
            UInt32 dateTimeInSeconds = (UInt32)(status[8] + (status[9] << 8) + (status[10] << 16) + (status[11] << 24));
            UInt64 serialNumber = status[4] + ((UInt64)status[5] << 8) + ((UInt64)status[6] << 16) + ((UInt64)status[7] << 24);

            // The state keeps only the low five bits of byte 14 (for example, 0xE3 gives 3), and
            // any value not defined in State becomes State.UNKNOWN. The temperature bytes go to
            // BytesToSetpoint high byte first.
            Status = new TemptaleStatus
            {
                ProductID = (UInt16)(status[0] + (status[1] << 8)),
                FirmwareVersion = (UInt16)(status[2] + (status[3] << 8)),
                NumericSerialNumber = serialNumber.ToString(),
                CurrentTime = Utilities.SecondsToDateTime(dateTimeInSeconds),
                LastTemperature = Utilities.BytesToSetpoint(status[13], status[12]),
                CommandByte = Enum.IsDefined(typeof(State), status[14] & 0x1F) ? (State)(status[14] & 0x1F) : State.UNKNOWN,
                IsHighAlarmTriggered = (status[15] & 0x01) != 0,
                IsHighAlarm2Triggered = (status[15] & 0x02) != 0,
                IsLowAlarmTriggered = (status[15] & 0x04) != 0,
                IsLowAlarm2Triggered = (status[15] & 0x08) != 0,
                NumberOfDataPoints = (UInt16)(status[16] + (status[17] << 8)),
            };
        }

        #region Properties of the Temptale that are subject to change with the Firmware
        /// <summary>
        /// Page 0 bytes 0-1, little-endian: bytes 34 12 (hex) give 0x1234. There is no setter here.
        /// </summary>
        public override UInt16 ProductId
        {
            get
            {
                UInt16 retVal = rennerexConfigPages[0][1];
                retVal <<= 8;
                retVal |= rennerexConfigPages[0][0];
                return retVal;
            }
        }

        /// <summary>
        /// Page 0 bytes 2-3, little-endian, same layout as ProductId.
        /// </summary>
        public override UInt16 FirmwareVersion
        {
            get
            {
                UInt16 retVal = rennerexConfigPages[0][3];
                retVal <<= 8;
                retVal |= rennerexConfigPages[0][2];
                return retVal;
            }
        }

        //This property is weird because alpha is the expected serial number, so first check numeric.
        public override string SerialNumber
        {
            // The numeric field is returned unless it is 0 or 4294967295 (all four bytes 0xFF). In
            // those two cases the alpha field is returned instead, provided it is neither all '\0'
            // nor the placeholder. For example, zero numeric bytes with alpha "AB12" give "AB12"
            // followed by six '\0'.
            get
            {
                UInt32 nNumericSerialNumber = 0;
                string retVal = NumericSerialNumber;
                // Try to convert numeric to uint 
                if (uint.TryParse(NumericSerialNumber, out nNumericSerialNumber))
                {
                    bool bAlphaEmpty = (AlphaNumericSerialNumber == new string('\0', AlphaNumericSerialNumber.Length));
                    if (NumericSerialNumber == "0")
                    {
                        if ((!bAlphaEmpty) && (AlphaNumericSerialNumber != DefaultAlphaSerialNumber))
                            retVal = AlphaNumericSerialNumber;
                    }
                    else if (nNumericSerialNumber == uint.MaxValue)
                    {
                        if ((!bAlphaEmpty) && (AlphaNumericSerialNumber != DefaultAlphaSerialNumber))
                            retVal = AlphaNumericSerialNumber;
                    }
                }

                return retVal;
            }
            // Whitespace is trimmed first. A numeric value goes into the numeric field, and the
            // alpha field is reset to the placeholder. Anything else zeroes the numeric field and
            // stores the text in the alpha field, so the getter returns it. Alpha text longer than
            // ten characters blanks the alpha field, so the getter then returns "0".
            internal set
            {
                value = value.Trim();
                UInt32 nNumericSerialNumber = 0;
                bool isNumeric = UInt32.TryParse(value, out nNumericSerialNumber);

                if (isNumeric)
                {
                    NumericSerialNumber = value;
                    AlphaNumericSerialNumber = DefaultAlphaSerialNumber;
                }
                else //alpha is the correct serial number
                {
                    NumericSerialNumber = "0";
                    AlphaNumericSerialNumber = value;
                }
            }
        }

        /// <summary>
        /// Page 0 bytes 8-9, little-endian. The setter writes the low byte to 8 and the high byte
        /// to 9.
        /// </summary>
        public override UInt16 CustomerResets
        {
            get
            {
                UInt16 retVal = rennerexConfigPages[0][9];
                retVal <<= 8;
                retVal |= rennerexConfigPages[0][8];
                return retVal;
            }
            internal set
            {
                rennerexConfigPages[0][8] = (byte)((value >> 0) & 0xFF);
                rennerexConfigPages[0][9] = (byte)((value >> 8) & 0xFF);
            }
        }

        /// <summary>
        /// Bit 7 of page 0 byte 10, which shares that byte with the character set in the low
        /// nibble. The setter uses OR/AND so the other bits stay as they were.
        /// </summary>
        public virtual bool RadioSupported
        {
            get
            {
                return (rennerexConfigPages[0][10] & 0x80) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    rennerexConfigPages[0][10] |= 0x80;
                }
                else
                {
                    rennerexConfigPages[0][10] &= 0x7F;
                }
            }
        }

        /// <summary>
        /// Low nibble of page 0 byte 10. Any stored code other than ASCII, Unicode or UTF8 reads
        /// back as ASCII.
        /// </summary>
        public override UserInfoEncoding UserInfoCharacterSet
        {
            get
            {
                UserInfoEncoding retVal = (UserInfoEncoding)(rennerexConfigPages[0][10] & 0x0F);
                switch (retVal)
                {
                    case UserInfoEncoding.ASCII:
                    case UserInfoEncoding.Unicode:
                    case UserInfoEncoding.UTF8:
                        break;
                    default: //Check against undefined values
                        retVal = UserInfoEncoding.ASCII;
                        break;
                }
                return retVal;
            }
            set
            {
                byte valueAsByte = (byte)value;
                // Only the low nibble is cleared, so the radio bit and the other high bits
                // survive. An undefined value leaves the nibble zero.
                rennerexConfigPages[0][10] &= 0xF0;
                switch (value)
                {
                    case UserInfoEncoding.ASCII:
                    case UserInfoEncoding.Unicode:
                    case UserInfoEncoding.UTF8:
                        rennerexConfigPages[0][10] |= (byte)(valueAsByte & 0x0F);
                        break;
                    default: //Check against undefined values
                        rennerexConfigPages[0][10] |= (byte)(0);
                        break;
                }
            }
        }

        /// <summary>
        /// Bit 5 of page 0 byte 12. The mask 0xDF clears just that bit.
        /// </summary>
        public virtual bool BlockDownload
        {
            get
            {
                return (rennerexConfigPages[0][12] & 0x20) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    rennerexConfigPages[0][12] |= 0x20;
                }
                else
                {
                    rennerexConfigPages[0][12] &= 0xDF;
                }
            }
        }

        /// <summary>
        /// Low nibble of page 0 byte 13; the high nibble belongs to SecondarySensorTypeID. Codes
        /// other than DRYICE, HUMIDITY and BIO read as AMBIENT.
        /// </summary>
        public override SensorTypeID PrimarySensorTypeID
        {
            get
            {
                int nType = (rennerexConfigPages[0][13] & 0x0F);
                switch (nType)
                {
                    case (int)SensorTypeID.DRYICE:
                        return SensorTypeID.DRYICE;
                    case (int)SensorTypeID.HUMIDITY:
                        return SensorTypeID.HUMIDITY;
                    case (int)SensorTypeID.BIO:
                        return SensorTypeID.BIO;
                    default: //Includes SensorTypeID.AMBIENT
                        return SensorTypeID.AMBIENT;
                }
            }
            internal set
            {
                // The low nibble is cleared and the enum's numeric value is ORed in without a
                // mask. The secondary type in the high nibble stays intact only while that value
                // fits in four bits.
                rennerexConfigPages[0][13] &= 0xF0;
                rennerexConfigPages[0][13] |= ((byte)value);
            }
        }

        /// <summary>
        /// High nibble of page 0 byte 13. BIO is not among the recognised codes here, so a stored
        /// BIO code reads back as AMBIENT.
        /// </summary>
        public virtual SensorTypeID SecondarySensorTypeID
        {
            get
            {
                int nType = ((rennerexConfigPages[0][13] & 0xF0) >> 4);
                switch (nType)
                {
                    case (int)SensorTypeID.DRYICE:
                        return SensorTypeID.DRYICE;
                    case (int)SensorTypeID.HUMIDITY:
                        return SensorTypeID.HUMIDITY;
                    default: //Includes SensorTypeID.AMBIENT
                        return SensorTypeID.AMBIENT;
                }
            }
            internal set
            {
                // The value is shifted into bits 4-7. The cast to byte drops anything shifted past
                // bit 7.
                rennerexConfigPages[0][13] &= 0x0F;
                rennerexConfigPages[0][13] |= (byte)(((int)value) << 4);
            }
        }

        /// <summary>
        /// Page 0 byte 14 holds a size code 0-5 for 2K to 64K, and any other code reads as 2K. The
        /// setter stores the enum's integer value directly.
        /// </summary>
        public override EepromSize EepromSize
        {
            get
            {
                switch (rennerexConfigPages[0][14])
                {
                    case 0:
                        return EepromSize.EEPROM_2K;
                    case 1:
                        return EepromSize.EEPROM_4K;
                    case 2:
                        return EepromSize.EEPROM_8K;
                    case 3:
                        return EepromSize.EEPROM_16K;
                    case 4:
                        return EepromSize.EEPROM_32K;
                    case 5:
                        return EepromSize.EEPROM_64K;
                    default:
                        return EepromSize.EEPROM_2K;
                }
            }
            internal set
            {
                rennerexConfigPages[0][14] = (byte)((int)value);
            }
        }

        /// <summary>
        /// Low nibble of page 0 byte 15. The setter masks the value to four bits (0x1A is stored as
        /// 0x0A) and keeps the probe bit in the high nibble.
        /// </summary>
        public virtual byte PrimarySensorThermType
        {
            get
            {
                return (byte)(rennerexConfigPages[0][15] & 0x0F);
            }
            internal set
            {
                rennerexConfigPages[0][15] &= 0xF0;
                rennerexConfigPages[0][15] |= (byte)(value & 0x0F);
            }
        }

        /// <summary>
        /// Bit 6 of page 0 byte 15, next to the thermal type nibble.
        /// </summary>
        public virtual bool PrimarySensorProbe
        {
            get
            {
                return (rennerexConfigPages[0][15] & 0x40) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    rennerexConfigPages[0][15] |= 0x40;
                }
                else
                {
                    rennerexConfigPages[0][15] &= 0xBF;
                }
            }
        }

        /// <summary>
        /// Page 0 bytes 16-17, little-endian. PopulateFromTtxTtv writes them and
        /// InitializeForConfiguration clears them; there is no setter here.
        /// </summary>
        public override UInt16 NumberOfDataPoints
        {
            get
            {
                UInt16 retVal = rennerexConfigPages[0][17];
                retVal <<= 8;
                retVal |= rennerexConfigPages[0][16];
                return retVal;
            }
        }

        /// <summary>
        /// Page 0 byte 18 packs the secondary sensor: thermal type in the low nibble (masked to
        /// four bits), probe in bit 6, enabled in bit 7.
        /// </summary>
        public virtual byte SecondarySensorThermType
        {
            get
            {
                return (byte)(rennerexConfigPages[0][18] & 0x0F);
            }
            internal set
            {
                rennerexConfigPages[0][18] &= 0xF0;
                rennerexConfigPages[0][18] |= (byte)(value & 0x0F);
            }
        }

        public virtual bool SecondarySensorProbe
        {
            get
            {
                return (rennerexConfigPages[0][18] & 0x40) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    rennerexConfigPages[0][18] |= 0x40;
                }
                else
                {
                    rennerexConfigPages[0][18] &= 0xBF;
                }
            }
        }

        /// <summary>
        /// Bit 7 of page 0 byte 18. The mask 0x7F clears only that bit.
        /// </summary>
        public virtual bool SecondarySensorEnabled
        {
            get
            {
                return (rennerexConfigPages[0][18] & 0x80) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    rennerexConfigPages[0][18] |= 0x80;
                }
                else
                {
                    rennerexConfigPages[0][18] &= 0x7F;
                }
            }
        }

        /// <summary>
        /// Page 0 bytes 19-22 as little-endian seconds, converted by SecondsToDateTime. There is no
        /// setter here.
        /// </summary>
        public virtual DateTime FirstActivationTime
        {
            get
            {
                uint dateTimeInSeconds = (uint)(rennerexConfigPages[0][19] + (rennerexConfigPages[0][20] << 8) + (rennerexConfigPages[0][21] << 16) + (rennerexConfigPages[0][22] << 24));
                return Utilities.SecondsToDateTime(dateTimeInSeconds);
            }
        }

        /// <summary>
        /// Low five bits of page 0 byte 31. Values not defined in State read as UNKNOWN, the same
        /// rule SetStatus applies to the status block.
        /// </summary>
        public override State CommandByte
        {
            get
            {
                int retVal = rennerexConfigPages[0][31] & 0x1F;
                if (Enum.IsDefined(typeof(State), retVal))
                    return (State)retVal;
                else
                    return State.UNKNOWN;
            }
        }

        /// <summary>
        /// Page 1 bytes 12, 13 and 14 hold the three sensor 1 calibration offsets as raw bytes.
        /// </summary>
        public virtual byte Sensor1CalibrationOffset1
        {
            get { return rennerexConfigPages[1][12]; }
            internal set { rennerexConfigPages[1][12] = value; }
        }
        public virtual byte Sensor1CalibrationOffset2
        {
            get { return rennerexConfigPages[1][13]; }
            internal set { rennerexConfigPages[1][13] = value; }
        }
        public virtual byte Sensor1CalibrationOffset3
        {
            get { return rennerexConfigPages[1][14]; }
            internal set { rennerexConfigPages[1][14] = value; }
        }

        /// <summary>
        /// User config page 0 bytes 0-2 form a 24-bit little-endian value; for example, 600 is
        /// stored as 58 02 00 (hex). The setter drops bits above 23, so values of 16777216 or more
        /// wrap.
        /// </summary>
        public override UInt32 MeasurementInterval
        {
            get
            {
                UInt32 retVal = (UInt32)(userConfigPages[0][0] + (userConfigPages[0][1] << 8) + (userConfigPages[0][2] << 16));
                return retVal;
            }
            set
            {
                userConfigPages[0][0] = (byte)((value >> 0) & 0xFF);
                userConfigPages[0][1] = (byte)((value >> 8) & 0xFF);
                userConfigPages[0][2] = (byte)((value >> 16) & 0xFF);
            }
        }

        /// <summary>
        /// Same 24-bit layout, in user config page 0 bytes 3-5.
        /// </summary>
        public override UInt32 StartUpDelay
        {
            get
            {
                UInt32 retVal = (UInt32)(userConfigPages[0][3] + (userConfigPages[0][4] << 8) + (userConfigPages[0][5] << 16));
                return retVal;
            }
            set
            {
                userConfigPages[0][3] = (byte)((value >> 0) & 0xFF);
                userConfigPages[0][4] = (byte)((value >> 8) & 0xFF);
                userConfigPages[0][5] = (byte)((value >> 16) & 0xFF);
            }
        }

        /// <summary>
        /// Bit 1 of user config page 0 byte 6. The same byte holds StopButtonEnable in bit 2.
        /// </summary>
        public virtual bool LcdBlink
        {
            get
            {
                return (userConfigPages[0][6] & 0x02) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    userConfigPages[0][6] |= 0x02;
                }
                else
                {
                    userConfigPages[0][6] &= 0xFD;
                }
            }
        }

        public override bool StopButtonEnable
        {
            get
            {
                return (userConfigPages[0][6] & 0x04) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    userConfigPages[0][6] |= 0x04;
                }
                else
                {
                    userConfigPages[0][6] &= 0xFB;
                }
            }
        }

        /// <summary>
        /// User config page 0 byte 7 is a bit field: bit 0 stop button delay, 1 multidrop, 2
        /// Fahrenheit display, 3 alarm notification, 4 summary, 5 start button delay, 6 two-decimal
        /// Celsius, 7 current temperature. Each setter changes only its own bit.
        /// </summary>
        public override bool StopButtonDelay
        {
            get
            {
                return (userConfigPages[0][7] & 0x01) != 0x00;
            }
            set
            {
                if (value == true)
                {
                    userConfigPages[0][7] |= 0x01;
                }
                else
                {
                    userConfigPages[0][7] &= 0xFE;
                }
            }
        }

        public override bool MultiDrop
        {
            get
            {
                return (userConfigPages[0][7] & 0x02) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    userConfigPages[0][7] |= 0x02;
                }
                else
                {
                    userConfigPages[0][7] &= 0xFD;
                }
            }
        }

        /// <summary>
        /// A set bit 2 means Fahrenheit. The setter clears the bit for every value other than
        /// Fahrenheit, so any such value reads back as Celsius.
        /// </summary>
        public virtual TemperatureUnit LcdTemperatureUnit
        {
            get
            {
                if ((userConfigPages[0][7] & 0x04) != 0x00)
                    return TemperatureUnit.Fahrenheit;
                return TemperatureUnit.Celsius;
            }
            set
            {
                if (value == TemperatureUnit.Fahrenheit)
                {
                    userConfigPages[0][7] |= 0x04;
                }
                else
                {
                    userConfigPages[0][7] &= 0xFB;
                }
            }
        }

        public override bool LcdAlarmNotification
        {
            get
            {
                return (userConfigPages[0][7] & 0x08) != 0x00;
            }
            set
            {
                if (value == true)
                {
                    userConfigPages[0][7] |= 0x08;
                }
                else
                {
                    userConfigPages[0][7] &= 0xF7;
                }
            }
        }

        public virtual bool LcdSummary
        {
            get
            {
                return (userConfigPages[0][7] & 0x10) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    userConfigPages[0][7] |= 0x10;
                }
                else
                {
                    userConfigPages[0][7] &= 0xEF;
                }
            }
        }

        public override bool StartButtonDelay
        {
            get
            {
                return (userConfigPages[0][7] & 0x20) != 0x00;
            }
            set
            {
                if (value == true)
                {
                    userConfigPages[0][7] |= 0x20;
                }
                else
                {
                    userConfigPages[0][7] &= 0xDF;
                }
            }
        }

        public virtual bool CelsiusWith2Decimal
        {
            get
            {
                return (userConfigPages[0][7] & 0x40) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    userConfigPages[0][7] |= 0x40;
                }
                else
                {
                    userConfigPages[0][7] &= 0xBF;
                }
            }
        }

        public virtual bool DisplayCurrentTemperature
        {
            get
            {
                return (userConfigPages[0][7] & 0x80) != 0x00;
            }
            internal set
            {
                if (value == true)
                {
                    userConfigPages[0][7] |= 0x80;
                }
                else
                {
                    userConfigPages[0][7] &= 0x7F;
                }
            }
        }

        /// <summary>
        /// User config page 0 bytes 8-9, little-endian.
        /// </summary>
        public override UInt16 SoftwareVersion
        {
            get
            {
                UInt16 retVal = userConfigPages[0][9];
                retVal <<= 8;
                retVal |= userConfigPages[0][8];
                return retVal;
            }
            set
            {
                userConfigPages[0][8] = (byte)((value >> 0) & 0xFF);
                userConfigPages[0][9] = (byte)((value >> 8) & 0xFF);
            }
        }

        /// <summary>
        /// User config page 0 bytes 10-13 as a full 32-bit little-endian value; for example, 1 is
        /// stored as 01 00 00 00.
        /// </summary>
        public override UInt32 TripNumber
        {
            get
            {
                UInt32 retVal = (UInt32)(userConfigPages[0][10] + (userConfigPages[0][11] << 8) + (userConfigPages[0][12] << 16) + (userConfigPages[0][13] << 24));
                return retVal;
            }
            set
            {
                userConfigPages[0][10] = (byte)((value >> 0) & 0xFF);
                userConfigPages[0][11] = (byte)((value >> 8) & 0xFF);
                userConfigPages[0][12] = (byte)((value >> 16) & 0xFF);
                userConfigPages[0][13] = (byte)((value >> 24) & 0xFF);
            }
        }

        public virtual bool FlashDriveWriteEnable
        {
            get
            {
                return false;
            }
            internal set
            {
            }
        }

        /// <summary>
        /// User config page 2 bytes 4-7 as little-endian seconds. The setter converts with
        /// DateTimeToSeconds and writes the same four bytes at AlarmSettings.StartTime.
        /// </summary>
        public override DateTime StartTime
        {
            get
            {
                uint dateTimeInSeconds = (uint)(userConfigPages[2][4] + (userConfigPages[2][5] << 8) + (userConfigPages[2][6] << 16) + (userConfigPages[2][7] << 24));
                return Utilities.SecondsToDateTime(dateTimeInSeconds);
            }
            protected set
            {
                uint dateTimeInSeconds = Utilities.DateTimeToSeconds(value);
                Utilities.AssignBytes(userConfigPages[2], AlarmSettings.StartTime, dateTimeInSeconds, 4);
            }
        }

        /// <summary>
        /// User config page 2 bytes 8-11, the same bytes PopulateFromTtxTtv fills from
        /// MonitorStopped.
        /// </summary>
        public override DateTime StopTime
        {
            get
            {
                uint dateTimeInSeconds = (uint)(userConfigPages[2][8] + (userConfigPages[2][9] << 8) + (userConfigPages[2][10] << 16) + (userConfigPages[2][11] << 24));
                return Utilities.SecondsToDateTime(dateTimeInSeconds);
            }
            protected set
            {
                uint dateTimeInSeconds = Utilities.DateTimeToSeconds(value);
                Utilities.AssignBytes(userConfigPages[2], AlarmSettings.StopTime, dateTimeInSeconds, 4);
            }
        }

        /// <summary>
        /// Raw byte 28 of user config page 2.
        /// </summary>
        public virtual byte LcdContrast
        {
            get
            {
                return userConfigPages[2][28];
            }
            internal set
            {
                userConfigPages[2][28] = value;
            }
        }

        /// <summary>
        /// Joins every user info page, in enumeration order, into one array.
        /// </summary>
        public override IEnumerable<byte> UserInformation
        {
            get
            {
                List<byte> result = new List<byte>();
                foreach (byte[] page in userInfoPages.Values)
                {
                    result.AddRange(page);
                }
                return result.ToArray();
            }
            // Replaces the pages keyed 0 to Count-1 with fresh 32-byte arrays and copies value
            // into them in order, leaving the rest zero. The page count does not change, so bytes
            // beyond Count x 32 are dropped. For example, 40 bytes over two pages fill page 0 with
            // bytes 0-31 and page 1 with bytes 32-39 followed by 24 zeros.
            set
            {
                int nStart = 0;

                for (int i = 0; i < userInfoPages.Count; i++)
                {
                    const int UserInfoPageSize = 32;
                    userInfoPages[(uint)i] = new byte[UserInfoPageSize];
                    // A full page is copied while more than 32 bytes remain, otherwise the
                    // remainder. Once value is used up the count is zero and later pages stay all
                    // zeros.
                    Int32 nBytesToCopy = ((value.Count() - nStart) > UserInfoPageSize) ? UserInfoPageSize : value.Count() - nStart;
                    if (nBytesToCopy > 0)
                    {
                        Array.Copy(value.ToArray(), nStart, userInfoPages[(uint)i], 0, nBytesToCopy);
                        nStart += nBytesToCopy;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// If the base comparison already added a Comment element, that document is returned
        /// without the model-specific checks. Otherwise the listed configuration properties of this
        /// logger and other are compared into the same document. The calibration offsets are not in
        /// the list.
        /// </summary>
        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            XDocument retVal = base.DiffConfiguration(other);
            if (retVal.Root.Element("Comment") != null)
            {
                return retVal;
            }
            else
            {
                //Configuration
                List<string> list = new List<string>() { "RadioSupported", "BlockDownload", "SecondarySensorTypeID", "PrimarySensorThermType", "PrimarySensorProbe", "SecondarySensorThermType", "SecondarySensorProbe", "SecondarySensorEnabled", "LcdBlink", "LcdTemperatureUnit", "LcdSummary", "DisplayCurrentTemperature", "CelsiusWith2Decimal", "FlashDriveWriteEnable", "LcdContrast" };
                CompareProperties(list, other, retVal);
                return retVal;
            }
        }

        #region Nested Structures
        /// <summary>
        /// Snapshot of one decoded status block. Its values can only be set from this assembly, and
        /// SetStatus builds a new one for each block.
        /// </summary>
        public struct TemptaleStatus
        {
            public bool IsHighAlarmTriggered
            {
                get;
                internal set;
            }
            public bool IsHighAlarm2Triggered
            {
                get;
                internal set;
            }
            public bool IsLowAlarmTriggered
            {
                get;
                internal set;
            }
            public bool IsLowAlarm2Triggered
            {
                get;
                internal set;
            }
            public DateTime CurrentTime
            {
                get;
                internal set;
            }
            public float LastTemperature
            {
                get;
                internal set;
            }
            public UInt16 ProductID
            {
                get;
                internal set;
            }
            public UInt16 FirmwareVersion
            {
                get;
                internal set;
            }
            public State CommandByte
            {
                get;
                internal set;
            }
            public UInt16 NumberOfDataPoints
            {
                get;
                internal set;
            }
            public string NumericSerialNumber
            {
                get;
                internal set;
            }
        }
        #endregion
    }
}
