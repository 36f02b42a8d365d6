/*
 * Holds one device's settings in a 271-byte configuration page. Each property reads or writes
 * fixed byte offsets in that page, least significant byte first. The page is filled by
 * SetConfiguration or by the two XML import methods, reset in part by InitializeForConfiguration,
 * and handed out as a copy by GetRennerexConfigPages. DownloadAll unpacks 12-bit samples into a
 * new sensor data object whose timing is read from the page, so the page must be loaded before it
 * runs. GetXDocument/PopulateFromXml and CreateTtxTtv/PopulateFromTtx export and import the alarm
 * settings in two XML layouts, and SetStatus stores a readout of clock time and temperature that
 * GetXDocument also writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    public class TTMini : SingleSensorTemptale
    {
        /// <summary>
        /// Units can have an "extended status" that is stored with the data
        /// at readout.  This consists of the unit's clock time and its current
        /// temperature.
        /// </summary>
        public struct UnitStatus
        {
            /// <summary>
            /// Filled by SetStatus from the first two status bytes through
            /// Utilities.BytesToSetpoint, the same decoding the alarm setpoints use.
            /// </summary>
            public float CurrentTemperature { get; internal set; }
            /// <summary>
            /// Decoded from a least-significant-first 32-bit seconds count in status bytes 2–5.
            /// </summary>
            public DateTime CurrentTime { get; internal set; }
        }
        /// <summary>
        /// Maps each of the four alarm types to the text written as the TypeOld attribute in
        /// CreateTtxTtv; any other value gives "???".
        /// </summary>
        protected string GetTemptaleAlarmTypeString(TemptaleAlarmType ta)
        {
            switch(ta)
            {
                case TemptaleAlarmType.TimeAndTempCumulative:
                    return "CumulativeAreaOutOfTemp";
                case TemptaleAlarmType.TimeAndTempSingle:
                    return "ContinuousAreaOutOfTemp";
                case TemptaleAlarmType.TimeCumulative:
                    return "CumulativeTimeOutOfTemp";
                case TemptaleAlarmType.TimeSingle:
                    return "ContinuousTimeOutOfTemp";
                default:
                    return "???";
            }
        }
        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            // A trigger time is written as text only when it is later than this value; at or
            // before it, the Triggered attribute is an empty string.
            DateTime epoch = new DateTime(1970, 1, 1, 12, 0, 0);

            XDocument doc = base.CreateTtxTtv(xmlCulture);

            // Needs a MonitorData root with a Monitor child in the base document; Element returns
            // null if either is missing, and the next call then throws NullReferenceException.
            XElement monitor = doc.Element("MonitorData").Element("Monitor");
            monitor.Add(
                new XElement("Sensors",
                    new XElement("Sensor",
                        new XAttribute("Num", 1),
                        new XAttribute("Type", "AmbientSensor"),
                        new XAttribute("Units", "Fahrenheit"),
                        new XElement("FirstPointRecorded", new XAttribute("V", DateTimeConvertToDesc(FirstDataPointTime))),
                        new XElement("NumberOfPoints", new XAttribute("V", NumberOfDataPoints)),
                        new XElement("StartupDelay", new XAttribute("V", StartUpDelay)),
                        new XElement("Interval", new XAttribute("V", MeasurementInterval)),
                        PrimarySensorData.GetTtxTtvDataPoints(),
                        PrimarySensorData.GetTtxTtvMarkedPoints()
                        )));

            // Element returns the first Sensors and the first Sensor, which is the block added
            // just above when the base document has none of its own.
            var sensor1 = doc.Element("MonitorData").Element("Monitor").Element("Sensors").Element("Sensor");
            sensor1.Add(new XElement("Alarms",
                new XElement("Alarm",
                    new XAttribute("Mode", "Low"),
                    new XAttribute("Type", Convert.ToInt16(LoAlarmType)),
                    new XAttribute("Limit", LoAlarmSetpoint),
                    new XAttribute("Threshold", LoAlarmTimeThreshold),
                    new XAttribute("Enabled", LoAlarmEnable),
                    new XAttribute("Triggered", LoAlarmTriggerTime > epoch ? LoAlarmTriggerTime.ToString() : "")
                    ),
                new XElement("Alarm",
                    new XAttribute("Mode", "High"),
                    new XAttribute("Type", Convert.ToInt16(HiAlarmType)),
                    new XAttribute("Limit", HiAlarmSetpoint),
                    new XAttribute("Threshold", HiAlarmTimeThreshold),
                    new XAttribute("Enabled", HiAlarmEnable),
                    new XAttribute("Triggered", HiAlarmTriggerTime > epoch ? HiAlarmTriggerTime.ToString() : ""),
                    new XAttribute("TypeOld", GetTemptaleAlarmTypeString(LoAlarmType))
                    )));

            return doc;
        }
        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            var xdoc = base.GetXDocument(xmlCulture);

            // Single throws InvalidOperationException unless exactly one Sensor has an index
            // attribute equal to the Sensor1 name; a Sensor with no index attribute makes .Value
            // throw NullReferenceException.
            var sensor1 = xdoc.Descendants("Sensor").Single(e => e.Attribute("index").Value == SensorIndex.Sensor1.ToString());

            // Tripped flags and trigger times are exported here, but PopulateFromXml does not read
            // them back because those properties have no setter.
            sensor1.Add(
                new XElement("SensorType", PrimarySensorTypeID),
                new XElement("SensorUnit", "F"),
                new XElement("HighAlarmEnabled", HiAlarmEnable),
                new XElement("HighAlarmType", HiAlarmType),
                new XElement("HighAlarmTripped", HiAlarmTriggered),
                new XElement("HighAlarmSetpoint", HiAlarmSetpoint),
                new XElement("HighAlarmTimeThreshold", HiAlarmTimeThreshold),
                new XElement("HighAlarmTriggerTime", HiAlarmTriggerTime.ToString(xmlCulture)),
                new XElement("LowAlarmEnabled", LoAlarmEnable),
                new XElement("LowAlarmType", LoAlarmType),
                new XElement("LowAlarmTripped", LoAlarmTriggered),
                new XElement("LowAlarmSetpoint", LoAlarmSetpoint),
                new XElement("LowAlarmTimeThreshold", LoAlarmTimeThreshold),
                new XElement("LowAlarmTriggerTime", LoAlarmTriggerTime.ToString(xmlCulture))
                );

            // Needs Data/StatusWhenRead in the base document; until SetStatus accepts a six-byte
            // status, Status is the default struct with zero temperature and DateTime.MinValue.
            xdoc.Element("Data").Element("StatusWhenRead").Add(
                        new XElement("CurrentTime", Status.CurrentTime.ToString(xmlCulture)),
                        new XElement("LastTemperature", Status.CurrentTemperature)
                        );

            return xdoc;
        }
        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromXml(xdoc, xmlCulture);

            // This is the same lookup as in GetXDocument, so the same exactly-one rule applies.
            var sensor1 = xdoc.Descendants("Sensor").Single(e => e.Attribute("index").Value == SensorIndex.Sensor1.ToString());

            // Each element must exist or .Value throws; text that does not parse makes the Convert
            // call throw FormatException.
            HiAlarmEnable = Convert.ToBoolean(sensor1.Element("HighAlarmEnabled").Value, xmlCulture);
            // Utilities.FindEnum resolves the text that GetXDocument wrote for the enum value.
            HiAlarmType = (TemptaleAlarmType)Utilities.FindEnum(typeof(TemptaleAlarmType), sensor1.Element("HighAlarmType").Value);
            HiAlarmSetpoint = Convert.ToSingle(sensor1.Element("HighAlarmSetpoint").Value, xmlCulture);
            HiAlarmTimeThreshold = Convert.ToUInt32(sensor1.Element("HighAlarmTimeThreshold").Value, xmlCulture);

            LoAlarmEnable = Convert.ToBoolean(sensor1.Element("LowAlarmEnabled").Value, xmlCulture);
            LoAlarmType = (TemptaleAlarmType)Utilities.FindEnum(typeof(TemptaleAlarmType), sensor1.Element("LowAlarmType").Value);
            LoAlarmSetpoint = Convert.ToSingle(sensor1.Element("LowAlarmSetpoint").Value, xmlCulture);
            LoAlarmTimeThreshold = Convert.ToUInt32(sensor1.Element("LowAlarmTimeThreshold").Value, xmlCulture);
        }
        internal override void PopulateFromTtx(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromTtx(xdoc, xmlCulture);

            // Exactly one Sensor with Num="1" must exist or Single throws; CreateTtxTtv writes
            // that Num.
            var sensor = xdoc.Root.Element("Monitor").Element("Sensors").Elements("Sensor").Single(elem => elem.Attribute("Num").Value == "1");

            // akward way of doing the setup
            UInt16 numberOfDataPoints = Convert.ToUInt16(sensor.Element("NumberOfPoints").Attribute("V").Value, xmlCulture);
            // This is the inverse of NumberOfDataPoints, with each point taking 12 bits. Example:
            // 201 points give 2412 bits and 301 bytes after truncation, and NumberOfDataPoints
            // rounds 301 bytes back up to 201.
            uint numberOfBits = numberOfDataPoints * 12u;
            // Truncation drops a half byte for odd counts, so 3 points give 36 bits and 4 bytes.
            // At the top of the range, 65535 points give 98302 bytes, which the UInt16 cast wraps
            // to 32766.
            UInt16 numberOfDataBytes = (UInt16)(numberOfBits / 8);
            // Writes the byte count into offsets 33–34, the field that NumberOfDataBytes and
            // therefore NumberOfDataPoints read.
            Utilities.AssignBytes(rennerexConfigPage, 33, numberOfDataBytes, 2);

            // Descendants yields every nested element, but only elements with a Mode attribute are
            // treated as alarms; modes other than Low or High are ignored.
            foreach(var e in sensor.Element("Alarms").Descendants())
            {
                var m = e.Attribute("Mode");
                if(m != null)
                {
                    // An element with a Mode must also carry Type, Limit, Threshold and Enabled,
                    // or .Value throws; Triggered is not read because the trigger fields have no
                    // setter.
                    var t = (TemptaleAlarmType)Utilities.FindEnum(typeof(TemptaleAlarmType), e.Attribute("Type").Value);
                    var s = Convert.ToSingle(e.Attribute("Limit").Value, xmlCulture);
                    var r = Convert.ToUInt32(e.Attribute("Threshold").Value, xmlCulture);
                    var p = Convert.ToBoolean(e.Attribute("Enabled").Value, xmlCulture);

                    // When two elements share the same Mode, the later one overwrites the earlier.
                    switch(m.Value)
                    {
                        case "Low":
                            LoAlarmType = t;
                            LoAlarmSetpoint = s;
                            LoAlarmTimeThreshold = r;
                            LoAlarmEnable = p;
                            break;
                        case "High":
                            HiAlarmType = t;
                            HiAlarmSetpoint = s;
                            HiAlarmTimeThreshold = r;
                            HiAlarmEnable = p;
                            break;
                    }
                }
            }
        }

        
        /// <summary>
        /// Holds every device setting at a fixed offset, with multi-byte fields least significant
        /// byte first. Several bytes pack more than one field, so setters mask before they write.
        /// Bytes 79–270 hold the 192 user-information bytes.
        /// </summary>
        protected byte[] rennerexConfigPage = new byte[271];
        /// <summary>
        /// Storage size in bytes, with the low byte at 33. Example: page[33]=0x2D and page[34]=0x01
        /// give 0x012D, which is 301.
        /// </summary>
        internal UInt16 NumberOfDataBytes { get { return (UInt16)((rennerexConfigPage[34]<<8) | (rennerexConfigPage[33])); } }

        internal override void SetConfiguration(object data)
        {
            // An argument that is not a byte[] throws InvalidCastException.
            var d = (byte[])data;
            // Shorter input is ignored and leaves the page unchanged; longer input is accepted,
            // and only its first 271 bytes are copied.
            if(d.Length >= 271)
            {
                Array.Copy(d, 0, rennerexConfigPage, 0, rennerexConfigPage.Length);
            }
        }
        internal override void DownloadAll(object data)
        {
            var d = (byte[])data;
            // Rebuilds the data on every call. Its timing comes from StartTime, StartUpDelay and
            // MeasurementInterval in the page, so the page must be loaded first.
            sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
            // Every 3 bytes pack two 12-bit samples. The loop needs at least two bytes left, so a
            // lone trailing byte is dropped, and two leftover bytes yield only the first sample.
            for(int x = 0; x + 1 < d.Length; x += 3)
            {
                UInt16 ms8 = (UInt16)d[x];
                UInt16 ls4 = (UInt16)(((UInt16)d[x + 1]) & 0x0F);
                // In the first sample, byte x gives the low 8 bits and the low nibble of byte x+1
                // the top 4. Example: bytes 0x34 0x12 0xAB give 0x34 + 0x200 = 0x234.
                UInt16 temp0 = (UInt16)(ms8 + (ls4 << 8));
                ((LegacySensorData)sensorData[0]).AddDatapoint(temp0);
                if(x + 2 < d.Length)
                {
                    ms8 = (ushort)((((UInt16)d[x + 1]) >> 4));
                    ls4 = (ushort)(((UInt16)d[x + 2]) << 4);
                    // In the second sample, the high nibble of byte x+1 gives the low 4 bits and
                    // byte x+2 the top 8. With the same bytes: 0x1 + 0xAB0 = 0xAB1.
                    temp0 = (ushort)(ms8 + ls4);
                    ((LegacySensorData)sensorData[0]).AddDatapoint(temp0);
                }
            }
        }
        internal override void InitializeForConfiguration()
        {
            byte[] zeros = new byte[32];

            //Prepare RennerexConfiguration parameters for defaults before we download the product
            Array.Copy(zeros, 0, rennerexConfigPage, 33, 2); // reset storage area currently allocated for retrieval

            // reset software/firmware version info
            Array.Copy(zeros, 0, rennerexConfigPage, 50, 4);
            // Together with the copy above, this zeroes bytes 50–57, the offsets that
            // HiAlarmTriggerTime and LoAlarmTriggerTime read.
            Array.Copy(zeros, 0, rennerexConfigPage, 54, 4);
            // Bits 0x01 and 0x04 of byte 58 are the ones HiAlarmTriggered and LoAlarmTriggered
            // test, so both read false after these two lines.
            rennerexConfigPage[58] &= 0xFE; // clear flag to reset start time info
            rennerexConfigPage[58] &= 0xFB; // clear flag to reset stop time info
            // Byte 35 is what CommandByte reports, so it returns State.SLEEPING afterwards.
            rennerexConfigPage[35] = (byte)State.SLEEPING; // set to INITIALIZED mode
        }

        internal void SetStatus(byte[] status)
        {
            // Any array that is not exactly six bytes long is ignored and leaves Status unchanged;
            // a null array throws.
            if(status.Length != 6)
                return;

            // Converted by the same Utilities.SecondsToDateTime that StartTime uses.
            uint temp = (uint)(status[2] | status[3] << 8 | status[4] << 16 | status[5] << 24); // num seconds since start of epoch
            // BytesToSetpoint takes the higher-offset byte first, as the alarm setpoint getters do
            // with bytes 60 and 59.
            Status = new UnitStatus{CurrentTemperature = Utilities.BytesToSetpoint(status[1], status[0]), // most signfiicant byte is last byte in the array
                                       CurrentTime = Utilities.SecondsToDateTime(temp)};
        }



        internal List<byte[]> GetRennerexConfigPages()
        {
            // Callers get a clone in a one-element list, so changes they make never reach the
            // stored page.
            byte[] page = (byte[])rennerexConfigPage.Clone();
            List<byte[]> list = new List<byte[]>();
            list.Add(page);
            return list;
        }

        /// <summary>
        /// Returns the string identifying the product type.
        /// </summary>
        public override string MonitorType{ get{ return "Temptale Mini"; } }

        /// <summary>
        /// Returns the product ID.
        /// </summary>
        public override UInt16 ProductId
        {
            get
            {
                // Reads a 16-bit value from bytes 0–1; page[0]=0x34 and page[1]=0x12 give 0x1234.
                UInt16 res = rennerexConfigPage[1];
                res = (UInt16)(res << 8);
                res |= rennerexConfigPage[0];
                return res;
            }
        }

        /// <summary>
        /// Returns the product revision number in binary coded decimal format (BCD).
        /// </summary>
        public override UInt16 FirmwareVersion
        {
            get
            {
                // Same layout as ProductId, at bytes 2–3.
                UInt16 res = rennerexConfigPage[3];
                res = (UInt16)(res << 8);
                res |= rennerexConfigPage[2];
                return res;
            }
        }

        /// <summary>
        /// Returns the product's unique serial number.
        /// </summary>
        public override string SerialNumber {
            // Reads bytes 6–9 as an unsigned 32-bit number, least significant first, and returns
            // it in decimal.
            get { return ((UInt32)(rennerexConfigPage[9] << 24 | rennerexConfigPage[8] << 16 | rennerexConfigPage[7] << 8 | rennerexConfigPage[6]) ).ToString(); }
            internal set {
                // Trim throws on null, and text that is not a UInt32 after trimming leaves the
                // bytes unchanged. Example: " 305419896 " parses to 0x12345678 and stores 78 56 34
                // 12 at bytes 6–9.
                value = value.Trim();
                UInt32 serno = 0;
                if(UInt32.TryParse(value, out serno)) { 
                rennerexConfigPage[6] = (byte)serno; 
                rennerexConfigPage[7] = (byte)(serno >>8); 
                rennerexConfigPage[8] = (byte)(serno >>16); 
                rennerexConfigPage[9] = (byte)(serno >>24); 
                }
            }
        }

        /// <summary>
        /// Returns the number of customer resets that have been performed on the product.
        /// </summary>
        public override UInt16 CustomerResets
        {
            // Stored in a single byte, so the setter keeps only the low 8 bits and 300 is stored
            // as 44.
            get { return rennerexConfigPage[30]; }
            internal set { rennerexConfigPage[30] = (byte)value; }
        }

        public override UserInfoEncoding UserInfoCharacterSet
        {
            get
            {
                // A nibble that is not one of the three known encodings reads back as ASCII.
                UInt16 res = (UInt16)((rennerexConfigPage[31] & 0x0F)) ;  // bottom-most 4bits of 32nd byte
                switch((UserInfoEncoding)res)
                {
                    case UserInfoEncoding.ASCII:
                    case UserInfoEncoding.Unicode:
                    case UserInfoEncoding.UTF8:
                        return (UserInfoEncoding)res;
                    default:
                        return UserInfoEncoding.ASCII;
                }
            }
            set
            {
                byte encoding = (byte)value;
                // Clears only the low nibble and keeps the upper four bits of byte 31; an unknown
                // encoding leaves the nibble at zero.
                rennerexConfigPage[31] &= 0xF0;
                switch (value)
                {
                    case UserInfoEncoding.ASCII:
                    case UserInfoEncoding.Unicode:
                    case UserInfoEncoding.UTF8:
                        rennerexConfigPage[31] |= (byte)(encoding & 0x0F);
                        break;
                    default:
                        rennerexConfigPage[31] |= 0;
                        break;
                }
                 
            }
        }

        public override EepromSize EepromSize
        {
            get
            {
                // Byte 32 holds the size code, and a code not defined in EepromSize reads as
                // EEPROM_2K.
                if (Enum.IsDefined(typeof (EepromSize), (int)rennerexConfigPage[32]))
                    return (EepromSize) rennerexConfigPage[32];
                else
                    return EepromSize.EEPROM_2K;
            }

            internal set
            {
                rennerexConfigPage[32] = (byte)value;
            }
        }


        /// <summary>
        /// Returns the maximum number of data points that can be stored by the
        /// sensor using the current parameter settings.
        /// </summary>
        public override UInt16 NumberOfDataPoints
        {
            get
            {
                // Rounds up to whole 12-bit points. Example: 300 bytes give 2400 bits and 200
                // points, while 301 bytes give 2408 bits, 200 with a remainder of 8, and so 201
                // points.
                int numberOfBits = NumberOfDataBytes * 8;
                UInt16 res = (UInt16)(numberOfBits / (double)12);
                if ((numberOfBits % 12) != 0)
                    ++res;
                return res;
            }
        }

        /// <summary>
        /// Returns the type of the primary (and only) sensor in the unit.
        /// </summary>
        public override SensorTypeID PrimarySensorTypeID { get { return SensorTypeID.AMBIENT; } }
        public override AbstractTemptale.State CommandByte
        {
            get
            {
                // Reads byte 35; a value not defined in State reads as State.UNKNOWN.
                if (Enum.IsDefined(typeof(AbstractTemptale.State), (int)rennerexConfigPage[35]))
                    return (AbstractTemptale.State) rennerexConfigPage[35];
                else
                    return State.UNKNOWN;
            }
        }
        public override UInt32 MeasurementInterval
        {
            get
            {
                // A 16-bit field at bytes 38–39, so the setter keeps only the low 16 bits, and
                // 70000 is stored and read back as 4464.
                UInt32 res = Convert.ToUInt32(((UInt16)(rennerexConfigPage[38])) | (((UInt16)rennerexConfigPage[39]) <<8));

                return res;
            }

            set
            {

                rennerexConfigPage[38] = (byte)value;
                rennerexConfigPage[39] = (byte)(value >> 8);  
            }
        }

        public override UInt32 StartUpDelay
        {
            get
            {
                // Same 16-bit layout as MeasurementInterval, at bytes 36–37.
                UInt32 res = Convert.ToUInt32((((UInt16)rennerexConfigPage[36])) | (((UInt16)rennerexConfigPage[37]) <<8));

                return res;
            }

            set
            {
 
                rennerexConfigPage[36] = (byte)value;
                rennerexConfigPage[37] = (byte)(value >> 8);   
            }
        }

        public override bool StopButtonEnable
        {
            // Bit 0x04 of byte 40; the setter changes only that bit.
            get { return (rennerexConfigPage[40] & 0x04) != 0; }
            internal set
            {
                if(value)
                {
                    rennerexConfigPage[40] |= 0x04;
                }
                else
                {
                    rennerexConfigPage[40] &= 0xFB;
                }
            }
        }

        public override bool StopButtonDelay
        {
            // Byte 41 holds StopButtonDelay (0x01), MultiDrop (0x02), LcdAlarmNotification (0x08)
            // and StartButtonDelay (0x20), and each setter sets or clears only its own bit.
            get { return (rennerexConfigPage[41] & 0x01) != 0; }
            set
            {
                if (value)
                {
                    rennerexConfigPage[41] |= 0x01;
                }
                else
                {
                    rennerexConfigPage[41] &= 0xFE;
                }
            }
        }

        public override bool MultiDrop
        {
            get { return (rennerexConfigPage[41] & 0x02) != 0; }
            internal set
            {
                if(value)
                {
                    rennerexConfigPage[41] |= 0x02;
                }
                else
                {
                    rennerexConfigPage[41] &= 0xFD;
                }
            }
        }

        public override bool LcdAlarmNotification
        {
            get { return (rennerexConfigPage[41] & 0x08) != 0; }
            set
            {
                if (value)
                {
                    rennerexConfigPage[41] |= 0x08;
                }
                else
                {
                    rennerexConfigPage[41] &= 0xF7;
                }
            }
        }

        public override bool StartButtonDelay
        {
            get { return (rennerexConfigPage[41] & 0x20) != 0; }
            set
            {
                if (value)
                {
                    rennerexConfigPage[41] |= 0x20;
                }
                else
                {
                    rennerexConfigPage[41] &= 0xDF;
                }
            }
        }

        /// <summary>
        /// Returns the revision number of the most recent software loaded on the
        /// product.
        /// </summary>
        public override UInt16 SoftwareVersion
        {
            get
            {
                // Bytes 4–5, in the same layout as ProductId.
                UInt16 res = rennerexConfigPage[5];
                res = (UInt16)(res << 8);
                res |= rennerexConfigPage[4];
                return res;
            }
            set
            {
                // SW version starts at 5th byte
                rennerexConfigPage[4] = (byte)value;
                rennerexConfigPage[5] = (byte)(value >> 8);
            }
        }


        /// <summary>
        /// Returns a 4-byte sequentially assigned value incremented ever time
        /// the note program is initiated.
        /// </summary>
        public override UInt32 TripNumber
        {
            get
            {
                // Bytes 18–21, least significant first.
                UInt32 res = (UInt32)(rennerexConfigPage[18] | rennerexConfigPage[19] << 8 | rennerexConfigPage[20] << 16 | rennerexConfigPage[21] << 24);

                return res;

            }
            set
            {
                // Trip Number is a 4 byte field, with the 22nd byte being the MSB
                rennerexConfigPage[18] = (byte)value;
                rennerexConfigPage[19] = (byte)(value >> 8);
                rennerexConfigPage[20] = (byte)(value >> 16);
                rennerexConfigPage[21] = (byte)(value >> 24);
            }
        }


        /// <summary>
        /// Returns the date at which the unit began recording sensor data.
        /// </summary>
        public override DateTime StartTime
        {
            get
            {
                // Bytes 42–45 hold a seconds count that Utilities.SecondsToDateTime converts; the
                // setter uses the inverse conversion.
                uint temp = (uint)(rennerexConfigPage[42] | rennerexConfigPage[43] << 8 | rennerexConfigPage[44] << 16 | rennerexConfigPage[45] << 24); // num seconds since start of epoch
                return Utilities.SecondsToDateTime(temp);
            }
            protected set
            {
                uint secondsElapsed = Utilities.DateTimeToSeconds(value);
                Utilities.AssignBytes(rennerexConfigPage, 42, secondsElapsed, 4); // makes sure it's in the proper endian-ness
            }
        }

        /// <summary>
        /// Returns the date on which recording ended, or the invalid time
        /// 01/01/1970 if still recording.
        /// </summary>
        public override DateTime StopTime
        {
            get
            {
                // Bytes 46–49, with the same encoding as StartTime.
                uint temp = (uint)(rennerexConfigPage[46] | rennerexConfigPage[47] << 8 | rennerexConfigPage[48] << 16 | rennerexConfigPage[49] << 24); // num seconds since start of epoch
                return Utilities.SecondsToDateTime(temp);
            }
            protected set
            {
                uint secondsElapsed = Utilities.DateTimeToSeconds(value);
                Utilities.AssignBytes(rennerexConfigPage, 46, secondsElapsed, 4); // makes sure it's in the proper endian-ness
            }
        }

        public override IEnumerable<byte> UserInformation
        {
            // Returns a new list copied from bytes 79–270, so editing it does not change the page.
            get { return (rennerexConfigPage.ToList()).GetRange(79, 192); }
            set
            {                
                // Writes all 192 bytes: shorter input is padded with zeros, and anything past 192
                // bytes is dropped.
                for(int x=0;x<192;++x)
                {
                    if (x < value.Count())
                        rennerexConfigPage[(79 + x)] = value.ToArray()[x];
                    else
                        rennerexConfigPage[(79 + x)] = 0x00;
                }
            }
        }

        public bool HiAlarmEnable
        {
            // Bit 0x40 of byte 60; the same byte also carries the alarm type and part of the
            // setpoint.
            get { return (rennerexConfigPage[60] & 0x40) != 0; }
            set
            {
                // Masking with 0x3F clears bits 6 and 7, then bit 6 is set again when the alarm is
                // enabled.
                rennerexConfigPage[60] &= 0x3F;
                if (value) { rennerexConfigPage[60] |= 0x40; }
            }
        }
        public TemptaleAlarmType HiAlarmType
        {
            get
            {
                // The type sits in bits 4–5 of byte 60, so 0x20 there reads as type 2; unlike
                // LoAlarmType, there is no check against defined values.
                int temp = (rennerexConfigPage[60] & 0x30) >> 4;
                return (TemptaleAlarmType)temp;
            }
            set
            {
                // Clears bits 4–5, then ORs in the shifted new type.
                rennerexConfigPage[60] &= 0xCF;
                rennerexConfigPage[60] |= (byte)((int)value << 4);
            }
        }
        public float HiAlarmSetpoint
        {
            // Bytes 59–60, with the higher-offset byte passed first; byte 60 is shared with the
            // enable and type bits and is passed to SetpointToBytes by ref.
            get { return Utilities.BytesToSetpoint(rennerexConfigPage[60], rennerexConfigPage[59]); }
            set { Utilities.SetpointToBytes(value, ref rennerexConfigPage[60], out rennerexConfigPage[59], true); }
        }
        public uint HiAlarmTimeThreshold
        {
            get
            {
                // A 24-bit value at bytes 64–66, so the setter drops anything above 0xFFFFFF and
                // 0x1000001 is stored as 1.
                return (uint)(rennerexConfigPage[64] | rennerexConfigPage[65] << 8 | rennerexConfigPage[66] << 16);
            }
            set
            {
                rennerexConfigPage[64] = (byte)value;
                rennerexConfigPage[65] = (byte)(value >> 8);
                rennerexConfigPage[66] = (byte)(value >> 16);
            }
        }
        public bool HiAlarmTriggered
        {
            // Bit 0x01 of byte 58, which InitializeForConfiguration clears.
            get { return (rennerexConfigPage[58] & 0x01) != 0; }
        }
        public DateTime HiAlarmTriggerTime
        {
            get
            {
                // Bytes 50–53 as a seconds count; InitializeForConfiguration zeroes them.
                uint temp = (uint)(rennerexConfigPage[50] | rennerexConfigPage[51] << 8 | rennerexConfigPage[52] << 16 | rennerexConfigPage[53] << 24); // num seconds since start of epoch
                return Utilities.SecondsToDateTime(temp);
            }
        }

        public bool LoAlarmEnable
        {
            // Same bit layout as HiAlarmEnable, in byte 68.
            get { return (rennerexConfigPage[68] & 0x40) != 0; }
            set
            {
                rennerexConfigPage[68] &= 0x3F;
                if(value) { rennerexConfigPage[68] |= 0x40; }
            }
        }
        public TemptaleAlarmType LoAlarmType
        {
            get
            {
                int temp = (rennerexConfigPage[68] & 0x30) >> 4;
                // A two-bit code not defined in TemptaleAlarmType falls back to TimeSingle.
                if (Enum.IsDefined(typeof(TemptaleAlarmType), temp))
                    return (TemptaleAlarmType)temp;
                else
                    return TemptaleAlarmType.TimeSingle;
            }
            set
            {
                rennerexConfigPage[68] &= 0xCF;
                rennerexConfigPage[68] |= (byte)((int)value << 4);
            }
        }
        public float LoAlarmSetpoint
        {
            // Bytes 67–68, in the same layout as HiAlarmSetpoint.
            get { return Utilities.BytesToSetpoint(rennerexConfigPage[68], rennerexConfigPage[67]); }
            set { Utilities.SetpointToBytes(value, ref rennerexConfigPage[68], out rennerexConfigPage[67], true); }
        }
        public uint LoAlarmTimeThreshold
        {
            get
            {
                // Bytes 72–74, in the same 24-bit layout as HiAlarmTimeThreshold.
                return (uint)(rennerexConfigPage[72] | rennerexConfigPage[73] << 8 | rennerexConfigPage[74] << 16);
            }
            set
            {
                rennerexConfigPage[72] = (byte)value;
                rennerexConfigPage[73] = (byte)(value >> 8);
                rennerexConfigPage[74] = (byte)(value >> 16);
            }
        }
        public bool LoAlarmTriggered
        {
            // Bit 0x04 of byte 58, which InitializeForConfiguration clears.
            get { return (rennerexConfigPage[58] & 0x04) != 0; }
        }
        public DateTime LoAlarmTriggerTime
        {
            get
            {
                // Bytes 54–57, with the same encoding as HiAlarmTriggerTime.
                uint temp = (uint)(rennerexConfigPage[54] | rennerexConfigPage[55] << 8 | rennerexConfigPage[56] << 16 | rennerexConfigPage[57] << 24); // num seconds since start of epoch
                return Utilities.SecondsToDateTime(temp);
            }
        }

        /// <summary>
        /// Can be downloaded to the unit.  The Status is stored with the sensor
        /// data in the unit, providing basic diagnostics.
        /// </summary>
        public UnitStatus Status { get; private set; }
    }
}
