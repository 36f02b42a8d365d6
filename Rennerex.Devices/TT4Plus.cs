/*
 * Adds a second sensor to the TT4 monitor model. The second sensor's readings sit in
 * sensorData[1]. Its alarm settings are packed into bytes of userConfigPages[1], and its alarm
 * trigger times are read from userConfigPages[2]. The export methods call the base method first
 * and then insert a second Sensor element after the first one. The import methods also call the
 * base first, since they reuse the start time, startup delay and interval it has loaded, and then
 * rebuild sensorData[1]. DownloadAll splits the interleaved stream that the base download leaves
 * in sensor 0 into two sensors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    public class TT4Plus : TT4
    {
        #region Xml Handling methods
        /// <summary>
        /// Takes the base document and inserts a Sensor element tagged with SensorIndex.Sensor2 for
        /// the second sensor. The unit is "%RH" for a humidity sensor and "F" for any other type,
        /// and both trigger times are formatted with xmlCulture.
        /// </summary>
        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            XDocument xdoc = base.GetXDocument(xmlCulture);
            // Certificate.GetXElement returns a collection indexed by sensor, and only the second
            // sensor's entry is taken here.
            XElement ci2 = Certificate.GetXElement(xmlCulture)[SensorIndex.Sensor2];
            // Element returns the first match, so the new element lands right after the first
            // Sensor under Data; if Data or Sensor is absent, this throws NullReferenceException.
            xdoc.Element("Data").Element("Sensor").AddAfterSelf(
                new XElement("Sensor",
                    new XAttribute("index", SensorIndex.Sensor2),
                    SecondarySensorData.GetXElement(),
                    ci2,
                    new XElement("SensorType", SecondarySensorTypeID),
                    new XElement("SensorUnit", (SecondarySensorTypeID == SensorTypeID.HUMIDITY) ? "%RH" : "F"),
                    new XElement("HighAlarmEnabled", HiAlarm2Enable),
                    new XElement("HighAlarmType", HiAlarm2Type),
                    new XElement("HighAlarmTripped", Status.IsHighAlarm2Triggered),
                    new XElement("HighAlarmSetpoint", HiAlarm2Setpoint),
                    new XElement("HighAlarmTimeThreshold", HiAlarm2TimeThreshold),
                    new XElement("HighAlarmTriggerTime", HiAlarm2TriggerTime.ToString(xmlCulture)),
                    new XElement("LowAlarmEnabled", LoAlarm2Enable),
                    new XElement("LowAlarmType", LoAlarm2Type),
                    new XElement("LowAlarmTripped", Status.IsLowAlarm2Triggered),
                    new XElement("LowAlarmSetpoint", LoAlarm2Setpoint),
                    new XElement("LowAlarmTimeThreshold", LoAlarm2TimeThreshold),
                    new XElement("LowAlarmTriggerTime", LoAlarm2TriggerTime.ToString(xmlCulture))
                )
            );
            return xdoc;
        }

        /// <summary>
        /// The base document is returned unchanged unless SecondarySensorEnabled is set.
        /// </summary>
        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            XDocument xdoc = base.CreateTtxTtv(xmlCulture);
            if (SecondarySensorEnabled)
            {
                // A trigger time at or before noon on 1 Jan 1970 is written as an empty Triggered
                // attribute instead of a date.
                DateTime defaulttime = new DateTime(1970, 1, 1, 12, 0, 0);
                // FirstPointRecorded, NumberOfPoints, StartupDelay and Interval reuse the
                // monitor-wide values, so both sensors report the same timing. Alarm types are
                // written as their Int16 numbers, not as names.
                XElement sensorElement = new XElement("Sensor",
                    new XAttribute("Num", "2"),
                    new XAttribute("Type", GetSensorType(SecondarySensorTypeID)),
                    new XAttribute("Units", (SecondarySensorTypeID == SensorTypeID.HUMIDITY) ? "Percent" : "Fahrenheit"),
                    new XElement("FirstPointRecorded", new XAttribute("V", DateTimeConvertToDesc(FirstDataPointTime))),
                    new XElement("NumberOfPoints", new XAttribute("V", NumberOfDataPoints)),
                    new XElement("StartupDelay", new XAttribute("V", StartUpDelay)),
                    new XElement("Interval", new XAttribute("V", MeasurementInterval)),
                    SecondarySensorData.GetTtxTtvDataPoints(),
                    SecondarySensorData.GetTtxTtvMarkedPoints(),
                    new XElement("Alarms",
                        new XElement("Alarm",
                            new XAttribute("Mode", "Low"),
                            new XAttribute("Type", Convert.ToInt16(LoAlarm2Type)),
                            new XAttribute("Limit", LoAlarm2Setpoint),
                            new XAttribute("Threshold", LoAlarm2TimeThreshold),
                            new XAttribute("Enabled", LoAlarm2Enable),
                            new XAttribute("Triggered", (LoAlarm2TriggerTime > defaulttime) ? LoAlarm2TriggerTime.ToString() : "")),
                        new XElement("Alarm",
                            new XAttribute("Mode", "High"),
                            new XAttribute("Type", Convert.ToInt16(HiAlarm2Type)),
                            new XAttribute("Limit", HiAlarm2Setpoint),
                            new XAttribute("Threshold", HiAlarm2TimeThreshold),
                            new XAttribute("Enabled", HiAlarm2Enable),
                            new XAttribute("Triggered", (HiAlarm2TriggerTime > defaulttime) ? HiAlarm2TriggerTime.ToString() : "")
                        )
                    )
                );

                // Inserting after the first child node of Sensors places the second sensor
                // directly after the first one.
                xdoc.Element("MonitorData").Element("Monitor").Element("Sensors").FirstNode.AddAfterSelf(sensorElement);
            }
            return xdoc;
        }
        #endregion

        #region Download methods
        /// <summary>
        /// Does nothing unless DownloadAllDataVerified accepts the data.
        /// </summary>
        internal override void DownloadAll(object data)
        {
            if (DownloadAllDataVerified(data))
            {
                // After the base download, sensorData[0] holds both sensors' samples interleaved
                // in one list.
                base.DownloadAll(data);

                // split sensor1 data to sensor1 & sensor2
                SensorData[] sdata = new SensorData[] { 
                    new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval),
                    new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval)
                };

                // The raw values are read from the combined object before it is replaced below.
                List<ushort> dataPoints = ((LegacySensorData)sensorData[0]).RawDatapoints;

                for (int i = 0; i < dataPoints.Count; i++)
                {
                    // Even positions go to sensor 1 and odd positions to sensor 2. For example,
                    // raw [a,b,c,d,e] gives sensor 1 [a,c,e] and sensor 2 [b,d], so an odd count
                    // leaves sensor 1 one point longer.
                    int sensor_index = (i % 2 == 0) ? 0 : 1;
                    ((LegacySensorData)sdata[sensor_index]).AddDatapoint(dataPoints[i]);
                }
                // Both slots are replaced, so the combined object is no longer reachable through
                // sensorData.
                sensorData[0] = sdata[0];
                sensorData[1] = sdata[1];
            }
        }
        #endregion

        #region InitializeForConfiguration
        /// <summary>
        /// After the base initialisation, bytes 10–12 and 26–28 of page 1 are zeroed. These sit
        /// between the high-alarm flag byte 9 and its threshold bytes 13–15, and between the
        /// low-alarm flag byte 25 and its threshold bytes 29–31.
        /// </summary>
        internal override void InitializeForConfiguration()
        {
            base.InitializeForConfiguration();

            // Only the first three zero bytes of this buffer are copied each time.
            byte[] foo = new byte[32];
            System.Array.Copy(foo, 0, userConfigPages[1], 10, 3);
            System.Array.Copy(foo, 0, userConfigPages[1], 26, 3);
        }
        #endregion

        #region PopulateFromXml methods
        /// <summary>
        /// In the older format, the sensor is identified by a SensorNum child element. Single
        /// throws if no sensor, or more than one, has SensorNum "2".
        /// </summary>
        internal override void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromOldXml(xdoc, xmlCulture);

            XElement sensor2 = xdoc.Root.Descendants("Sensor").Single(e => e.Element("SensorNum").Value == "2");

            // Setpoints are held in Fahrenheit. When this unit test finds Celsius, each setpoint
            // is converted below; for example, 25 °C is stored as 77.
            bool isCelsius = Utilities.IsCelsiusInXml(sensor2.Element("Units").Value, "sensor 2 unit");

            HiAlarm2Enable = sensor2.ExtractValueOrDefault("HiAlarmEnabled", xmlCulture, Convert.ToBoolean);
            HiAlarm2TimeThreshold = sensor2.ExtractValueOrDefault("HiAlarmFuncLmt", xmlCulture, Convert.ToUInt32);
            HiAlarm2Type = (TemptaleAlarmType)Utilities.FindEnumFromXml(sensor2, "HiAlarmFunction", xmlCulture, typeof(TemptaleAlarmType));
            float hialarm = sensor2.ExtractValueOrDefault("HiAlarm", xmlCulture, Convert.ToSingle);
            // Byte 9 also holds the enable and type bits. It is passed by ref to the setpoint
            // routine, so it is updated in place together with byte 8.
            HiAlarm2Setpoint = isCelsius ? Utilities.CelsiusToFahrenheit(hialarm) : hialarm;

            LoAlarm2Enable = sensor2.ExtractValueOrDefault("LoAlarmEnabled", xmlCulture, Convert.ToBoolean);
            LoAlarm2TimeThreshold = sensor2.ExtractValueOrDefault("LoAlarmFuncLmt", xmlCulture, Convert.ToUInt32);
            LoAlarm2Type = (TemptaleAlarmType)Utilities.FindEnumFromXml(sensor2, "LoAlarmFunction", xmlCulture, typeof(TemptaleAlarmType));
            float loalarm = sensor2.ExtractValueOrDefault("LoAlarm", xmlCulture, Convert.ToSingle);
            LoAlarm2Setpoint = isCelsius ? Utilities.CelsiusToFahrenheit(loalarm) : loalarm;

            // A fresh object is created first, so SecondarySensorData returns it when the sensor-2
            // data is loaded on the next line. It uses the timing the base call has already set.
            sensorData[1] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
            SecondarySensorData.PopulateFromOldXml(xdoc, xmlCulture, SensorIndex.Sensor2, StartTime, StartUpDelay, MeasurementInterval);
        }

        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromXml(xdoc, xmlCulture);

            sensorData[1] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
            SecondarySensorData.PopulateFromXml(xdoc, xmlCulture, SensorIndex.Sensor2, StartTime, StartUpDelay, MeasurementInterval);

            // The match uses SensorIndex.Sensor2.ToString(), the same text GetXDocument writes, so
            // exported files read back. A Sensor element without an index attribute makes the
            // lambda throw.
            XElement sensor2 = xdoc.Descendants("Sensor").Single(e => e.Attribute("index").Value == SensorIndex.Sensor2.ToString());

            HiAlarm2Enable = Convert.ToBoolean(sensor2.Element("HighAlarmEnabled").Value, xmlCulture);
            HiAlarm2Type = (TemptaleAlarmType)Utilities.FindEnum(typeof(TemptaleAlarmType), sensor2.Element("HighAlarmType").Value);
            // Unlike the old format, setpoints here are read as stored, with no Celsius
            // conversion.
            HiAlarm2Setpoint = Convert.ToSingle(sensor2.Element("HighAlarmSetpoint").Value, xmlCulture);
            HiAlarm2TimeThreshold = Convert.ToUInt32(sensor2.Element("HighAlarmTimeThreshold").Value, xmlCulture);

            LoAlarm2Enable = Convert.ToBoolean(sensor2.Element("LowAlarmEnabled").Value, xmlCulture);
            LoAlarm2Type = (TemptaleAlarmType)Utilities.FindEnum(typeof(TemptaleAlarmType), sensor2.Element("LowAlarmType").Value);
            LoAlarm2Setpoint = Convert.ToSingle(sensor2.Element("LowAlarmSetpoint").Value, xmlCulture);
            LoAlarm2TimeThreshold = Convert.ToUInt32(sensor2.Element("LowAlarmTimeThreshold").Value, xmlCulture);

        }

        /// <summary>
        /// The second sensor is optional in TTX input. SingleOrDefault yields null when no sensor
        /// has Num "2", and the state the base call left is then kept; it still throws if two such
        /// sensors exist.
        /// </summary>
        internal override void PopulateFromTtx(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromTtx(xdoc, xmlCulture);

            XElement sensor2 = xdoc.Root.Element("Monitor").Descendants("Sensor").SingleOrDefault(elem => elem.Attribute("Num").Value == "2");
            if (sensor2 != null)
            {
                this.SecondarySensorEnabled = true;
                XAttribute sensortype = sensor2.Attribute("Type");
                // Uppercasing makes the "PROBE" check below case-insensitive.
                string sensortype_string = sensortype.Value.ToUpper();
                SecondarySensorTypeID = Utilities.GetSensorTypeID(sensortype_string);
                if (sensortype_string.Contains("PROBE"))
                    SecondarySensorProbe = true;

                // Elements without a Mode attribute are skipped. Type, Limit, Threshold and
                // Enabled are parsed before the mode is checked, so a missing attribute throws
                // even when the mode is neither Low nor High, and such modes are then ignored.
                foreach (XElement alarm in sensor2.Element("Alarms").Descendants())
                {
                    XAttribute modeVal = alarm.Attribute("Mode");
                    if (modeVal != null)
                    {
                        TemptaleAlarmType type = (TemptaleAlarmType)Utilities.FindEnum(typeof(TemptaleAlarmType), alarm.Attribute("Type").Value);
                        float limit = Convert.ToSingle(alarm.Attribute("Limit").Value, xmlCulture);
                        uint threshold = Convert.ToUInt32(alarm.Attribute("Threshold").Value, xmlCulture);
                        bool enabled = Convert.ToBoolean(alarm.Attribute("Enabled").Value, xmlCulture);
                        switch (modeVal.Value)
                        {
                            case "Low":
                                LoAlarm2Type = type;
                                LoAlarm2Setpoint = limit;
                                LoAlarm2TimeThreshold = threshold;
                                LoAlarm2Enable = enabled;
                                break;
                            case "High":
                                HiAlarm2Type = type;
                                HiAlarm2Setpoint = limit;
                                HiAlarm2TimeThreshold = threshold;
                                HiAlarm2Enable = enabled;
                                break;
                        }
                    }
                }

                // As in the other import methods, the slot is replaced before SecondarySensorData
                // is filled.
                sensorData[1] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
                SecondarySensorData.PopulateFromTtxTtv(xdoc, xmlCulture, SensorIndex.Sensor2, StartTime, StartUpDelay, MeasurementInterval);
            }
        }
        #endregion

        #region Properties

        public override string MonitorType
        {
            get
            {
                return "Temptale4 Plus";
            }
        }

        /// <summary>
        /// Returns whatever object is in slot 1 at the moment. DownloadAll and the Populate methods
        /// replace that object, so the returned reference can change between calls.
        /// </summary>
        public SensorData SecondarySensorData
        {
            get
            {
                return sensorData[1];
            }
        }

        /// <summary>
        /// Bit 6 (0x40) of page 1 byte 9. The setter masks with 0x3F, which clears bits 6 and 7 and
        /// keeps bits 0–5; for example, 0xF5 becomes 0x35, and enabling then gives 0x75.
        /// </summary>
        public bool HiAlarm2Enable
        {
            get { return (userConfigPages[1][9] & 0x40) != 0; }
            set
            {
                userConfigPages[1][9] &= 0x3F;
                if (value)
                {
                    userConfigPages[1][9] |= 0x40;
                }
            }
        }

        /// <summary>
        /// Type occupies bits 4–5 of byte 9; type 2 is stored as 0x20. A value above 3 would spill
        /// into bit 6, the enable bit.
        /// </summary>
        public TemptaleAlarmType HiAlarm2Type
        {
            get { return (TemptaleAlarmType)((userConfigPages[1][9] & 0x30) >> 4); }
            set
            {
                userConfigPages[1][9] &= unchecked((byte)~0x30);
                userConfigPages[1][9] |= (byte)((int)value << 4);
            }
        }

        /// <summary>
        /// Decoded from byte 9 together with byte 8, so it shares byte 9 with the enable and type
        /// bits.
        /// </summary>
        public float HiAlarm2Setpoint
        {
            get
            {
                return Utilities.BytesToSetpoint(userConfigPages[1][9], userConfigPages[1][8]);
            }
            set { Utilities.SetpointToBytes(value, ref userConfigPages[1][9], out userConfigPages[1][8], true); }
        }

        /// <summary>
        /// A 24-bit little-endian value in page 1 bytes 13–15. For example, 0x012345 is stored as
        /// 0x45, 0x23 and 0x01, and any bits above 24 are dropped on write.
        /// </summary>
        public uint HiAlarm2TimeThreshold
        {
            get
            {
                uint time = (uint)(userConfigPages[1][13] | (userConfigPages[1][14] << 8) | (userConfigPages[1][15] << 16));
                return time;
            }
            set
            {
                userConfigPages[1][13] = (byte)value;
                userConfigPages[1][14] = (byte)(value >> 8);
                userConfigPages[1][15] = (byte)(value >> 16);
            }
        }

        /// <summary>
        /// Same layout as HiAlarm2Enable, but in byte 25.
        /// </summary>
        public bool LoAlarm2Enable
        {
            get { return (userConfigPages[1][25] & 0x40) != 0; }
            set
            {
                userConfigPages[1][25] &= 0x3F;
                if (value)
                {
                    userConfigPages[1][25] |= 0x40;
                }
            }
        }

        /// <summary>
        /// Bits 4–5 of byte 25, laid out as in HiAlarm2Type.
        /// </summary>
        public TemptaleAlarmType LoAlarm2Type
        {
            get { return (TemptaleAlarmType)((userConfigPages[1][25] & 0x30) >> 4); }
            set
            {
                userConfigPages[1][25] &= unchecked((byte)~0x30);
                userConfigPages[1][25] |= (byte)((int)value << 4);
            }
        }

        /// <summary>
        /// Decoded from bytes 25 and 24, sharing byte 25 with the low-alarm enable and type bits.
        /// </summary>
        public float LoAlarm2Setpoint
        {
            get
            {
                return Utilities.BytesToSetpoint(userConfigPages[1][25], userConfigPages[1][24]);
            }
            set { Utilities.SetpointToBytes(value, ref userConfigPages[1][25], out userConfigPages[1][24], true); }
        }

        /// <summary>
        /// 24-bit little-endian in page 1 bytes 29–31, with the same truncation as the high
        /// threshold.
        /// </summary>
        public uint LoAlarm2TimeThreshold
        {
            get
            {
                uint time = (uint)(userConfigPages[1][29] | (userConfigPages[1][30] << 8) | (userConfigPages[1][31] << 16));
                return time;
            }
            set
            {
                userConfigPages[1][29] = (byte)value;
                userConfigPages[1][30] = (byte)(value >> 8);
                userConfigPages[1][31] = (byte)(value >> 16);
            }
        }

        /// <summary>
        /// Read-only. A 32-bit little-endian seconds count in page 2 bytes 16–19, converted by
        /// SecondsToDateTime.
        /// </summary>
        public DateTime HiAlarm2TriggerTime
        {
            get
            {
                uint startTime = (uint)(userConfigPages[2][16] | (userConfigPages[2][17] << 8) | (userConfigPages[2][18] << 16) | (userConfigPages[2][19] << 24));
                return Utilities.SecondsToDateTime(startTime);
            }
        }

        /// <summary>
        /// Same encoding as HiAlarm2TriggerTime, but from page 2 bytes 24–27.
        /// </summary>
        public DateTime LoAlarm2TriggerTime
        {
            get
            {
                uint startTime = (uint)(userConfigPages[2][24] | (userConfigPages[2][25] << 8) | (userConfigPages[2][26] << 16) | (userConfigPages[2][27] << 24));
                return Utilities.SecondsToDateTime(startTime);
            }
        }

        #endregion

        /// <summary>
        /// Appends a placeholder with no start time and zero delay and interval. The download and
        /// import methods later replace it through index 1.
        /// </summary>
        public TT4Plus()
        {
            sensorData.Add(new LegacySensorData(DateTime.MinValue, 0, 0));
        }

        /// <summary>
        /// Adds sensor-2 differences only when the base diff carries no Comment element.
        /// </summary>
        public override System.Xml.Linq.XDocument DiffConfiguration(AbstractTemptale other)
        {
            System.Xml.Linq.XDocument diff = base.DiffConfiguration(other);

            if (diff.Root.Element("Comment") == null)
            {
                // These six are compared by name through CompareProperties. The float setpoints
                // are excluded here and compared below with a tolerance.
                List<string> propertyNames = new List<string>() { "HiAlarm2Enable", "HiAlarm2Type", "HiAlarm2TimeThreshold", "LoAlarm2Enable", "LoAlarm2Type", "LoAlarm2TimeThreshold" };
                CompareProperties(propertyNames, other, diff);

                TT4Plus otherMonitor = other as TT4Plus;

                // Differences of 0.0001 or less are ignored, so 98.6 against 98.60001 is not
                // reported, while 98.6 against 98.7 is.
                if (Math.Abs(this.HiAlarm2Setpoint - otherMonitor.HiAlarm2Setpoint) > 0.0001)
                {
                    AddConfigurationDiff(diff, "HiAlarm2Setpoint", this.HiAlarm2Setpoint.ToString(), otherMonitor.HiAlarm2Setpoint.ToString());
                }

                if (Math.Abs(this.LoAlarm2Setpoint - otherMonitor.LoAlarm2Setpoint) > 0.0001)
                {
                    AddConfigurationDiff(diff, "LoAlarm2Setpoint", this.LoAlarm2Setpoint.ToString(), otherMonitor.LoAlarm2Setpoint.ToString());
                }
            }

            return diff;
        }
    }
}
