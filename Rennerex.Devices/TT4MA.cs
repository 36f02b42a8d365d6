using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;

namespace Rennerex.Devices
{
    /// <summary>
    /// Represents a TempTale4 MultiAlarm monitor.
    /// </summary>
    public class TT4MA : CommonMultiAlarm
    {
        #region Properties

        /// <summary>
        /// Gets the display name of this monitor type.
        /// </summary>
        public override string MonitorType
        {
            get { return "Temptale4 MultiAlarm"; }
        }

        #region **Rennerex** section properties

        /// <summary>
        /// Indicates whether a password is required to change configuration.
        /// </summary>
        public bool ConfigurationPasswordEnable
        {
            // Byte 25 carries both password flags, so each setter touches only its own bit.
            get { return (rennerexConfigPages[0][25] & 0x20) != 0; }
            internal set
            {
                // 223 is the complement of 0x20, so only this flag is cleared.
                if (value) rennerexConfigPages[0][25] |= 0x20;
                else rennerexConfigPages[0][25] &= 223;
            }
        }
        /// <summary>
        /// Indicates whether a password is required to download a TempTale.
        /// </summary>
        public bool DownloadPasswordEnable
        {
            get { return (rennerexConfigPages[0][25] & 0x40) != 0; }
            internal set
            {
                // 191 is the complement of 0x40, so the configuration password bit in the same
                // byte is left alone.
                if (value) rennerexConfigPages[0][25] |= 0x40;
                else rennerexConfigPages[0][25] &= 191;
            }
        }
        /// <summary>
        /// Indicates whether alarm numbers should be displayed on the LCD display.
        /// </summary>
        public bool LcdDisplayAlarmNumbers
        {
            get { return (rennerexConfigPages[0][26] & 0x01) != 0; }
            internal set
            {
                if (value) rennerexConfigPages[0][26] |= 0x01;
                else rennerexConfigPages[0][26] &= 254;
            }
        }

        #endregion

        #region **UserConfig** section properties

        /// <summary>
        /// Indicates whether to display alarm time on the LCD display.
        /// </summary>
        public bool LcdAlarmTimeDisplayEnable
        {
            get { return (userConfigPages[1][29] & 0x01) != 0; }
            internal set
            {
                // 254 clears only bit 0x01 and leaves the option bit and the alarm number nibble
                // intact.
                if (value) userConfigPages[1][29] |= 0x01;
                else userConfigPages[1][29] &= 254;
            }
        }
        /// <summary>
        /// Gets or sets the alarm time display option.
        /// </summary>
        public AlarmTimeDisplay LcdAlarmTimeDisplayOption
        {
            // A set 0x02 bit means Elapsed and a clear bit means Remaining.
            get { return ((userConfigPages[1][29] & 0x02) != 0) ? AlarmTimeDisplay.Elapsed : AlarmTimeDisplay.Remaining; }
            internal set
            {
                if (value == AlarmTimeDisplay.Elapsed) userConfigPages[1][29] |= 0x02;
                else userConfigPages[1][29] &= 253;
            }
        }
        /// <summary>
        /// Gets or sets the ID of the alarm to display on the LCD display.
        /// </summary>
        public AbstractMultiAlarm.AlarmID LcdAlarmNumber
        {
            get 
            {
                // The upper nibble of byte 29 holds the alarm ID plus one, so a nibble of zero
                // gives -1 here, and any value that is not a defined AlarmID reads back as Alarm1.
                // For example, a nibble of 3 gives ID value 2.
                int o = ((userConfigPages[1][29] & 0xF0) >> 4) - 1;
                if (Enum.IsDefined(typeof(AbstractMultiAlarm.AlarmID), o))
                    return (AlarmID)o;
                return AbstractMultiAlarm.AlarmID.Alarm1;
            }
            internal set
            {
                // An undefined value is ignored and leaves byte 29 unchanged.
                if (Enum.IsDefined(typeof(AlarmID), value))
                {
                    int v = (int)value + 1;
                    // The old ID is cleared before the OR so its bits cannot mix with the new
                    // ones. The lower nibble holds the 0x01 and 0x02 flags and is kept. For
                    // example, ID value 2 is stored as 0x30 in the upper bits.
                    userConfigPages[1][29] &= 0x0F;
                    userConfigPages[1][29] |= (byte)(v << 4);
                }
            }
        }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TT4MA"/> class.
        /// </summary>
        public TT4MA()
        {
        }

        #endregion

        #region AbstractMultiAlarm implementation

        /// <summary>
        /// Determines which <see cref="AbstractMultiAlarm.AlarmType"/> values are supported.
        /// </summary>
        /// <returns></returns>
        public override List<AlarmType> GetSupportedAlarmTypes()
        {
            return new List<AlarmType>()
            {
                AlarmType.HighTempLimitSingle,
                AlarmType.HighTempLimitCumulative,
                AlarmType.LowTempLimitSingle,
                AlarmType.LowTempLimitCumulative,
                AlarmType.SingleTempRangeSingle,
                AlarmType.SingleTempRangeCumulative,
                AlarmType.DualTempRangeSingle,
                AlarmType.DualTempRangeCumulative,
                AlarmType.TimeOnly,
                AlarmType.MktHighAlarmLimit,
                AlarmType.MktLowAlarmLimit
            };
        }
        /// <summary>
        /// Determines which <see cref="AbstractMultiAlarm.AlarmID"/> values are supported.
        /// </summary>
        /// <returns></returns>
        public override List<AlarmID> GetSupportedAlarmIDs()
        {
            // Six alarms are supported, which matches the six zero-based names accepted in
            // PopulateFromOldXml.
            return new List<AlarmID>()
            {
                AlarmID.Alarm1,
                AlarmID.Alarm2,
                AlarmID.Alarm3,
                AlarmID.Alarm4,
                AlarmID.Alarm5,
                AlarmID.Alarm6
            };
        }

        #endregion

        #region Methods

        #region XML serialization / deserialization

        /// <summary>
        /// Returns an XML document that describes this monitor.
        /// </summary>
        /// <param name="xmlCulture"></param>
        /// <returns></returns>
        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            XDocument doc = base.GetXDocument(xmlCulture);
            // These element names are the ones PopulateFromXml reads back, so any rename must be
            // made in both places.
            doc.Element("Data").Element("Configuration").Element("RennerexConfiguration")
                .Add(new XElement("ConfigurationPasswordEnable", ConfigurationPasswordEnable),
                    new XElement("DownloadPasswordEnable", DownloadPasswordEnable),
                    new XElement("LcdDisplayAlarmNumbers", LcdDisplayAlarmNumbers));
            doc.Element("Data").Element("Configuration").Element("UserConfiguration")
                .Add(new XElement("LcdAlarmCrossCheck", LcdAlarmCrossCheck),
                    new XElement("LcdAlarmTimeDisplayEnable", LcdAlarmTimeDisplayEnable),
                    new XElement("LcdAlarmTimeDisplayOption", LcdAlarmTimeDisplayOption),
                    new XElement("LcdAlarmNumber", LcdAlarmNumber));
            return doc;
        }
        /// <summary>
        /// Returns a TTX/TTV XML document representing this object.
        /// </summary>
        /// <param name="xmlCulture"></param>
        /// <returns></returns>
        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            XDocument doc = base.CreateTtxTtv(xmlCulture);
            XElement monitor = doc.Element("MonitorData").Element("Monitor");
            // This replaces the Type written by the base with this monitor's identifier. It throws
            // if the Monitor element or its Type attribute is absent.
            monitor.Attribute("Type").Value = "TEMPTALE4MA";
            return doc;
        }

        /// <summary>
        /// Populates this object from an XML document in the MicroLites TTX/TTV format.
        /// </summary>
        /// <param name="xdoc">The XML document object.</param>
        /// <param name="xmlCulture">The culture used for reading the XML.</param>
        internal override void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            // The base runs first. These setters then overwrite only their own bits in the shared
            // config pages.
            base.PopulateFromOldXml(xdoc, xmlCulture);
            // /Data/ConfigData/RennerexCfg
            // /Data/ConfigData/UserConfig
            XElement sens = xdoc.Element("Data").Element("ConfigData").Element("RennerexCfg");
            XElement user = xdoc.Element("Data").Element("ConfigData").Element("UserConfig");
            // Missing elements fall back to a default here, unlike PopulateFromXml, which throws
            // on them.
            ConfigurationPasswordEnable = Utilities.ExtractValueOrDefault<bool>(sens, "ConfigurationPassword_Enabled", xmlCulture, Convert.ToBoolean);
            DownloadPasswordEnable = Utilities.ExtractValueOrDefault<bool>(sens, "DownloadPassword_Enabled", xmlCulture, Convert.ToBoolean);
            LcdDisplayAlarmNumbers = Utilities.ExtractValueOrDefault<bool>(sens, "DisplayAlarmNumbers_Enabled", xmlCulture, Convert.ToBoolean);

            LcdAlarmCrossCheck = Utilities.ExtractValueOrDefault<bool>(sens, "AlarmBellSelection", xmlCulture, Convert.ToBoolean);
            LcdAlarmTimeDisplayEnable = Utilities.ExtractValueOrDefault<bool>(user, "TimeShowEnable", xmlCulture, Convert.ToBoolean);
            // The old format stores the flag as "remaining" being true, which is the inverse of
            // the 0x02 bit.
            LcdAlarmTimeDisplayOption = Utilities.ExtractValueOrDefault<bool>(user, "TimeShowRemaining", xmlCulture, Convert.ToBoolean)
                ? AlarmTimeDisplay.Remaining : AlarmTimeDisplay.Elapsed;

            string alarmNumber = Utilities.ExtractValueOrDefault<string>(user, "TimeShowAlarm", xmlCulture, Convert.ToString);
            if (alarmNumber != null)
            {
                // The old format numbers alarms from zero, so "Alarm0" through "Alarm5" map to
                // Alarm1 through Alarm6. A missing or unrecognised value leaves LcdAlarmNumber as
                // it was.
                switch (alarmNumber)
                {
                    case "Alarm0":
                        LcdAlarmNumber = AlarmID.Alarm1;
                        break;
                    case "Alarm1":
                        LcdAlarmNumber = AlarmID.Alarm2;
                        break;
                    case "Alarm2":
                        LcdAlarmNumber = AlarmID.Alarm3;
                        break;
                    case "Alarm3":
                        LcdAlarmNumber = AlarmID.Alarm4;
                        break;
                    case "Alarm4":
                        LcdAlarmNumber = AlarmID.Alarm5;
                        break;
                    case "Alarm5":
                        LcdAlarmNumber = AlarmID.Alarm6;
                        break;
                }
            }
        }

        /// <summary>
        /// Populates this object from an XML description.
        /// </summary>
        /// <param name="xdoc">The XML document object.</param>
        /// <param name="xmlCulture">The culture used for reading the XML.</param>
        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromXml(xdoc, xmlCulture);
            // /Data/Configuration/RennerexConfiguration
            // /Data/Configuration/UserConfiguration
            XElement sens = xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration");
            // Every element read here must exist, or .Value on a null element throws. The names
            // must match those written by GetXDocument.
            ConfigurationPasswordEnable = Convert.ToBoolean(sens.Element("ConfigurationPasswordEnable").Value, xmlCulture);
            DownloadPasswordEnable = Convert.ToBoolean(sens.Element("DownloadPasswordEnable").Value, xmlCulture);
            LcdDisplayAlarmNumbers = Convert.ToBoolean(sens.Element("LcdDisplayAlarmNumbers").Value, xmlCulture);

            XElement user = xdoc.Element("Data").Element("Configuration").Element("UserConfiguration");
            LcdAlarmCrossCheck = Convert.ToBoolean(user.Element("LcdAlarmCrossCheck").Value, xmlCulture);
            LcdAlarmTimeDisplayEnable = Convert.ToBoolean(user.Element("LcdAlarmTimeDisplayEnable").Value, xmlCulture);
            // The enums are read back by name because GetXDocument writes them with their enum
            // names.
            LcdAlarmTimeDisplayOption = (AlarmTimeDisplay)Utilities.FindEnum(typeof(AlarmTimeDisplay), user.Element("LcdAlarmTimeDisplayOption").Value);
            LcdAlarmNumber = (AlarmID)Utilities.FindEnum(typeof(AlarmID), user.Element("LcdAlarmNumber").Value);
        }

        /// <summary>
        /// Creates a new XML diff document describing the differences in configuration and temperature settings between this object and another.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            XDocument diff = base.DiffConfiguration(other);
            if (diff.Root.Element("Comment") == null) // no exception was thrown
            {
                // These are the properties this class adds to the base comparison. A new setting
                // needs an entry here to appear in the diff.
                List<string> propertyNames = new List<string>()
                {
                    "ConfigurationPasswordEnable",
                    "DownloadPasswordEnable",
                    "LcdDisplayAlarmNumbers",
                    "LcdAlarmCrossCheck",
                    "LcdAlarmTimeDisplayEnable",
                    "LcdAlarmTimeDisplayOption",
                    "LcdAlarmNumber"
                };
                CompareProperties(propertyNames, other, diff);
            }
            return diff;
        }

        #endregion

        #endregion

        #region Enums

        /// <summary>
        /// Represents options for displaying alarm time on the LCD display.
        /// </summary>
        public enum AlarmTimeDisplay
        {
            /// <summary>
            /// Indicates that the amount of time elapsed since the alarm was triggered should be displayed.
            /// </summary>
            Elapsed,
            /// <summary>
            /// Indicates that the amount of time left before the alarm is triggered should be displayed.
            /// </summary>
            Remaining
        }

        #endregion
    }
}
