/*
 * Adds the Temptale Ultra settings to its base device, all stored as bits or little-endian bytes
 * in the Rennerex and first user configuration pages. GetXDocument exports the same twelve
 * properties that DiffConfiguration compares, and PopulateFromXml reads most of them back. After a
 * download, runs of disconnected readings are grouped into gaps, each stored as a position and a
 * length. CreateTtxTtv writes these gaps out and PopulateFromTtv restores them. TwoAlarmMode
 * selects which alarm types and IDs are offered and which mode name the TTV file carries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Globalization;

namespace Rennerex.Devices
{
    public class TTUltra : TT4MAEx
    {
        #region AbstractTemptale overrides

        /// <summary>
        /// Appends the Ultra fields to sections the base document already contains. A base document
        /// without either section would throw here. The element names must match those read by
        /// PopulateFromXml.
        /// </summary>
        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            XDocument xdoc = base.GetXDocument(xmlCulture);

            xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration").Add(
                new XElement("OkAlarmPrefixEnable", OkAlarmPrefixEnable),
                new XElement("NormalizedGridlineEnable", NormalizedGridlineEnable),
                new XElement("PDF_AFormat", PDF_AFormat),
                new XElement("PdfPasswordEnable", PdfPasswordEnable),
                new XElement("TtvPasswordEnable", TtvPasswordEnable),
                new XElement("PdfLanguage", PdfLanguage.ToString()),
                new XElement("ExpirationDate", ExpirationDate.ToString(xmlCulture))
            );

            xdoc.Element("Data").Element("Configuration").Element("UserConfiguration").Add(
                new XElement("TemperatureInStartupDelay", TemperatureInStartupDelay),
                new XElement("ExpirationDateEnable", ExpirationDateEnable),
                new XElement("TwoAlarmMode", TwoAlarmMode),
                new XElement("LedBlink", LedBlink),
                new XElement("RemainingBatteryLife", RemainingBatteryLife.ToString(xmlCulture))
            );


            return xdoc;
        }

        /// <summary>
        /// The document root is MonitorData. The type name is overwritten after the base has filled
        /// it in.
        /// </summary>
        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            XDocument xdoc = base.CreateTtxTtv(xmlCulture);

            xdoc.Root.Element("Monitor").Attribute("Type").Value = "TempTaleUltra";

            //update monitor body
            string mode = string.Empty;
            // Any value other than HIGHLOW is read back by PopulateFromTtv as the multi-alarm
            // mode.
            if (TwoAlarmMode)
            {
                mode = "HIGHLOW";
            }
            else
            {
                mode = "MULTIALARM";
            }

            XElement mmode = new XElement("MonitorMode");
            mmode.Add(new XAttribute("V", mode));

            // MonitorMode is placed right after AlarmedState in the Monitor element.
            xdoc.Element("MonitorData").Element("Monitor").Element("AlarmedState").AddAfterSelf(mmode);

            XElement discPoints = new XElement("DisconnectedPoints");
            // Each gap becomes one X element carrying its position and its number of points, the
            // same attribute names that PopulateFromTtv parses.
            foreach (KeyValuePair<uint, uint> point in DisconnectedPoints)
            {
                discPoints.Add(new XElement("X",
                    new XAttribute("V", point.Key),
                    new XAttribute("NumberofXPoints", point.Value)
                    )
                );
            }

            // The gap list is inserted after MarkPoints of the first Sensor element only.
            xdoc.Element("MonitorData").Element("Monitor").Element("Sensors").Element("Sensor").Element("MarkPoints").AddAfterSelf(discPoints);

            return xdoc;

        }
        #endregion

        #region Device Communication Protocol Members

        /// <summary>
        /// A 0x400-byte buffer for probe memory.
        /// </summary>
        private byte[] probeEeprom = new byte[0x400];

        /// <summary>
        /// Maps a gap's position to its number of disconnected points. It is rebuilt by DownloadAll
        /// and PopulateFromTtv.
        /// </summary>
        private Dictionary<uint, uint> disconnectedPoints = new Dictionary<uint, uint>();


        private byte[] ProbeEeprom
        {
            // Returns a copy, so callers cannot change the stored bytes.
            get { return (byte[])probeEeprom.Clone(); }
        }
        #endregion

        /// <summary>
        /// List of disconnect points in the temperature data. Primarily used in supporting TT Ultra XL temperature data gap filling.  Key:  Index of sensor data point.  Value:  Number of data points in gap.
        /// </summary>
        public Dictionary<uint, uint> DisconnectedPoints
        {
            // Returns a new dictionary on each call, so changes made by a caller never reach the
            // stored gaps.
            get { return new Dictionary<uint, uint>(disconnectedPoints); }
        }

        public TTUltra()
        {
            // Gives each of the first eight user information pages its own 32-byte buffer.
            for (uint i = 0; i < 8; ++i)
            {
                userInfoPages[i] = new byte[32];
            }

        }

        #region AbstractMultiAlarm overrides
        public override List<AbstractMultiAlarm.AlarmType> GetSupportedAlarmTypes()
        {
            // In two-alarm mode, the answer comes from a newly built TTDirect object. The result
            // therefore depends on the mode bit at the moment of the call.
            if (TwoAlarmMode)
            {
                List<AbstractMultiAlarm.AlarmType> aTDTypes = new TTDirect().GetSupportedAlarmTypes();
                return aTDTypes;
            }
            else
            { 
                // In multi-alarm mode, ten alarm types are offered.
                return new List<AbstractMultiAlarm.AlarmType> {
                    AlarmType.HighTempLimitSingle,
                    AlarmType.HighTempLimitCumulative,
                    AlarmType.LowTempLimitSingle,
                    AlarmType.LowTempLimitCumulative,
                    AlarmType.SingleTempRangeSingle,
                    AlarmType.SingleTempRangeCumulative,
                    AlarmType.DualTempRangeSingle,
                    AlarmType.DualTempRangeCumulative,
                    AlarmType.TimeOnly,
                    AlarmType.MktHighAlarmLimit
                };
            }
        }

        public override List<AbstractMultiAlarm.AlarmID> GetSupportedAlarmIDs()
        {
            // Two-alarm mode takes its IDs from TTDirect and multi-alarm mode from TT4MA, building
            // a new object on each call.
            if (TwoAlarmMode)
            {
                List<AbstractMultiAlarm.AlarmID> aTDID = new TTDirect().GetSupportedAlarmIDs();
                return aTDID;
            }
            else
            {
                List<AbstractMultiAlarm.AlarmID> aTDForTT4ID = new TT4MA().GetSupportedAlarmIDs();
                return aTDForTT4ID;
            }
        }

        #endregion

        #region AbstractTemptale overrides

        // Ultra XL
        internal override void DownloadAll(
            object data
            )
        {
            // The base parse fills the readings first, and the gaps are then derived from them.
            base.DownloadAll(data);

            disconnectedPoints.Clear();
            List<DataPoint> datapoints = PrimarySensorData.GetDataPoints();
            for (uint i = 0; i < (uint)datapoints.Count; ++i)
            {
                if (datapoints[(int)i].IsDisconnected)
                {
                    // The scan moves end forward to the first reading that is still connected, or
                    // to the end of the list.
                    uint end = i + 1;
                    while (end < datapoints.Count && datapoints[(int)end].IsDisconnected)
                    {
                        ++end;
                    }

                    // The key is one more than the zero-based index of the gap's first reading,
                    // and the value is the gap's length. For flags F,T,T,F,T, the gaps are 2→2 and
                    // 5→1. Setting i to end skips a reading already known to be connected, since
                    // the loop then adds one more.
                    disconnectedPoints[i + 1u] = end - i;
                    i = end;
                }
            }
        }

        internal override void PopulateFromXml(
            XDocument xdoc, 
            CultureInfo xmlCulture
            ) 
        {
            XElement e = xdoc.Element("Data").Element("Configuration").Element("UserConfiguration");
            // TwoAlarmMode is set before the base call, so any use of the supported alarm types or
            // IDs during the base parse sees this document's mode. Convert.ToBoolean accepts only
            // True or False, ignoring case, and throws on anything else.
            TwoAlarmMode = Convert.ToBoolean(e.Element("TwoAlarmMode").Value, xmlCulture);
            

            base.PopulateFromXml(xdoc, xmlCulture);

            // These flags are set after the base call, and each needs its element to be present.
            TemperatureInStartupDelay = Convert.ToBoolean(e.Element("TemperatureInStartupDelay").Value, xmlCulture);
            ExpirationDateEnable = Convert.ToBoolean(e.Element("ExpirationDateEnable").Value, xmlCulture);
            LedBlink = Convert.ToBoolean(e.Element("LedBlink").Value, xmlCulture);


            e = xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration");
            OkAlarmPrefixEnable = Convert.ToBoolean(e.Element("OkAlarmPrefixEnable").Value, xmlCulture);
            NormalizedGridlineEnable = Convert.ToBoolean(e.Element("NormalizedGridlineEnable").Value, xmlCulture);
            PDF_AFormat = Convert.ToBoolean(e.Element("PDF_AFormat").Value, xmlCulture);
            PdfPasswordEnable = Convert.ToBoolean(e.Element("PdfPasswordEnable").Value, xmlCulture);
            TtvPasswordEnable = Convert.ToBoolean(e.Element("TtvPasswordEnable").Value, xmlCulture);
            PdfLanguage = (PdfLanguages)Utilities.FindEnum(typeof(PdfLanguages), e.Element("PdfLanguage").Value);
        }

        internal override void PopulateFromTtv(
            XDocument xdoc,
            CultureInfo xmlCulture
            ) 
        {
            XElement e = xdoc.Element("MonitorData").Element("Monitor").Element("MonitorMode");
            // The comparison ignores case. Any value other than HIGHLOW, MULTIALARM included,
            // clears the two-alarm bit.
            if (e.Attribute("V").Value.ToUpper() == "HIGHLOW")
                TwoAlarmMode = Convert.ToBoolean("True", xmlCulture);
            else
                TwoAlarmMode = Convert.ToBoolean("False", xmlCulture);

            base.PopulateFromTtv(xdoc, xmlCulture);

            // Old gaps are cleared first, so a file without a DisconnectedPoints element leaves
            // none.
            disconnectedPoints.Clear();
            e = xdoc.Element("MonitorData").Element("Monitor").Element("Sensors").Element("Sensor").Element("DisconnectedPoints");
            if (e != null)
            {
                // Descendants visits every nested element, and each one must carry both attributes
                // as unsigned numbers or the conversion throws.
                foreach (XElement x in e.Descendants())
                {
                    uint key = Convert.ToUInt32(x.Attribute("V").Value, xmlCulture);
                    uint numberOfPoints = Convert.ToUInt32(x.Attribute("NumberofXPoints").Value, xmlCulture);

                    // If a key appears twice, the later entry wins.
                    disconnectedPoints[key] = numberOfPoints;
                }
            } 
        }

        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            XDocument result = base.DiffConfiguration(other);
            // The Ultra properties are compared only when the base result has no Comment element
            // at its root.
            if (result.Root.Element("Comment") == null)
            {
                List<string> list = new List<string>
                    {
                       "OkAlarmPrefixEnable",
                       "NormalizedGridlineEnable",
                       "PDF_AFormat",
                       "PdfPasswordEnable",
                       "TtvPasswordEnable",
                       "PdfLanguage",
                       "ExpirationDate",
                       "TemperatureInStartupDelay",
                       "ExpirationDateEnable",
                       "TwoAlarmMode",
                       "LedBlink",
                       "RemainingBatteryLife",
                    };
                CompareProperties(list, other, result);
            }
            return result;
        }

        #endregion

        #region AbstractTemptale MonitorInfo

        /// <summary>
        /// String'ized Monitor Type
        /// </summary>
        public override string MonitorType
        {
            get { return "Temptale Ultra"; }
        }
        #endregion

        #region TTUltra properties

        // sensor configuration
        public bool WriteProbeSerialNumber
        {
            // The top bit (0x80) of byte 15 in the first Rennerex page. The mask 0x7F clears only
            // that bit.
            get { return (rennerexConfigPages[0][15] & 0x80) != 0; }
            internal set
            {
                if (value)
                {
                    rennerexConfigPages[0][15] |= 0x80;
                }
                else
                {
                    rennerexConfigPages[0][15] &= 0x7F;
                }
            }
        }

        public bool OkAlarmPrefixEnable
        {
            // Byte 27 of the second Rennerex page packs five flags into bits 0–4 and the PDF
            // language into bits 5–7. Each clear mask keeps the other seven bits.
            get { return (rennerexConfigPages[1][27] & 0x01) != 0; }
            set
            {
                if (value)
                {
                    rennerexConfigPages[1][27] |= 0x01;
                }
                else
                {
                    rennerexConfigPages[1][27] &= 0xFE;
                }
            }
        }

        public bool NormalizedGridlineEnable
        {
            get { return (rennerexConfigPages[1][27] & 0x02) != 0; }
            internal set
            {
                if (value)
                {
                    rennerexConfigPages[1][27] |= 0x02;
                }
                else
                {
                    rennerexConfigPages[1][27] &= 0xFD;
                }
            }
        }

        public bool  PDF_AFormat
        {
            get { return (rennerexConfigPages[1][27] & 0x04) != 0; }
            internal set
            {
                if (value)
                {
                    rennerexConfigPages[1][27] |= 0x04;
                }
                else
                {
                    rennerexConfigPages[1][27] &= 0xFB;
                }
            }
        }

        public bool PdfPasswordEnable
        {
            get { return (rennerexConfigPages[1][27] & 0x08) != 0; }
            internal set
            {
                if (value)
                {
                    rennerexConfigPages[1][27] |= 0x08;
                }
                else
                {
                    rennerexConfigPages[1][27] &= 0xF7;
                }
            }
        }

        public bool TtvPasswordEnable
        {
            get { return (rennerexConfigPages[1][27] & 0x10) != 0; }
            internal set
            {
                if (value)
                {
                    rennerexConfigPages[1][27] |= 0x10;
                }
                else
                {
                    rennerexConfigPages[1][27] &= 0xEF;
                }
            }
        }

        public enum PdfLanguages
        {
            ENGLISH = 0,
            GERMAN = 1,
            FRENCH = 2,
            SPANISH = 3,
            MANDARIN = 4
        }

        public PdfLanguages PdfLanguage
        {
            get 
            {
                // The top three bits give 0–7. For example, 0x43 gives (0x40 >> 5) = 2, which is
                // FRENCH. Values 5–7 are not defined in the enum and read as ENGLISH.
                int value = (rennerexConfigPages[1][27] & 0xE0) >> 5;
                if (Enum.IsDefined(typeof(PdfLanguages), value))
                {
                    return (PdfLanguages)value;
                }
                return PdfLanguages.ENGLISH;
            }
            set
            {
                // Clears bits 5–7 and keeps the five flag bits. Setting SPANISH on 0x43 gives 0x03
                // | 0x60 = 0x63. A value above 7 loses its upper bits when it is cast back to a
                // byte.
                rennerexConfigPages[1][27] &= 0x1F;
                rennerexConfigPages[1][27] |= (byte)(((byte)value) << 5);
            }
        }

        public DateTime ExpirationDate
        {
            get
            {
                // Bytes 28–31 hold a seconds count with the low byte first, so 0x10,0x0E,0x00,0x00
                // gives 3600. Utilities converts that count to a date.
                uint value = 
                    (uint)rennerexConfigPages[1][28]
                    | ((uint)rennerexConfigPages[1][29]) << 8
                    | ((uint)rennerexConfigPages[1][30]) << 16
                    | ((uint)rennerexConfigPages[1][31]) << 24;
                return Utilities.SecondsToDateTime(value);
            }
            internal set
            {
                // The setter writes the same little-endian layout that the getter reads.
                uint seconds = Utilities.DateTimeToSeconds(value);
                rennerexConfigPages[1][28] = (byte)(seconds);
                rennerexConfigPages[1][29] = (byte)(seconds >> 8);
                rennerexConfigPages[1][30] = (byte)(seconds >> 16);
                rennerexConfigPages[1][31] = (byte)(seconds >> 24);
            }
        }

        // user configuration

        public bool TemperatureInStartupDelay
        {
            // Byte 22 of the first user page holds four flags: bit 1 for this one, bit 2 for
            // ExpirationDateEnable, bit 3 for TwoAlarmMode and bit 4 for LedBlink.
            get { return (userConfigPages[0][22] & 0x2) != 0; }
            internal set
            {
                if(value)
                {
                    userConfigPages[0][22] |= 0x2;
                }
                else
                {
                    userConfigPages[0][22] &= 0xFD;
                }
            }
        }

        public bool ExpirationDateEnable
        {
            get { return (userConfigPages[0][22] & 0x4) != 0; }
            internal set
            {
                if (value)
                {
                    userConfigPages[0][22] |= 0x4;
                }
                else
                {
                    userConfigPages[0][22] &= 0xFB;
                }
            }
        }

        public bool TwoAlarmMode
        {
            // This bit also selects the alarm type and ID lists and the TTV mode name.
            get { return (userConfigPages[0][22] & 0x8) != 0; }
            set
            {
                if (value)
                {
                    userConfigPages[0][22] |= 0x8;
                }
                else
                {
                    userConfigPages[0][22] &= 0xF7;
                }
            }
        }

        public bool LedBlink
        {
            get { return (userConfigPages[0][22] & 0x10) != 0; }
            internal set
            {
                if (value)
                {
                    userConfigPages[0][22] |= 0x10;
                }
                else
                {
                    userConfigPages[0][22] &= 0xEF;
                }
            }
        }

        public uint RemainingBatteryLife
        { 
            get
            {
                // Bytes 23–26, low byte first. The property has no setter, so it is only read
                // here.
                uint rbl = userConfigPages[0][23]
                    | ((uint)userConfigPages[0][24]) << 8
                    | ((uint)userConfigPages[0][25]) << 16
                    | ((uint)userConfigPages[0][26]) << 24;
                return rbl;
            }
        }

        public string ProbeModelNumber
        {
            get
            { 
                string result = "";
                // Bytes 27–31 become five characters, one byte per character. NUL padding stays in
                // the returned string.
                for(int i = 27; i < 32; ++i)
                {
                    result += ((char)userConfigPages[0][i]).ToString();
                }

                return result;
            }

            set
            {
                // A value longer than five characters clears the field to five NULs instead of
                // being cut short. A null value throws.
                if(value.Length > 5)
                {
                    value = new String('\0', 5);
                }
                // A shorter value is padded with NULs, and each character keeps only its low byte,
                // so "AB" is stored as 'A','B',0,0,0.
                value = value.PadRight(5, '\0');
                for (int i = 0; i < 5; ++i)
                {
                    userConfigPages[0][27 + i] = (byte)value[i];
                }
            }
        }
        #endregion

    }
}
