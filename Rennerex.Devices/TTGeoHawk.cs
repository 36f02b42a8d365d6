using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    /// <summary>
    /// The TempTale GeoHawk logger. It answers AT commands on its serial port (identity and trip status) and keeps its
    /// configuration (protobuf modes) and its temperature records on its data drive; nothing is read as a memory image.
    /// </summary>
    public class TTGeoHawk : SingleSensorTemptale
    {
        #region Constants
        /// <summary>
        /// Bytes of one temperature record on the data drive: the time in seconds since 1/1/70, then the reading
        /// in the two-byte setpoint form of the other loggers, both little-endian.
        /// </summary>
        public const int BYTES_PER_POINT = 6;
        #endregion

        #region Fields
        /// <summary>
        /// Set only from the "number of points" status line and zeroed by
        /// InitializeForConfiguration. DownloadAll reads no more records than this.
        /// </summary>
        private ushort numberOfDataPoints;
        /// <summary>
        /// Stays UNKNOWN until a "monitor state" line names a State that is defined.
        /// </summary>
        private State commandByte = State.UNKNOWN;
        #endregion

        public TTGeoHawk()
        {
            EepromSize = EepromSize.UNKNOWN;
            // Empty rather than null, so UserInformation enumerates as empty before any
            // configuration.
            UserInformation = new byte[0];
            // The sensor slot holds an empty set until DownloadAll replaces it.
            sensorData[0] = new BasicSensorData();
        }

        #region TTGeoHawk properties

        /// <summary>
        /// The file name of the radio profile that the configuration was read with or is written with.
        /// </summary>
        public string RadioProfile { get; set; }

        public string IMEI { get; internal set; }

        public string FirmwareVersionString { get; internal set; }

        public string HardwareVersionString { get; internal set; }

        #endregion

        #region AbstractTemptale overrides

        public override string MonitorType
        {
            get { return "Temptale Geo Hawk"; }
        }

        public override ushort ProductId
        {
            get { return 0; }
        }

        /// <summary>
        /// The numeric firmware version, when the version text the logger gives is a number.
        /// </summary>
        public override ushort FirmwareVersion
        {
            get
            {
                ushort version;
                // Text that is null, has a fraction such as "1.2", or exceeds 65535 gives 0.
                return ushort.TryParse(FirmwareVersionString, NumberStyles.Integer, CultureInfo.InvariantCulture, out version) ? version : (ushort)0;
            }
        }

        public override string SerialNumber { get; internal set; }

        public override ushort CustomerResets { get; internal set; }

        public override UserInfoEncoding UserInfoCharacterSet { get; set; }

        public override EepromSize EepromSize { get; internal set; }

        public override ushort NumberOfDataPoints
        {
            get { return numberOfDataPoints; }
        }

        public override State CommandByte
        {
            get { return commandByte; }
        }

        public override uint MeasurementInterval { get; set; }

        public override uint StartUpDelay { get; set; }

        public override bool StopButtonEnable { get; internal set; }

        public override bool StopButtonDelay { get; set; }

        public override bool MultiDrop { get; internal set; }

        public override bool LcdAlarmNotification { get; set; }

        public override bool StartButtonDelay { get; set; }

        public override ushort SoftwareVersion { get; set; }

        public override uint TripNumber { get; set; }

        public override DateTime StartTime { get; protected set; }

        public override DateTime StopTime { get; protected set; }

        public override IEnumerable<byte> UserInformation { get; set; }

        /// <summary>
        /// The configuration of the GeoHawk is read from its protobuf modes through its radio profile, not from a memory image.
        /// </summary>
        internal override void SetConfiguration(object data)
        {
        }

        internal override void InitializeForConfiguration()
        {
            numberOfDataPoints = 0;
        }

        /// <summary>
        /// Reads the temperature records of the data drive, <see cref="BYTES_PER_POINT"/> bytes a point, up to the number of points of the status.
        /// </summary>
        internal override void DownloadAll(object data)
        {
            byte[] response = (byte[])data;
            BasicSensorData temperatures = new BasicSensorData();
            // Bounded both by the status count and by the whole records present, so a trailing
            // partial record is ignored. For example, 20 bytes with 5 points in the status give 3
            // points. A count of 0, before any status or after InitializeForConfiguration, gives
            // none.
            int count = Math.Min((int)NumberOfDataPoints, response.Length / BYTES_PER_POINT);
            for (int i = 0; i < count; i++)
            {
                int nStart = i * BYTES_PER_POINT;
                // BitConverter follows the machine byte order, so this matches the little-endian
                // records only on little-endian hosts.
                uint seconds = BitConverter.ToUInt32(response, nStart);
                ushort raw = BitConverter.ToUInt16(response, nStart + 4);
                // Bits 15 and 14 of the reading are the mark and disconnect flags. The whole word,
                // flags included, still goes to BytesToSetpoint, high byte first.
                temperatures.AddDataPoint(new DataPoint
                {
                    Time = Utilities.SecondsToDateTime(seconds),
                    Data = Utilities.BytesToSetpoint((byte)(raw >> 8), (byte)raw),
                    IsMarked = (raw & 0x8000) != 0,
                    IsDisconnected = (raw & 0x4000) != 0
                });
            }
            // Replaces the previous set wholesale rather than appending to it.
            sensorData[0] = temperatures;
        }

        /// <summary>
        /// Takes the trip status that the logger answers to AT+TRIPDATA: one "name: value" a line, times in seconds since 1/1/70,
        /// the last line giving the monitor state by name or number.
        /// </summary>
        internal void ProcessStatus(IEnumerable<string> tripData)
        {
            // Lines are taken in order, so a name given twice keeps its last value.
            foreach (string line in tripData)
            {
                int separator = line.IndexOf(':');
                // Lines without a colon, such as blank lines, are skipped.
                if (separator < 0)
                    continue;

                // Split at the first colon only, so a value may itself contain colons. The name is
                // matched case-insensitively, and unknown names are ignored.
                string name = line.Substring(0, separator).Trim().ToLowerInvariant();
                string value = line.Substring(separator + 1).Trim();
                switch (name)
                {
                    case "trip number":
                        // The Convert calls throw on text that is not a whole number or does not
                        // fit the target type, which abandons the remaining lines.
                        TripNumber = Convert.ToUInt32(value, CultureInfo.InvariantCulture);
                        break;
                    case "resets":
                        CustomerResets = Convert.ToUInt16(value, CultureInfo.InvariantCulture);
                        break;
                    case "start time":
                        StartTime = Utilities.SecondsToDateTime(Convert.ToUInt32(value, CultureInfo.InvariantCulture));
                        break;
                    case "stop time":
                        StopTime = Utilities.SecondsToDateTime(Convert.ToUInt32(value, CultureInfo.InvariantCulture));
                        break;
                    case "measurement interval":
                        MeasurementInterval = Convert.ToUInt32(value, CultureInfo.InvariantCulture);
                        break;
                    case "startup delay":
                        StartUpDelay = Convert.ToUInt32(value, CultureInfo.InvariantCulture);
                        break;
                    case "number of points":
                        numberOfDataPoints = Convert.ToUInt16(value, CultureInfo.InvariantCulture);
                        break;
                    case "monitor state":
                        State state;
                        // TryParse accepts a name or any number, so IsDefined rejects numbers
                        // outside State. Either failure gives UNKNOWN.
                        commandByte = Enum.TryParse(value, true, out state) && Enum.IsDefined(typeof(State), state) ? state : State.UNKNOWN;
                        break;
                }
            }
        }

        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            XDocument doc = base.CreateTtxTtv(xmlCulture);
            XElement monitor = doc.Element("MonitorData").Element("Monitor");
            // Requires the base document to have MonitorData/Monitor with a Type attribute, whose
            // value is overwritten here.
            monitor.Attribute("Type").Value = "TempTaleGeoHawk";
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
                        PrimarySensorData.GetTtxTtvMarkedPoints())));
            return doc;
        }

        #endregion
    }
}
