/*
 * TT4 holds a device's settings in fixed 32-byte pages and exposes them as properties that read
 * and write single bits, bit fields or little-endian byte runs of those pages. The pages are
 * filled from a raw download (32 status bytes, then the configuration pages, then 16-bit
 * readings), from a bare configuration block, or from one of three XML layouts. They are written
 * back out as two XML layouts and compared with another device's pages in a diff. The constructor
 * must allocate the pages before any property is read, because every accessor indexes straight
 * into them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    public class TT4 : Temptale
    {
        protected override bool DownloadAllDataVerified(object data)
        {
            var allBytes = (byte[])data;
            // The download only has to hold the status block and the configuration area. A
            // download with no readings at all still passes.
            var minSize = 32 /*Status*/ + GetConfigurationAreaLength();

            return allBytes.Length >= minSize;
        }

        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            var doc = base.GetXDocument(xmlCulture);
            // Element returns null for a missing child, so the base document must already contain
            // Data/Configuration/UserConfiguration and Data/Sensor, or this chain throws
            // NullReferenceException.
            doc.Element("Data").Element("Configuration").Element("UserConfiguration").Add
                (new XElement("PrimarySensorBio", PrimarySensorBio), new XElement("LcdDisplayC", LcdDisplayC), new XElement("LcdDisplayD", LcdDisplayD));

            //Populate Sensor Info
            doc.Element("Data").Element("Sensor").Add(new XElement("SensorType", PrimarySensorTypeID),
                new XElement("SensorUnit", PrimarySensorTypeID == SensorTypeID.HUMIDITY ? "%RH" : "F"),
                new XElement("HighAlarmEnabled", HiAlarmEnable), new XElement("HighAlarmType", HiAlarmType),
                new XElement("HighAlarmTripped", Status.IsHighAlarmTriggered),
                new XElement("HighAlarmSetpoint", HiAlarmSetpoint),
                new XElement("HighAlarmTimeThreshold", HiAlarmTimeThreshold),
                new XElement("HighAlarmTriggerTime", HiAlarmTriggerTime.ToString(xmlCulture)),
                new XElement("LowAlarmEnabled", LoAlarmEnable), new XElement("LowAlarmType", LoAlarmType),
                new XElement("LowAlarmTripped", Status.IsLowAlarmTriggered),
                new XElement("LowAlarmSetpoint", LoAlarmSetpoint), new XElement("LowAlarmTimeThreshold", LoAlarmTimeThreshold),
                new XElement("LowAlarmTriggerTime", LoAlarmTriggerTime.ToString(xmlCulture)));
            return doc;
        }

        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            // Both trigger times must be strictly later than noon on 1 January 1970 to be written;
            // a time at or before it becomes an empty Triggered attribute.
            var epoch = new DateTime(1970, 1, 1, 12, 0, 0); //If the trigger time is not after the epoch, the alarm has not been triggered
            var doc = base.CreateTtxTtv(xmlCulture);
            // The base TTX/TTV document must already contain MonitorData/Monitor/Sensors/Sensor.
            // The Low and High Alarm elements written here are what PopulateFromTtx reads back by
            // their Mode attribute.
            doc.Element("MonitorData").Element("Monitor").Element("Sensors").Element("Sensor").Add(
                new XElement("Alarms",
                    new XElement("Alarm",
                        new XAttribute("Mode", "Low"),
                        new XAttribute("Type", Convert.ToInt16(LoAlarmType)),
                        new XAttribute("Limit", LoAlarmSetpoint),
                        new XAttribute("Threshold", LoAlarmTimeThreshold),
                        new XAttribute("Enabled", LoAlarmEnable),
                        new XAttribute("Triggered", (LoAlarmTriggerTime > epoch ? LoAlarmTriggerTime.ToString() : ""))
                    ),
                    new XElement("Alarm",
                        new XAttribute("Mode", "High"),
                        new XAttribute("Type", Convert.ToInt16(HiAlarmType)),
                        new XAttribute("Limit", HiAlarmSetpoint),
                        new XAttribute("Threshold", HiAlarmTimeThreshold),
                        new XAttribute("Enabled", HiAlarmEnable),
                        new XAttribute("Triggered", (HiAlarmTriggerTime > epoch ? HiAlarmTriggerTime.ToString() : ""))
                    )
                )
            );
            return doc;
        }

        internal override void SetConfiguration(object data)
        {
            var allBytes = (byte[])data;
            // Unlike DownloadAll, this input has no status block, so configuration pages are
            // copied from offset 0. Input shorter than the configuration area is silently ignored
            // and the current pages are left unchanged.
            var minSize = GetConfigurationAreaLength();
            if (allBytes.Length < minSize)
            {
                return;
            }

            CopyConfigurationPages(allBytes, 0, null);
        }

        internal override void DownloadAll(object data)
        {
            if (!DownloadAllDataVerified(data))
            {
                return;
            }

            var allBytes = (byte[])data;

            // The first 32 bytes are the status block, handed to SetStatus before the
            // configuration pages that follow it are copied.
            var statusBytes = new byte[32];
            Array.Copy(allBytes, 0, statusBytes, 0, statusBytes.Length);
            SetStatus(statusBytes);

            // CopyConfigurationPages returns the offset just past the configuration pages, which
            // is where the readings begin.
            int offset = CopyConfigurationPages(allBytes, 32 /*Status*/, null);

            // A fresh LegacySensorData replaces any earlier one, so readings from a previous
            // download are discarded. It is built after the pages are copied, so StartTime,
            // StartUpDelay and MeasurementInterval reflect this download.
            sensorData[0] = new LegacySensorData(this.StartTime, this.StartUpDelay, this.MeasurementInterval);
            // The loop needs two bytes per reading, so a trailing odd byte is dropped. Each
            // reading is little-endian: bytes 0x34, 0x12 give 0x1234 = 4660.
            while (offset + 1 < allBytes.Length)
            {
                var reading = (ushort)(allBytes[offset] | allBytes[offset + 1] << 8);
                ((LegacySensorData)sensorData[0]).AddDatapoint(reading);
                offset += 2;
            }
        }

        internal override void InitializeForConfiguration()
        {
            base.InitializeForConfiguration();

            // Now set them all back to zero by copying zeroed arrays on top.
            var zeroedPage = new byte[32];
            // This clears bytes 15-31 of the second device page.
            Array.Copy(zeroedPage, 0, rennerexConfigPages[1], 15, 17);
            // Bytes 2-4 and 18-20 lie between the flag/setpoint bytes and the time thresholds. The
            // alarm enables, types, setpoints (bytes 0-1, 16-17) and thresholds (5-7, 21-23) keep
            // whatever the base initialization left.
            Array.Copy(zeroedPage, 0, userConfigPages[1], 2, 3);
            Array.Copy(zeroedPage, 0, userConfigPages[1], 18, 3);
            // This clears bytes 0-27 of the third user page, including both alarm trigger times
            // (12-15 and 20-23). The LCD flags in byte 29 are kept.
            Array.Copy(zeroedPage, 0, userConfigPages[2], 0, 28);
        }

        internal override void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromOldXml(xdoc, xmlCulture);

            XElement rennerexCfgElement = xdoc.Element("Data").Element("ConfigData").Element("RennerexCfg");
            XElement userConfigElement = xdoc.Element("Data").Element("ConfigData").Element("UserConfig");
            // Single throws if no sensor, or more than one, has SensorNum equal to "1".
            var s1Element = xdoc.Root.Descendants("Sensor").Single(e => e.Element("SensorNum").Value == "1");

            //Populate Primary Sensor bio
            PrimarySensorBio = Utilities.ExtractValueOrDefault(rennerexCfgElement, "PrimarySensorBio", xmlCulture, Convert.ToBoolean);

            //Populate LCD Settings
            LcdDisplayC = Utilities.ExtractValueOrDefault(userConfigElement, "DisplayC", xmlCulture, Convert.ToBoolean);
            LcdDisplayD = Utilities.ExtractValueOrDefault(userConfigElement, "DisplayD", xmlCulture, Convert.ToBoolean);

            // Populate s1 alarm settings
            var isCelsius = Utilities.IsCelsiusInXml(s1Element.Element("Units").Value, "sensor temperature unit");
            HiAlarmEnable = Utilities.ExtractValueOrDefault(s1Element, "HiAlarmEnabled", xmlCulture, Convert.ToBoolean);
            HiAlarmTimeThreshold = Utilities.ExtractValueOrDefault(s1Element, "HiAlarmFuncLmt", xmlCulture, Convert.ToUInt32);
            // Alarm type and threshold are read before the setpoint because the setpoint needs the
            // unit check first.
            HiAlarmType = (TemptaleAlarmType)Utilities.FindEnumFromXml(s1Element, "HiAlarmFunction", xmlCulture, typeof(TemptaleAlarmType));
            float setpoint = Utilities.ExtractValueOrDefault(s1Element, "HiAlarm", xmlCulture, Convert.ToSingle);
            HiAlarmSetpoint = isCelsius ? Utilities.CelsiusToFahrenheit(setpoint) : setpoint;
            LoAlarmEnable = Utilities.ExtractValueOrDefault(s1Element, "LoAlarmEnabled", xmlCulture, Convert.ToBoolean);
            LoAlarmTimeThreshold = Utilities.ExtractValueOrDefault(s1Element, "LoAlarmFuncLmt", xmlCulture, Convert.ToUInt32);
            LoAlarmType = (TemptaleAlarmType)Utilities.FindEnumFromXml(s1Element, "LoAlarmFunction", xmlCulture, typeof(TemptaleAlarmType));
            setpoint = Utilities.ExtractValueOrDefault(s1Element, "LoAlarm", xmlCulture, Convert.ToSingle);
            LoAlarmSetpoint = isCelsius ? Utilities.CelsiusToFahrenheit(setpoint) : setpoint;
        }

        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromXml(xdoc, xmlCulture);
            // This newer layout is read without defaults. Any missing element makes .Value throw,
            // and unparsable text makes the Convert call throw.
            XElement configElement = xdoc.Element("Data").Element("Configuration").Element("UserConfiguration");

            //Populate Primary Sensor bio
            PrimarySensorBio = Convert.ToBoolean(configElement.Element("PrimarySensorBio").Value, xmlCulture);

            //Populate LCD Settings
            LcdDisplayC = Convert.ToBoolean(configElement.Element("LcdDisplayC").Value, xmlCulture);
            LcdDisplayD = Convert.ToBoolean(configElement.Element("LcdDisplayD").Value, xmlCulture);

            // The sensor is matched on its index attribute, and Single throws unless exactly one
            // matches. Setpoints are taken as written, with no unit conversion, because
            // GetXDocument writes them in the pages' own unit.
            XElement s1Element = xdoc.Descendants("Sensor").Single(e => e.Attribute("index").Value == SensorIndex.Sensor1.ToString());

            // Populate s1 alarm settings
            HiAlarmEnable = Convert.ToBoolean(s1Element.Element("HighAlarmEnabled").Value, xmlCulture);
            HiAlarmType = (TemptaleAlarmType)Utilities.FindEnum(typeof(TemptaleAlarmType), s1Element.Element("HighAlarmType").Value);
            HiAlarmSetpoint = Convert.ToSingle(s1Element.Element("HighAlarmSetpoint").Value, xmlCulture);
            HiAlarmTimeThreshold = Convert.ToUInt32(s1Element.Element("HighAlarmTimeThreshold").Value, xmlCulture);
            LoAlarmEnable = Convert.ToBoolean(s1Element.Element("LowAlarmEnabled").Value, xmlCulture);
            LoAlarmType = (TemptaleAlarmType)Utilities.FindEnum(typeof(TemptaleAlarmType), s1Element.Element("LowAlarmType").Value);
            LoAlarmSetpoint = Convert.ToSingle(s1Element.Element("LowAlarmSetpoint").Value, xmlCulture);
            LoAlarmTimeThreshold = Convert.ToUInt32(s1Element.Element("LowAlarmTimeThreshold").Value, xmlCulture);
        }

        internal override void PopulateFromTtx(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromTtx(xdoc, xmlCulture);

            // Single throws unless exactly one Sensor under Monitor has Num "1".
            var monitor = xdoc.Root.Element("Monitor").Descendants("Sensor").Single(elem => elem.Attribute("Num").Value == "1");

            var sensorKind = monitor.Attribute("Type");
            String sensorKindString = sensorKind.Value.ToUpper();
            PrimarySensorTypeID = Utilities.GetSensorTypeID(sensorKindString);

            // PrimarySensorProbe is only ever set to true here. A value already true stays true
            // even when the type string has no "PROBE".
            if (sensorKindString.Contains("PROBE"))
            {
                PrimarySensorProbe = true;
            }

            // Descendants visits every nested element, and those without a Mode attribute are
            // skipped. A Mode other than "Low" or "High" is parsed but then ignored. If two alarms
            // share a Mode, the later one wins.
            foreach (var alarm in monitor.Element("Alarms").Descendants())
            {
                var mode = alarm.Attribute("Mode");
                if (mode != null)
                {
                    var type = (TemptaleAlarmType)Utilities.FindEnum(typeof(TemptaleAlarmType), alarm.Attribute("Type").Value);
                    var limit = Convert.ToSingle(alarm.Attribute("Limit").Value, xmlCulture);
                    var threshold = Convert.ToUInt32(alarm.Attribute("Threshold").Value, xmlCulture);
                    var enabled = Convert.ToBoolean(alarm.Attribute("Enabled").Value, xmlCulture);

                    switch (mode.Value)
                    {
                        case "Low":
                            LoAlarmType = type;
                            LoAlarmSetpoint = limit;
                            LoAlarmTimeThreshold = threshold;
                            LoAlarmEnable = enabled;
                            break;
                        case "High":
                            HiAlarmType = type;
                            HiAlarmSetpoint = limit;
                            HiAlarmTimeThreshold = threshold;
                            HiAlarmEnable = enabled;
                            break;
                    }
                }
            }
        }

        public override string MonitorType
        {
            get { return "Temptale4"; }
        }

        public bool PrimarySensorBio
        {
            get
            {
                // Only a byte value of exactly 1 reads as true; any other non-zero value reads as
                // false.
                return (rennerexConfigPages[0][26] == 1);
            }
            internal set
            {
                if (value)
                {
                    rennerexConfigPages[0][26] = 1;
                }
                else
                {
                    rennerexConfigPages[0][26] = 0;
                }
            }
        }

        public override bool FlashDriveWriteEnable
        {
            get { return ((userConfigPages[0][29] & 0x01) != 0); }
            internal set
            {
                // Bit 0 is cleared first and then set only for true, so the other seven bits of
                // byte 29 are preserved.
                userConfigPages[0][29] &= 0xFE;
                if (value)
                {
                    userConfigPages[0][29] |= 0x01;
                }
            }
        }

        public virtual bool HiAlarmEnable
        {
            // The enable flag is bit 6 of byte 1. That byte also holds the alarm type (bits 4-5)
            // and is passed to the setpoint conversion. The setter's 0x3F mask keeps bits 0-5 and
            // clears bits 6 and 7.
            get { return ((userConfigPages[1][1] & 0x40) != 0); }
            set
            {
                userConfigPages[1][1] &= 0x3F;
                if (value)
                {
                    userConfigPages[1][1] |= 0x40;
                }
            }
        }

        public virtual TemptaleAlarmType HiAlarmType
        {
            // The type is bits 4-5, for example byte 0x6A: 0x6A & 0x30 = 0x20, shifted right by 4
            // gives type 2.
            get { return (TemptaleAlarmType)((userConfigPages[1][1] & 0x30) >> 4); }
            set
            {
                userConfigPages[1][1] &= 0xCF;
                // Only type values 0-3 fit in bits 4-5. A value of 4 or more would shift into bit
                // 6 and change the enable flag.
                userConfigPages[1][1] |= (byte)(((int)value << 4));
            }
        }

        public virtual float HiAlarmSetpoint
        {
            get
            {
                return Utilities.BytesToSetpoint(userConfigPages[1][1], userConfigPages[1][0]);
            }
            set
            {
                // The setpoint is split across byte 0 and byte 1. Byte 1 is passed by ref because
                // it is shared with the enable and type bits.
                Utilities.SetpointToBytes(value, ref userConfigPages[1][1], out userConfigPages[1][0], true);
            }
        }

        public virtual uint HiAlarmTimeThreshold
        {
            get
            {
                // This is a 24-bit little-endian count. Bytes 0x10, 0x0E, 0x00 give 0x0E10 = 3600.
                uint time = userConfigPages[1][5] | (uint)userConfigPages[1][6] << 8 | (uint)userConfigPages[1][7] << 16;
                return time;
            }
            set
            {
                // Only the low 24 bits are stored, so values of 16,777,216 or more wrap.
                userConfigPages[1][5] = (byte)(value);
                userConfigPages[1][6] = (byte)(value >> 8);
                userConfigPages[1][7] = (byte)(value >> 16);
            }
        }

        public virtual bool LoAlarmEnable
        {
            // This uses the same bit layout as the high alarm, shifted to bytes 16-23 of the same
            // page.
            get { return ((userConfigPages[1][17] & 0x40) != 0); }
            set
            {
                userConfigPages[1][17] &= 0x3F;
                if (value)
                {
                    userConfigPages[1][17] |= 0x40;
                }
            }
        }

        public virtual TemptaleAlarmType LoAlarmType
        {
            get { return (TemptaleAlarmType)((userConfigPages[1][17] & 0x30) >> 4); }
            set
            {
                userConfigPages[1][17] &= 0xCF;
                userConfigPages[1][17] |= (byte)(((int)value << 4));
            }
        }

        public virtual float LoAlarmSetpoint
        {
            get
            {
                return Utilities.BytesToSetpoint(userConfigPages[1][17], userConfigPages[1][16]);
            }
            set
            {
                Utilities.SetpointToBytes(value, ref userConfigPages[1][17], out userConfigPages[1][16], true);
            }
        }

        public virtual uint LoAlarmTimeThreshold
        {
            get
            {
                uint time = userConfigPages[1][21] | (uint)userConfigPages[1][22] << 8 | (uint)userConfigPages[1][23] << 16;
                return time;
            }
            set
            {
                userConfigPages[1][21] = (byte)(value);
                userConfigPages[1][22] = (byte)(value >> 8);
                userConfigPages[1][23] = (byte)(value >> 16);
            }
        }

        public virtual DateTime HiAlarmTriggerTime
        {
            get
            {
                // This is a 32-bit little-endian seconds count converted by SecondsToDateTime.
                // There is no setter; the value only changes when pages are copied or zeroed.
                uint time = userConfigPages[2][12] | (uint)userConfigPages[2][13] << 8 | (uint)userConfigPages[2][14] << 16 | (uint)userConfigPages[2][15] << 24;
                return Utilities.SecondsToDateTime(time);
            }
        }

        public virtual DateTime LoAlarmTriggerTime
        {
            get
            {
                uint time = userConfigPages[2][20] | (uint)userConfigPages[2][21] << 8 | (uint)userConfigPages[2][22] << 16 | (uint)userConfigPages[2][23] << 24;
                return Utilities.SecondsToDateTime(time);
            }
        }

        public bool LcdDisplayC
        {
            get
            {
                // LCD setting C is bit 0 of byte 29 on the third user page, and setting D is bit 1
                // of the same byte. Each setter changes only its own bit.
                return ((userConfigPages[2][29] & 0x01) != 0);
            }
            internal set
            {
                if (value)
                {
                    userConfigPages[2][29] |= 0x01;
                }
                else
                {
                    userConfigPages[2][29] &= 0xFE;
                }
            }
        }

        public bool LcdDisplayD
        {
            get
            {
                return ((userConfigPages[2][29] & 0x02) != 0);
            }
            internal set
            {
                if (value)
                {
                    userConfigPages[2][29] |= 0x02;
                }
                else
                {
                    userConfigPages[2][29] &= 0xFD;
                }
            }
        }

        /// <summary>
        /// This allocates 2 device pages, 3 user configuration pages and 3 user information pages,
        /// each 32 zero bytes. The page arrays themselves must already exist for this indexing to
        /// work.
        /// </summary>
        public TT4()
        {
            for (uint i = 0; i < 2; i++)
            {
                this.rennerexConfigPages[i] = new byte[32];
            }

            for (uint i = 0; i < 3; i++)
            {
                this.userConfigPages[i] = new byte[32];
            }

            for (uint i = 0; i < 3; i++)
            {
                this.userInfoPages[i] = new byte[32];
            }
        }

        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            var diff = base.DiffConfiguration(other);

            //Return if there is no comparable data in the XML
            if (diff.Root.Element("Comment") != null)
            {
                return diff;
            }
            // These names are compared generically by CompareProperties. The two setpoints are
            // left out because they are floats rebuilt from bytes and need a tolerance.
            var diffProperties = new List<string>()
            {
                "PrimarySensorBio",
                "HiAlarmEnable",
                "HiAlarmType",
                "HiAlarmTimeThreshold",
                "LoAlarmEnable",
                "LoAlarmType",
                "LoAlarmTimeThreshold",
                "LcdDisplayC",
                "LcdDisplayD"
            };
            CompareProperties(diffProperties, other, diff);

            TT4 otherTt4 = other as TT4;

            // Always check analog values with an absolute difference of more than 0.0001 for configuration diffs
            if (Math.Abs(this.HiAlarmSetpoint - otherTt4.HiAlarmSetpoint) > 0.0001)
            {
                AddConfigurationDiff(diff, "HiAlarmSetpoint", this.HiAlarmSetpoint.ToString(), otherTt4.HiAlarmSetpoint.ToString());
            }

            if (Math.Abs(this.LoAlarmSetpoint - otherTt4.LoAlarmSetpoint) > 0.0001)
            {
                AddConfigurationDiff(diff, "LoAlarmSetpoint", this.LoAlarmSetpoint.ToString(), otherTt4.LoAlarmSetpoint.ToString());
            }

            return diff;
        }

    }

}
