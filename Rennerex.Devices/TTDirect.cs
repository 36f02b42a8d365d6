/*
 * Adds TempTale Direct behaviour to the common multi-alarm monitor. Its own state is an
 * alphanumeric trip number kept in bytes 15 to 26 of configuration page 1, and it builds its own
 * TTX/TTV export. XML export and import carry that trip number under
 * Data/Configuration/RennerexConfiguration. TTX/TTV export writes one primary sensor with a low
 * and a high alarm. PopulateFromTtx pairs those alarms, in document order, with the supported
 * alarm IDs reversed, so Low lands on Alarm2 and High on Alarm1.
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
    /// Class representing a TempTale Direct monitor
    /// </summary>
    public class TTDirect : CommonMultiAlarm
    {
        /// <summary>
        /// Adds the trip number at the path PopulateFromXml reads it back from. That path must
        /// already exist in the base document, or Element returns null and Add throws.
        /// </summary>
        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            XDocument xdoc = base.GetXDocument(xmlCulture);

            xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration").Add(
                    new XElement("AlphaNumericTripNumber", AlphaNumericTripNumber)
                   );

            return xdoc;
        }

        /// <summary>
        /// Builds the whole document without calling the base version and records xmlCulture in
        /// ttxCulture. The user information bytes are decoded with the selected character set and
        /// become the configuration notes, with trailing zero bytes removed. An unrecognised
        /// character set leaves the notes empty.
        /// </summary>
        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            ttxCulture = xmlCulture;
            String configNotes = String.Empty;
            switch (UserInfoCharacterSet)
            {
                case UserInfoEncoding.ASCII:
                    configNotes = Encoding.ASCII.GetString(UserInformation.ToArray()).TrimEnd('\0');
                    break;
                case UserInfoEncoding.Unicode:
                    configNotes = Encoding.Unicode.GetString(UserInformation.ToArray()).TrimEnd('\0');
                    break;
                case UserInfoEncoding.UTF8:
                    configNotes = Encoding.UTF8.GetString(UserInformation.ToArray()).TrimEnd('\0');
                    break;
                default:
                    break;
            }

            if (configNotes.Length > 0)
            {
                configNotes = configNotes.Substring(0, configNotes.Length).TrimEnd('\0');
            }

            // DownloadedOn takes the current UTC time and DownloadTimeZone the machine's standard
            // zone name, so two exports of the same data differ in those fields. The Units
            // attribute is Percent only for a humidity primary sensor; every other type is
            // labelled Fahrenheit.
            XDocument xdoc = new
                XDocument(
                       new XElement("MonitorData",
                                new XAttribute("Culture", xmlCulture.Name),
                                new XElement("Monitor",
                                        new XAttribute("Trip", TripNumber.ToString()),
                                        new XAttribute("Serial", SerialNumber),
                                        new XAttribute("ResetCount", CustomerResets.ToString()),
                                        new XAttribute("Type", "TempTale4"),
                                        new XElement("MonitorStopped",
                                                new XAttribute("V", DateTimeConvertToDesc(StopTime))),
                                        new XElement("DownloadedOn",
                                                new XAttribute("V", DateTimeConvertToDesc(DateTime.UtcNow))),
                                        new XElement("DownloadTimeZone",
                                                new XAttribute("V", TimeZone.CurrentTimeZone.StandardName)),
                                        new XElement("DownloadedBy",
                                                new XAttribute("V", Environment.UserName)),
                                        new XElement("DownloadNotes",
                                                new XAttribute("V", "")),
                                        new XElement("ConfigurationNotes",
                                                new XAttribute("V", configNotes)),
                                        new XElement("AlarmedState",
                                                new XAttribute("V", ""))
                                        )));

            //We add only the primary sensor. Primary sensor is always sensor 1. 
            xdoc.Element("MonitorData")
                .Element("Monitor")
                .Add(new XElement("Sensors",
                    new XElement("Sensor",
                            new XAttribute("Num", "1"),
                            new XAttribute("Type", GetSensorType(PrimarySensorTypeID)),
                            new XAttribute("Units", PrimarySensorTypeID == SensorTypeID.HUMIDITY ? "Percent" : "Fahrenheit"),
                            new XElement("FirstPointRecorded",
                                    new XAttribute("V", DateTimeConvertToDesc(FirstDataPointTime))),
                            new XElement("NumberOfPoints",
                                    new XAttribute("V", NumberOfDataPoints)),
                            new XElement("StartupDelay",
                                    new XAttribute("V", StartUpDelay)),
                            new XElement("Interval",
                                    new XAttribute("V", MeasurementInterval)),
                            PrimarySensorData.GetTtxTtvDataPoints(),
                            PrimarySensorData.GetTtxTtvMarkedPoints()
                    ))
                    );

            // Both alarms are read through .Value below, so GetAlarm must return a value for
            // Alarm1 and Alarm2 or the export throws.
            AbstractMultiAlarm.Alarm? alarm1 = GetAlarm(AbstractMultiAlarm.AlarmID.Alarm1);
            AbstractMultiAlarm.Alarm? alarm2 = GetAlarm(AbstractMultiAlarm.AlarmID.Alarm2);

            // Trigger times no later than noon on 1 January 1970 count as never triggered and give
            // an empty Triggered attribute. Later times are formatted with xmlCulture.
            DateTime dtTest = new DateTime(1970, 1, 1, 12, 0, 0);
            // The numeric value of each alarm's type picks the exported Type. Alarm2 gives 2 when
            // its value is 3, Alarm1 gives 2 when its value is 1, and both give 3 otherwise.
            Int32 AlarmType2 = (Convert.ToInt16(alarm2.Value.Type) == 3) ? 2 : 3;
            Int32 AlarmType1 = (Convert.ToInt16(alarm1.Value.Type) == 1) ? 2 : 3;

            // Low comes first, from Alarm2 and its low setpoint, then High from Alarm1 and its
            // high setpoint. PopulateFromTtx depends on this order.
            xdoc.Element("MonitorData").Element("Monitor").Element("Sensors").Element("Sensor").Add(
                        new XElement("Alarms",
                            new XElement("Alarm",
                                    new XAttribute("Mode", "Low"),
                                    new XAttribute("Type", AlarmType2),
                                    new XAttribute("Limit", alarm2.Value.LoSetpoint1),
                                    new XAttribute("Threshold", alarm2.Value.TimeThreshold),
                                    new XAttribute("Enabled", alarm2.Value.IsEnabled),
                                    new XAttribute("Triggered", (DateTime.Compare(GetAlarmStatus(AbstractMultiAlarm.AlarmID.Alarm2).Value.triggerTime, dtTest) > 0) ? GetAlarmStatus(AbstractMultiAlarm.AlarmID.Alarm2).Value.triggerTime.ToString(xmlCulture) : "")),
                                new XElement("Alarm",
                                    new XAttribute("Mode", "High"),
                                    new XAttribute("Type", AlarmType1),
                                    new XAttribute("Limit", alarm1.Value.HiSetpoint1),
                                    new XAttribute("Threshold", alarm1.Value.TimeThreshold),
                                    new XAttribute("Enabled", alarm1.Value.IsEnabled),
                                    new XAttribute("Triggered", (DateTime.Compare(GetAlarmStatus(AbstractMultiAlarm.AlarmID.Alarm1).Value.triggerTime, dtTest) > 0) ? GetAlarmStatus(AbstractMultiAlarm.AlarmID.Alarm1).Value.triggerTime.ToString(xmlCulture) : ""))
                                    )
                    );
            return xdoc;
        }

        #region Functions for reading in from XML or TTX/TTV

        /// <summary>
        /// Reads back the trip number that GetXDocument wrote under RennerexConfiguration. A
        /// missing element makes Value throw.
        /// </summary>
        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            // Primary sensor data was already populated in base method.
            // Here we populate the properties that are monitor specific.

            base.PopulateFromXml(xdoc, xmlCulture);
            XElement rennerexConfig = xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration");
            AlphaNumericTripNumber = rennerexConfig.Element("AlphaNumericTripNumber").Value;
        }

        /// <summary>
        /// Takes the trip number from the Monitor Trip attribute and rebuilds alarms from the
        /// Sensor whose Num is 1. Single throws when there is no such sensor or more than one.
        /// </summary>
        internal override void PopulateFromTtx(XDocument xdoc, CultureInfo xmlCulture)
        {
            // Primary sensor data was already populated in base method.
            // Here we populate the properties that are monitor specific.

            base.PopulateFromTtx(xdoc, xmlCulture);
            XElement monitor = xdoc.Root.Element("Monitor");

            AlphaNumericTripNumber = monitor.Attribute("Trip").Value;

            List<XElement> alarms =
                 xdoc
                    .Root
                       .Element("Monitor")
                            .Element("Sensors")
                                .Elements("Sensor").Single(e => e.Attribute("Num").Value == 1.ToString())
                                    .Element("Alarms")
                                        .Elements("Alarm").ToList();

            // Reversed to Alarm2, Alarm1, so the first exported alarm (Low) goes to Alarm2 and the
            // second (High) to Alarm1, matching CreateTtxTtv.
            List<AlarmID> alarmIds = GetSupportedAlarmIDs();
            alarmIds.Reverse();

            int i = 0;
            alarms.ForEach(elem =>
            {
                // Alarm elements beyond the number of supported IDs are ignored.
                if (i < alarmIds.Count)
                {
                    bool modeIsHigh = (elem.Attribute("Mode").Value.ToLower() == "high");
                    // Enum.Parse accepts the numeric text that CreateTtxTtv writes as well as
                    // member names.
                    TemptaleAlarmType t = (TemptaleAlarmType)Enum.Parse(typeof(TemptaleAlarmType), elem.Attribute("Type").Value);
                    // Mode and Type together pick the alarm type. High with TimeSingle gives
                    // HighTempLimitSingle and High with any other type gives
                    // HighTempLimitCumulative; Low maps the same way to the low types.
                    AlarmType newType = (AlarmType)(modeIsHigh ?
                                                    ((t == TemptaleAlarmType.TimeSingle) ? (Int32)AlarmType.HighTempLimitSingle : (Int32)AlarmType.HighTempLimitCumulative) :
                                                    ((t == TemptaleAlarmType.TimeSingle) ? (Int32)AlarmType.LowTempLimitSingle : (Int32)AlarmType.LowTempLimitCumulative));

                    Single limit = Convert.ToSingle(elem.Attribute("Limit").Value, xmlCulture);
                    UInt32 threshold = Convert.ToUInt32(elem.Attribute("Threshold").Value, xmlCulture);
                    bool isEnabled = Convert.ToBoolean(elem.Attribute("Enabled").Value, xmlCulture);
                    String triggeredValue = elem.Attribute("Triggered").Value;
                    bool triggered;
                    // Triggered holds either a boolean or the trigger time text CreateTtxTtv
                    // writes. Text that is not a boolean counts as triggered when it is not blank,
                    // so an empty attribute means false.
                    if (!Boolean.TryParse(triggeredValue, out triggered))
                        triggered = triggeredValue.Trim().Length > 0;


                    // The limit fills the fourth argument for a high alarm and the fifth for a low
                    // one, with 0 in the other. The sixth and seventh arguments are 0, and the
                    // threshold comes last.
                    Alarm alarm = new Alarm(isEnabled, false, newType,
                        modeIsHigh ? limit : 0,
                        modeIsHigh ? 0 : limit,
                        0, 0, threshold);

                    SetAlarm(alarmIds[i], alarm);

                    // Only isTriggered is set, so the other status fields, including triggerTime,
                    // keep their default values.
                    AlarmStatus status = new AlarmStatus { isTriggered = triggered };

                    SetAlarmStatus(alarmIds[i], status);

                    i++;
                }
            });
        }

        #endregion

        public override string MonitorType
        {
            get
            {
                return "Temptale Direct";
            }
        }

        #region Alpha Numeric TripID

        /// <summary>
        /// The trip number is stored as 12 single bytes at offsets 15 to 26 of configuration page
        /// 1. The getter stops at the first zero byte. The setter cuts the value to 12 characters
        /// and pads it with zero bytes, so "AB12" is stored as four characters and eight zeros and
        /// reads back as "AB12". Each character is cast to a byte, which keeps only its low 8 bits.
        /// </summary>
        public String AlphaNumericTripNumber
        {
            get
            {
                String state = "";
                for (int i = 0, j = 15; i < 12; i++, j++)
                {
                    char t = (char)rennerexConfigPages[1][j];
                    if (t == 0) break;
                    state = state + t.ToString();
                }

                return state;
            }
            set
            {
                if (value.Length > 12)
                    value = value.Substring(0, 12);

                value = value.PadRight(12, '\0');

                for (int i = 0, j = 15; i < 12; i++, j++)
                {
                    rennerexConfigPages[1][j] = (byte)value[i];
                }
            }
        }

        #endregion

        public override List<AlarmType> GetSupportedAlarmTypes()
        {
            return new List<AlarmType>(){
                AlarmType.HighTempLimitSingle,
                AlarmType.HighTempLimitCumulative,
                AlarmType.LowTempLimitSingle,
                AlarmType.LowTempLimitCumulative
            };
        }

        /// <summary>
        /// PopulateFromTtx reverses this list, so this order decides which exported alarm maps to
        /// which ID.
        /// </summary>
        public override List<AlarmID> GetSupportedAlarmIDs()
        {
            return new List<AlarmID>() { AlarmID.Alarm1, AlarmID.Alarm2 };
        }

        /// <summary>
        /// The trip number is compared only when the base result has no Comment element under its
        /// root.
        /// </summary>
        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            XDocument xdoc = base.DiffConfiguration(other);
            if (xdoc.Root.Element("Comment") == null)
            {
                List<string> properties = new List<string>() { "AlphaNumericTripNumber" };
                CompareProperties(properties, other, xdoc);
            }
            return xdoc;
        }

    }

}
