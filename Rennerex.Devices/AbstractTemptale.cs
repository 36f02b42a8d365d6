using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Xml.Linq;
using System.Globalization;
using System.Reflection;

namespace Rennerex.Devices
{ 
    /// <summary>
    /// Represents a TempTale device.
    /// </summary>
    public abstract class AbstractTemptale
    {
        #region Enums

        // the status byte should aways contain a value from this list
        public enum State
        {
            /// <summary>
            /// Each state is a separate bit. GetXDocument writes the value as two hex digits, so
            /// RUNNING appears as "02".
            /// </summary>
            UNKNOWN = 0x00,
            STOPPED = 0x01,
            RUNNING = 0x02,
            SLEEPING = 0x04,
            STARTUPDELAY = 0x08,
            NEW = 0x10
        };

        #endregion
        // this is internal so that it can only be called by the DeviceBase parent class
        internal abstract void SetConfiguration(object data);
        internal abstract void DownloadAll(object data);
        internal abstract void InitializeForConfiguration();

        public AbstractTemptale()
        {
            // The constructor seeds the list with one placeholder entry, so sensorData never
            // starts empty.
            sensorData.Add(new LegacySensorData(DateTime.MinValue, 0, 0));
            // CustomData has a private setter; in this class it is assigned only here.
            CustomData = new Dictionary<Object, object>();
        }

        #region Device Interface Properties

        /// <summary>
        /// Gets the monitor type.
        /// </summary>
        /// <value>
        /// The monitor type. 
        /// </value>
        public abstract string MonitorType { get; }

        /// <summary>
        /// Gets the product ID.
        /// </summary>
        /// <value>
        /// The product ID.
        /// </value>
        public abstract ushort ProductId { get; }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <value>
        /// The firmware version number stored in the passed file.
        /// </value>
        public abstract ushort FirmwareVersion { get; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>
        /// The unique serial number string stored in the device.
        /// </value>
        public abstract string SerialNumber { get; internal set; }

        /// <summary>
        /// Gets the customer resets.
        /// </summary>
        /// <value>
        /// The number of times the device has been used.
        /// </value>
        public abstract ushort CustomerResets { get; internal set; }

        /// <summary>
        /// Gets or sets the user information character set.
        /// </summary>
        /// <value>
        /// The user info encoding.
        /// </value>
        public abstract UserInfoEncoding UserInfoCharacterSet { get; set; }

        /// <summary>
        /// Gets the size of the eeprom.
        /// </summary>
        /// <value>
        /// The size of the eeprom.
        /// </value>
        public abstract EepromSize EepromSize { get; internal set; }

        /// <summary>
        /// Gets the number of data points.
        /// </summary>
        /// <value>
        /// The number of data points.
        /// </value>
        public abstract ushort NumberOfDataPoints { get; }
        
        /// <summary>
        /// Gets the command byte.
        /// </summary>
        /// <value>
        /// The command byte.
        /// </value>
        public abstract State CommandByte { get; }
        
        /// <summary>
        /// Gets or sets the measurement interval.
        /// </summary>
        /// <value>
        /// The measurement interval.
        /// </value>
        public abstract uint MeasurementInterval { get; set; }
        
        /// <summary>
        /// Gets or sets the start up delay.
        /// </summary>
        /// <value>
        /// The start up delay.
        /// </value>
        public abstract uint StartUpDelay { get; set; }
        
        /// <summary>
        /// Gets or sets the stop button enable.
        /// </summary>
        /// <value>
        /// The stop button enable.
        /// </value>
        public abstract bool StopButtonEnable { get; internal set; }
        
        /// <summary>
        /// Gets or sets the stop button delay.
        /// </summary>
        /// <value>
        /// The stop button delay.
        /// </value>
        public abstract bool StopButtonDelay { get; set; }
        
        /// <summary>
        /// Gets or sets the multi drop.
        /// </summary>
        /// <value>
        /// The multi drop.
        /// </value>
        public abstract bool MultiDrop { get; internal set; }
        
        /// <summary>
        /// Gets or sets the LCD alarm notification.
        /// </summary>
        /// <value>
        /// The LCD alarm notification.
        /// </value>
        public abstract bool LcdAlarmNotification { get; set; }
        
        /// <summary>
        /// Gets or sets the start button delay.
        /// </summary>
        /// <value>
        /// The start button delay.
        /// </value>
        public abstract bool StartButtonDelay { get; set; }
        
        /// <summary>
        /// Gets or sets the software version.
        /// </summary>
        /// <value>
        /// The software version.
        /// </value>
        public abstract ushort SoftwareVersion { get; set; }
        
        /// <summary>
        /// Gets or sets the trip number.
        /// </summary>
        /// <value>
        /// The trip number.
        /// </value>
        public abstract uint TripNumber { get; set; }
        
        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public abstract DateTime StartTime { get; protected set; }
        
        /// <summary>
        /// Gets or sets the stop time.
        /// </summary>
        /// <value>
        /// The stop time.
        /// </value>
        public abstract DateTime StopTime { get; protected set; }
        
        /// <summary>
        /// Gets or sets the user information.
        /// </summary>
        /// <value>
        /// The user information.
        /// </value>
        /// <exception cref="System.FormatException">User information is too long.</exception>
        /// <exception cref="System.InvalidProgramException">User information retreived from the file is not valid.</exception>
        public abstract IEnumerable<byte> UserInformation { get; set; }
        #endregion

        #region Concrete Interface Methods

        /// <summary>
        /// Populates the content by reading the crumple xml output.
        /// </summary>
        /// <param name="xdoc">monitor file contents returning members like monitor type and serial number.</param>
        /// <exception cref="System.InvalidOperationException">"Provided file is not a valid TempTale X format monitor file.</exception>
        /// <param name="xmlCulture"></param>
        private void PopulateFromTtxTtv(XDocument xdoc, CultureInfo xmlCulture)
        {
            // A file whose root has no Monitor child fails at the first attribute read below.
            XElement tempTaleMonitor = xdoc.Root.Element("Monitor");

            // load data from Monitor elements

            // Trip
            uint n = 0;
            // When Trip does not parse, TripNumber keeps whatever value it already had.
            // CreateTtxTtv writes the serial number as Trip when TripNumber is 0, so reading such
            // a file back leaves TripNumber untouched.
            if (uint.TryParse(tempTaleMonitor.Attribute("Trip").Value, NumberStyles.Integer, xmlCulture, out n))
                TripNumber = n;


            // Serial
            SerialNumber = tempTaleMonitor.Attribute("Serial").Value;

            // ResetCount
            CustomerResets = Convert.ToUInt16(tempTaleMonitor.Attribute("ResetCount").Value, xmlCulture);

            // MonitorStopped
            DateTime dt;
            // CreateTtxTtv writes an empty V for a running monitor. An empty or unparseable value
            // fails TryParse here, so StopTime falls back to SecondsToDateTime(0).
            if (!DateTime.TryParse(tempTaleMonitor.Element("MonitorStopped").Attribute("V").Value, xmlCulture, DateTimeStyles.None, out dt))
                dt = Utilities.SecondsToDateTime(0);
            StopTime = dt;

            // User Information
            string strNotes = tempTaleMonitor.Element("ConfigurationNotes").Attribute("V").Value;

            byte[] b1 = new ASCIIEncoding().GetBytes(strNotes);
            string strNoteFromByteb1 = new ASCIIEncoding().GetString(b1);
            // ASCIIEncoding turns every non-ASCII character into '?', so the round trip differs
            // only when the notes hold such characters. For example, "Café" comes back as "Caf?"
            // and is stored as UTF-16, while plain text, including a literal '?', stays ASCII at
            // one byte per character.
            if (strNotes != strNoteFromByteb1)
            {
                UserInformation = new UnicodeEncoding().GetBytes(strNotes);
                UserInfoCharacterSet = UserInfoEncoding.Unicode;
            }
            else
            {
                UserInformation = b1;
                UserInfoCharacterSet = UserInfoEncoding.ASCII;
            }


            // Sensors
            // the sensor with Num=1 contains the data we expect to process
            XElement tempTaleSensor = (from elem in tempTaleMonitor.Element("Sensors").Elements("Sensor") where elem.Attribute("Num").Value == "1" select elem).Single();

            // StartupDelay
            StartUpDelay = Convert.ToUInt32(tempTaleSensor.Element("StartupDelay").Attribute("V").Value, xmlCulture);

            // Interval
            MeasurementInterval = Convert.ToUInt32(tempTaleSensor.Element("Interval").Attribute("V").Value, xmlCulture);

            // Start time (backed out from first log point recorded time)
            dt = DateTime.Parse(tempTaleSensor.Element("FirstPointRecorded").Attribute("V").Value, xmlCulture);
            // This is the inverse of FirstDataPointTime, which adds StartUpDelay back. For
            // example, a first point at 10:05:00 with a delay of 300 seconds gives a start of
            // 10:00:00.
            StartTime = dt.Subtract(new TimeSpan(0, 0, (int)StartUpDelay));
        }
        #endregion
        
        /// <summary>
        /// Gets the X document.
        /// </summary>
        /// <param name="xmlCulture">The XML culture.</param>
        /// <returns></returns>
        protected virtual XDocument GetXDocument(CultureInfo xmlCulture)
        {
            // Dates are written with xmlCulture's ToString, and PopulateFromXml parses them with a
            // culture. The document can therefore be read back only with the same culture. Element
            // names here must match the Descendants lookups in PopulateFromXml.
            XDocument xdoc = new XDocument(
               new XDeclaration("1.0", "UTF-8", "yes"),
                   new XElement("Data",
                   new XElement("DataType", "Temptale"),
                   new XElement("MonitorType", MonitorType),
                   new XElement("SerialNumber", SerialNumber),
                   new XElement("NumberOfDataPoints", NumberOfDataPoints),
                   new XElement("FirstDataPointTime", FirstDataPointTime.ToString(xmlCulture)),
                   new XElement("StartTime", StartTime.ToString(xmlCulture)),
                   new XElement("StopTime", StopTime.ToString(xmlCulture)),
                   new XElement("Configuration",
                       new XElement("RennerexConfiguration",
                               new XElement("ProductID", ProductId),
                               new XElement("FirmwareVersion", FirmwareVersion),
                               new XElement("CustomerResets", CustomerResets),
                               new XElement("UserInfoCharEncoding", UserInfoCharacterSet),
                               new XElement("EepromSize", EepromSize),
                               new XElement("PrimarySensorTypeID", PrimarySensorTypeID),
                               new XElement("CommandByte",
                                   new XAttribute("value", ((int)CommandByte).ToString("X2")),
                                   CommandByte)),
                       new XElement("UserConfiguration",
                               new XElement("MeasurementInterval", MeasurementInterval),
                               new XElement("StartUpDelay", StartUpDelay),
                               new XElement("StopButtonEnable", StopButtonEnable),
                               new XElement("StopButtonDelay", StopButtonDelay),
                               new XElement("MultiDrop", MultiDrop),
                               new XElement("LcdAlarmNotification", LcdAlarmNotification),
                               new XElement("StartButtonDelay", StartButtonDelay),
                               new XElement("SoftwareVersion", SoftwareVersion),
                               new XElement("TripNumber", TripNumber)
                               )
                   ),
                   new XElement("UserInformation", Utilities.BytesToString(UserInformation.ToArray(), 0, UserInformation.Count(), Utilities.UserInfoEncodingToEncoding(UserInfoCharacterSet))),
                    new XElement("StatusWhenRead", new XElement("ReadTime", ReadTime.ToString(xmlCulture)))
               ));

            return xdoc;
        }

        /// <summary>
        /// Adds the configuration diff.
        /// </summary>
        /// <param name="xdoc">The XML document for the Temptale device.</param>
        /// <param name="sParameter">The name of the differing parameter.</param>
        /// <param name="sValue1">The value of the parameter on the first monitor.</param>
        /// <param name="sValue2">The value of the parameter on the second monitor.</param>
        protected void AddConfigurationDiff(XDocument xdoc, string sParameter, string sValue1, string sValue2)
        {
            // Each difference is appended under the document root, in the order it is found.
            xdoc.Root.Add(new XElement("Difference",
                       new XElement("Parameter", sParameter),
                       new XElement("Value1", sValue1),
                       new XElement("Value2", sValue2)));
        }

        /// <summary>
        /// a generic way of comparing two objects at the configuration level, passing in a list of strings
        /// representing the properties to be examined. This function will throw a null reference exception if
        /// you pass an invalid (if not exists) member in the "compare" parameter.
        /// </summary>
        /// <param name="compare">The compare.</param>
        /// <param name="other">The other.</param>
        /// <param name="xdoc">The XML document receiving the differences.</param>
        protected void CompareProperties(List<string> compare, AbstractTemptale other, XDocument xdoc)
        {
            // NonPublic is included so that internal and protected properties can be listed too.
            // Lookup uses each object's runtime type.
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            foreach (string s in compare)
            {
                // A name with no matching property, or a property whose value is null, throws
                // here. Values are compared by their ToString text, so two values that print alike
                // count as equal.
                string sValue1 = this.GetType().GetProperty(s, flags).GetValue(this, null).ToString();
                string sValue2 = other.GetType().GetProperty(s, flags).GetValue(other, null).ToString();
                if (!(sValue1.Equals(sValue2)))
                    AddConfigurationDiff(xdoc, s, sValue1, sValue2);
            }
        }

        /// <summary>
        /// Called from GetTTxTTvRepresentation in child classes to create the TempTale X / V formatted Crumple XML
        /// </summary>
        /// <param name="xmlCulture">The XML culture.</param>
        protected virtual XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            // This must be set before the DateTimeConvertToDesc calls below, which read it. It
            // stays set after this method returns, so later DateTimeConvertToDesc calls also
            // format with this culture.
            ttxCulture = xmlCulture;
            string userInfo = string.Empty;
            userInfo = Utilities.BytesToString(UserInformation.ToArray(), 0, UserInformation.Count(), Utilities.UserInfoEncodingToEncoding(this.UserInfoCharacterSet));
            // Trailing NUL characters, such as padding in the stored bytes, are dropped before the
            // notes go into ConfigurationNotes. The Substring call spans the whole string.
            if (userInfo.Length > 0)
                userInfo = userInfo.Substring(0, userInfo.Length).TrimEnd('\0');

            // A running monitor has no stop time yet, so MonitorStopped is written empty.
            string sMonitorStopped = (this.CommandByte == State.RUNNING) ? "" : DateTimeConvertToDesc(this.StopTime);
            // With no trip number the Trip attribute carries the serial number instead.
            // PopulateFromTtxTtv then cannot parse it back and leaves TripNumber unchanged.
            string sTripSerialNo = (this.TripNumber == 0) ? this.SerialNumber : this.TripNumber.ToString();


            // The Culture attribute records which culture formatted the dates. DownloadedOn is
            // taken in UTC, while DownloadTimeZone holds the local standard-time name. Type is
            // always written as TempTale4.
            XDocument xdoc = new XDocument(
                new XElement("MonitorData", new XAttribute("Culture", xmlCulture.Name),
                            new XElement("Monitor",
                                new XAttribute("Trip", sTripSerialNo),
                                new XAttribute("Serial", this.SerialNumber),
                                new XAttribute("ResetCount", this.CustomerResets.ToString()),
                                new XAttribute("Type", "TempTale4"),
                                new XElement("MonitorStopped", new XAttribute("V", sMonitorStopped)),
                                new XElement("DownloadedOn", new XAttribute("V", DateTimeConvertToDesc(DateTime.UtcNow))),
                                new XElement("DownloadTimeZone", new XAttribute("V", TimeZone.CurrentTimeZone.StandardName)),
                                new XElement("DownloadedBy", new XAttribute("V", Environment.UserName)),
                                new XElement("DownloadNotes", new XAttribute("V", "")),
                                new XElement("ConfigurationNotes", new XAttribute("V", userInfo)),
                                new XElement("AlarmedState", new XAttribute("V", ""))))
            );

            return xdoc;
        }

        protected CultureInfo ttxCulture;

        internal string DateTimeConvertToDesc(DateTime val)
        {
            // The pattern is the culture's short date followed by a 24-hour time. With no
            // ttxCulture, the pattern comes from the current culture but is formatted with
            // invariant info.
            string format = ((ttxCulture != null) ? ttxCulture.DateTimeFormat : DateTimeFormatInfo.CurrentInfo).ShortDatePattern + " HH:mm:ss";
            return val.ToString(format, (ttxCulture != null) ? (IFormatProvider)ttxCulture : DateTimeFormatInfo.InvariantInfo);
        }
        #region Properties

        public virtual SensorTypeID PrimarySensorTypeID { get; internal set; }

        /// <summary>
        /// Gets or sets the read time. This is the time provided by the device when the first data is read from it.
        /// </summary>
        /// <value>
        /// The read time.
        /// </value>
        public DateTime ReadTime { get; internal set; }

        /// <summary>
        /// Gets the first data point time.
        /// </summary>
        /// <value>
        /// The first data point time.
        /// </value>
        public virtual DateTime FirstDataPointTime
        {
            get
            {
                TimeSpan ts = this.StartTime.Subtract(Utilities.SecondsToDateTime(0));
                // A StartTime equal to SecondsToDateTime(0) counts as unset and is returned as is,
                // without adding the delay. Otherwise the first point is StartUpDelay seconds
                // after start; a delay of 600 puts it ten minutes later.
                if (ts.TotalSeconds == 0)
                {
                    return Utilities.SecondsToDateTime(0);
                }
                else
                    return this.StartTime.AddSeconds(this.StartUpDelay);
            }
        }

        /// <summary>
        /// Dictionary holds the manufacturer specific data in case there is more than what the Temptale has. eg. the inTemp device has an internal probe
        /// alarm that we know for certain has no meaning on the Temptale so we store it in here. Use sparingly.
        /// </summary>
        public Dictionary<Object, object> CustomData { get; private set; }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Populates from an old xml.
        /// </summary>
        /// <param name="xdoc">The XML document for the Temptale device.</param>
        /// <param name="xmlCulture">The XML culture.</param>
        /// <exception cref="System.InvalidProgramException">User information retreived from the file is not valid.</exception>
        internal virtual void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            XElement configRennerex = xdoc.Element("Data").Element("ConfigData").Element("RennerexCfg");
            XElement userConfig = xdoc.Element("Data").Element("ConfigData").Element("UserConfig");
            // Exactly one Sensor with SensorNum 1 must exist anywhere below the root; Single
            // throws otherwise.
            XElement sensor1 = (from e in xdoc.Root.Descendants("Sensor") where e.Element("SensorNum").Value == "1" select e).Single();

            // Factory Config
            SerialNumber = configRennerex.Element("SerialNum").Value;
            CustomerResets = Utilities.ExtractValueOrDefault<UInt16>(configRennerex, "CustRsts", xmlCulture, Convert.ToUInt16);
            // UserInfoCharacterSet must be assigned before the encoding lookup for UserInformation
            // at the end of this method.
            UserInfoCharacterSet = (UserInfoEncoding)Utilities.FindEnumFromXml(configRennerex, "UserInfoCharSet", xmlCulture, typeof(UserInfoEncoding));
            EepromSize = (EepromSize)Utilities.FindEnumFromXml(configRennerex, "SizeOfEEPROM", xmlCulture, typeof(EepromSize));
            PrimarySensorTypeID = (SensorTypeID)Utilities.FindEnumFromXml(configRennerex, "PrimarySensorTypeID", xmlCulture, typeof(SensorTypeID));

            // User Config
            MeasurementInterval = Utilities.ExtractValueOrDefault<UInt32>(userConfig, "Interval", xmlCulture, Convert.ToUInt32);
            StartUpDelay = Utilities.ExtractValueOrDefault<UInt32>(userConfig, "StartDly", xmlCulture, Convert.ToUInt32);
            StopButtonEnable = Utilities.ExtractValueOrDefault<Boolean>(userConfig, "StopKeyEnable", xmlCulture, Convert.ToBoolean);
            StopButtonDelay = Utilities.ExtractValueOrDefault<Boolean>(userConfig, "StopKeyPdDly", xmlCulture, Convert.ToBoolean);
            MultiDrop = Utilities.ExtractValueOrDefault<Boolean>(userConfig, "MultiDrop", xmlCulture, Convert.ToBoolean);
            LcdAlarmNotification = Utilities.ExtractValueOrDefault<Boolean>(userConfig, "LCDAlarm", xmlCulture, Convert.ToBoolean);
            // StartButtonDelay and SoftwareVersion are read from the factory block RennerexCfg,
            // not from UserConfig.
            StartButtonDelay = Utilities.ExtractValueOrDefault<Boolean>(configRennerex, "StartKeyPdDly", xmlCulture, Convert.ToBoolean);
            SoftwareVersion = Utilities.ExtractValueOrDefault<UInt16>(configRennerex, "SoftVer", xmlCulture, Convert.ToUInt16);
            TripNumber = Utilities.ExtractValueOrDefault<UInt32>(userConfig, "TripNum", xmlCulture, Convert.ToUInt32);
            // StartTime is required: a missing or unparseable value throws here.
            StartTime = DateTime.Parse(xdoc.Root.Element("StartTime").Value, xmlCulture);
            StopTime = Utilities.ExtractValueOrDefault<DateTime>(xdoc.Root, "StopTime", xmlCulture, Convert.ToDateTime);

            // User Information
            string userInformation = xdoc.Element("Data").Element("UserInfo").Value;
            Encoding encoding = Utilities.UserInfoEncodingToEncoding(UserInfoCharacterSet);
            UserInformation = encoding.GetBytes(userInformation);
        }

        /// <summary>
        /// Populates from XML.
        /// </summary>
        /// <param name="xdoc">The XML document for the Temptale device.</param>
        /// <param name="xmlCulture">The XML culture.</param>
        /// <exception cref="System.FormatException">User information is too long.</exception>
        /// <exception cref="System.InvalidProgramException">User information retreived from the file is not valid.</exception>
        internal virtual void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            // Each lookup takes the first matching element anywhere in the document. A missing
            // element throws IndexOutOfRangeException.
            SerialNumber = xdoc.Descendants("SerialNumber").ToArray()[0].Value;
            CustomerResets = Convert.ToUInt16(xdoc.Descendants("CustomerResets").ToArray()[0].Value, xmlCulture);
            // The text is the enum name that GetXDocument writes for this property.
            UserInfoCharacterSet = (UserInfoEncoding)Utilities.FindEnum(typeof(UserInfoEncoding), xdoc.Descendants("UserInfoCharEncoding").ToArray()[0].Value);
            EepromSize = (EepromSize)Utilities.FindEnum(typeof(EepromSize), xdoc.Descendants("EepromSize").ToArray()[0].Value);
            PrimarySensorTypeID = (SensorTypeID)Utilities.FindEnum(typeof(SensorTypeID), xdoc.Descendants("PrimarySensorTypeID").ToArray()[0].Value);

            MeasurementInterval = Convert.ToUInt32(xdoc.Descendants("MeasurementInterval").ToArray()[0].Value, xmlCulture);
            StartUpDelay = Convert.ToUInt32(xdoc.Descendants("StartUpDelay").ToArray()[0].Value, xmlCulture);
            // Convert.ToBoolean ignores case, so it accepts the lower-case true/false that
            // XElement writes for bool content.
            StopButtonEnable = Convert.ToBoolean(xdoc.Descendants("StopButtonEnable").ToArray()[0].Value, xmlCulture);
            StopButtonDelay = Convert.ToBoolean(xdoc.Descendants("StopButtonDelay").ToArray()[0].Value, xmlCulture);
            MultiDrop = Convert.ToBoolean(xdoc.Descendants("MultiDrop").ToArray()[0].Value, xmlCulture);
            LcdAlarmNotification = Convert.ToBoolean(xdoc.Descendants("LcdAlarmNotification").ToArray()[0].Value, xmlCulture);
            StartButtonDelay = Convert.ToBoolean(xdoc.Descendants("StartButtonDelay").ToArray()[0].Value, xmlCulture);
            SoftwareVersion = Convert.ToUInt16(xdoc.Descendants("SoftwareVersion").ToArray()[0].Value, xmlCulture);
            TripNumber = Convert.ToUInt32(xdoc.Descendants("TripNumber").ToArray()[0].Value, xmlCulture);
            StartTime = DateTime.Parse(xdoc.Root.Element("StartTime").Value, xmlCulture);
            StopTime = Utilities.ExtractValueOrDefault<DateTime>(xdoc.Root, "StopTime", xmlCulture, Convert.ToDateTime);

            string userInformation = xdoc.Descendants("UserInformation").ToArray()[0].Value;
            // This relies on UserInfoCharacterSet having been assigned above, so the text is
            // re-encoded with the set it was decoded with.
            Encoding encoding = Utilities.UserInfoEncodingToEncoding(UserInfoCharacterSet);
            UserInformation = encoding.GetBytes(userInformation);
        }

        /// <summary>
        /// Populates the content by reading the crumple xml output.
        /// </summary>
        /// <param name="xdoc">monitor file contents returning members like monitor type and serial number.</param>
        /// <param name="xmlCulture"></param>
        /// <exception cref="System.InvalidOperationException">"Provided file is not a valid TempTale X format monitor file.</exception>
        internal virtual void PopulateFromTtx(XDocument xdoc, CultureInfo xmlCulture)
        { PopulateFromTtxTtv(xdoc, xmlCulture); }

        /// <summary>
        /// Populates the content by reading the crumple xml output.
        /// </summary>
        /// <param name="xdoc">monitor file contents returning members like monitor type and serial number.</param>
        /// <param name="xmlCulture"></param>
        internal virtual void PopulateFromTtv(XDocument xdoc, CultureInfo xmlCulture)
        { PopulateFromTtxTtv(xdoc, xmlCulture); }

        internal XDocument GetXmlRepresentation(CultureInfo xmlCulture)
        {
            return GetXDocument(xmlCulture);
        }

        internal virtual XDocument GetTTxTTvRepresentation(CultureInfo xmlCulture)
        {
            return CreateTtxTtv(xmlCulture);
        }
        #endregion

        #region Configuration Compare
        /// <summary>
        /// Diffs the configuration.
        /// </summary>
        /// <param name="other">The other TempTale object.</param>
        /// <returns>
        /// XML document containing the differences between the two TempTale monitors.
        /// </returns>
        public virtual XDocument DiffConfiguration(AbstractTemptale other)
        {
            XDocument xdoc = new XDocument(
                new XDeclaration("1.0", "UTF-8", "yes"),
                    new XElement("DiffConfiguration"));

            //
            // this will be the generic method for comparing all TempTale classes. The assumption made here is that all
            // TempTale classes will have this same core set of properties in the base class, however different TT are successfully
            // able to inherit and support to add additional comparable properties through the use of extra function calls in
            // the derived classes.
            //
            // Therefore the rest of the function will be as generic as possible.
            if (other == null)
            {
                // A null argument yields a document holding only a Comment and no Difference
                // elements.
                xdoc.Root.Add(new XElement("Comment", "Parameter is null"));
                return xdoc;
            }

            // Runtime types must match exactly; a derived instance and its base type are reported
            // as a mismatch without comparing anything.
            if (!(this.GetType() == other.GetType()))
            {
                string passedObject = "Passed object type " + other.GetType().Name + " doesn't match with invoking object type " + this.GetType().Name;
                xdoc.Root.Add(new XElement("Comment", passedObject));
                return xdoc;
            }


            // Each entry must be the exact name of a property. Derived classes add their own
            // properties through further CompareProperties calls.
            List<string> compare = new List<string>(new string[] {"SerialNumber",
                                                                  "CustomerResets",
                                                                  "UserInfoCharacterSet",
                                                                  "EepromSize",
                                                                  "PrimarySensorTypeID",
                                                                  "MeasurementInterval",
                                                                  "StartUpDelay",
                                                                  "StopButtonEnable",
                                                                  "StopButtonDelay",
                                                                  "MultiDrop",
                                                                  "LcdAlarmNotification",
                                                                  "StartButtonDelay",
                                                                  "SoftwareVersion",
                                                                  "TripNumber"
                                                                  });
                CompareProperties(compare, other, xdoc);

            // Special case for user information
            string sValue1 = Utilities.BytesToString(UserInformation.ToArray(), 0, UserInformation.Count(), Utilities.UserInfoEncodingToEncoding(this.UserInfoCharacterSet));
            // User information is compared as decoded text, so the same text stored in ASCII and
            // in UTF-16 counts as equal here. A differing character set is still reported through
            // UserInfoCharacterSet.
            string sValue2 = Utilities.BytesToString(other.UserInformation.ToArray(), 0, other.UserInformation.Count(), Utilities.UserInfoEncodingToEncoding(other.UserInfoCharacterSet));
            // This comparison is ordinal, and trailing NUL characters are not trimmed here, so
            // they count as differences.
            if (!sValue1.ToCharArray().SequenceEqual(sValue2.ToCharArray()))
                AddConfigurationDiff(xdoc, "UserInformation", sValue1, sValue2);

            return xdoc;
        }
        #endregion

        protected List<SensorData> sensorData = new List<SensorData>();
    }
}
