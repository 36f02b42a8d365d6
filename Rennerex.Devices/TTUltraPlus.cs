/*
 * Adds a second sensor to the TTUltra device model by keeping it at index 1 of the inherited
 * sensorData list, next to the primary sensor at index 0. The constructor puts a placeholder
 * there. A download splits the single raw point list between the two sensors, and each XML or TTV
 * load rebuilds index 1 whenever a sensor 2 element is present. Both exports add a sensor 2
 * element after sensor 1 and move alarms 3 and 4 under it. A map of disconnected sensor 2 points
 * is rebuilt on download and read back from TTV files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;


namespace Rennerex.Devices
{
    public class TTUltraPlus : TTUltra, IDualSensorTemptale
    {
        /// <summary>
        /// Maps a V value to its NumberofXPoints count. It is cleared before a TTV load and
        /// replaced as a whole after a download.
        /// </summary>
        private Dictionary<uint, uint> disconnectedSecondaryPoints = new Dictionary<uint, uint>();

        public TTUltraPlus()
            : base()
        {
            // Puts an entry at index 1 so that SecondarySensorData has something to return before
            // any download or load replaces it.
            this.sensorData.Add(new LegacySensorData(DateTime.MinValue, 0, 0));
        }

        public override string MonitorType
        {
            get { return "Temptale Ultra Plus"; }
        }

        public SensorData SecondarySensorData
        {
            get { return this.sensorData[1]; }
        }

        public Dictionary<uint, uint> DisconnectedSecondaryPoints
        {
            // Returns a copy, so changes made by callers never reach the stored map.
            get { return new Dictionary<uint, uint>(this.disconnectedSecondaryPoints); }
        }

        public override List<AbstractMultiAlarm.AlarmID> GetSupportedAlarmIDs()
        {
            // Alarms 3 and 4 belong to sensor 2; both exports move them under the sensor 2
            // element.
            return new List<AbstractMultiAlarm.AlarmID>()
            {
                AbstractMultiAlarm.AlarmID.Alarm1,
                AbstractMultiAlarm.AlarmID.Alarm2,
                AbstractMultiAlarm.AlarmID.Alarm3,
                AbstractMultiAlarm.AlarmID.Alarm4
            };
        }

        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            XDocument doc = base.GetXDocument(xmlCulture);
            // The certificate XML is indexed by sensor, and this takes the sensor 2 entry.
            XElement cert = this.Certificate.GetXElement(xmlCulture)[SensorIndex.Sensor2];

            // The unit is "%RH" for humidity and "F" for every other sensor type.
            XElement sensor = new XElement("Sensor",
                new XAttribute("index", SensorIndex.Sensor2),
                this.SecondarySensorData.GetXElement(),
                cert,
                new XElement("SensorType", this.SecondarySensorTypeID),
                new XElement("SensorUnit", this.SecondarySensorTypeID == SensorTypeID.HUMIDITY ? "%RH" : "F")
            );

            // Placed directly after the first Sensor element under Data, so sensor 2 follows
            // sensor 1.
            doc.Element("Data").Element("Sensor").AddAfterSelf(sensor);

            // Still resolves to sensor 1, because the new element was added after it. A matching
            // alarm is detached and appended straight to the sensor 2 element, not into an Alarms
            // child. If no alarm matches, nothing moves.
            XElement alarm3 = doc.Element("Data").Element("Sensor").Element("Alarms").Elements("Alarm").Where(x => x.Attribute("number").Value == "3").FirstOrDefault();
            if (alarm3 != null)
            {
                alarm3.Remove();
                sensor.Add(alarm3);
            }

            XElement alarm4 = doc.Element("Data").Element("Sensor").Element("Alarms").Elements("Alarm").Where(x => x.Attribute("number").Value == "4").FirstOrDefault();
            if (alarm4 != null)
            {
                alarm4.Remove();
                sensor.Add(alarm4);
            }

            return doc;
        }

        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            XDocument doc = base.CreateTtxTtv(xmlCulture);
            // Overrides the monitor type written by the base export.
            doc.Root.Element("Monitor").Attribute("Type").Value = "TempTaleUltra";
            
            // Add in Sensor 2 info
            if (this.SecondarySensorEnabled)
            {
                XElement sensors = doc.Element("MonitorData").Element("Monitor").Element("Sensors");
                XElement sensor1 = sensors.Element("Sensor");

                // The first point, point count, startup delay and interval come from device-wide
                // properties, so sensor 2 reports the same timing as the device.
                XElement sensor2 = new XElement("Sensor",
                    new XAttribute("Num", "2"),
                    new XAttribute("Type", GetSensorType(this.SecondarySensorTypeID)),
                    new XAttribute("Units", this.SecondarySensorTypeID == SensorTypeID.HUMIDITY ? "Percent" : "Fahrenheit"),
                    new XElement("FirstPointRecorded", new XAttribute("V", DateTimeConvertToDesc(this.FirstDataPointTime))),
                    new XElement("NumberOfPoints", new XAttribute("V", this.NumberOfDataPoints)),
                    new XElement("StartupDelay", new XAttribute("V", this.StartUpDelay)),
                    new XElement("Interval", new XAttribute("V", this.MeasurementInterval)),
                    this.SecondarySensorData.GetTtxTtvDataPoints(),
                    this.SecondarySensorData.GetTtxTtvMarkedPoints()
                );

                // Inserted after the first child node of Sensors, which puts it after sensor 1
                // when sensor 1 is that first node.
                sensors.FirstNode.AddAfterSelf(sensor2);

                // populate Sensor 2 Alarm info
                XElement multiAlarms = new XElement("MultiAlarms",
                    new XAttribute("IdealLow", this.IdealRangeLow.ToString("###.0")),
                    new XAttribute("IdealHigh", this.IdealRangeHigh.ToString("###.0")),
                    new XAttribute("IdealEnable", this.IdealTempRangeEnable.ToString()),
                    new XAttribute("ActEnergy", this.MktActivationEnergy));

                sensor2.Add(multiAlarms);

                // Alarms 3 and 4 are detached from sensor 1's MultiAlarms and appended to sensor
                // 2's, so each alarm appears only once in the file.
                XElement multiAlarm3 = sensor1.Element("MultiAlarms").Elements("MultiAlarm").Where(x => x.Attribute("AlarmNumber").Value == "3").FirstOrDefault();
                if (multiAlarm3 != null)
                {
                    multiAlarm3.Remove();
                    multiAlarms.Add(multiAlarm3);
                }

                XElement multiAlarm4 = sensor1.Element("MultiAlarms").Elements("MultiAlarm").Where(x => x.Attribute("AlarmNumber").Value == "4").FirstOrDefault();
                if (multiAlarm4 != null)
                {
                    multiAlarm4.Remove();
                    multiAlarms.Add(multiAlarm4);
                }
            }
            return doc;
        }

        internal override void DownloadAll(object data)
        {
            // If verification fails, the method returns before any sensor data is touched.
            if (!this.DownloadAllDataVerified(data))
            {
                return;
            }
                
            base.DownloadAll(data);

            // If the metadata says we are using the Secondary sensor, then continue
            // Otherwise, do nothing and return. Even if data is present the metadata is what determines things.
            if (this.SecondarySensorEnabled)
            {
                // Fresh objects are built from the current start time, delay and interval. This
                // way no points from an earlier download are carried into the split.
                SensorData[] secondaryData = new SensorData[2]{
                    new LegacySensorData(this.StartTime, StartUpDelay, MeasurementInterval),
                    new LegacySensorData(this.StartTime, StartUpDelay, MeasurementInterval)
                };

                // After the base download, index 0 holds the raw points of both sensors in one
                // list. For example, 10 points give pointsPerSensor 5, so indexes 0 to 4 go to
                // sensor 1 and 5 to 9 go to sensor 2. With 11 points, integer division still gives
                // 5, and sensor 2 receives the extra point.
                List<ushort> temperatures = ((LegacySensorData)this.sensorData[0]).RawDatapoints;
                int pointsPerSensor = temperatures.Count / 2;
                // Split the points: first half to Sensor1, second half to Sensor2
                for (int i = 0; i < temperatures.Count; i++)
                {
                    int sensorIndex = i < pointsPerSensor ? 0 : 1;
                    ((LegacySensorData)secondaryData[sensorIndex]).AddDatapoint(temperatures[i]);
                }

                // Both entries are replaced, so the unsplit list at index 0 is discarded.
                this.sensorData[0] = secondaryData[0];
                this.sensorData[1] = secondaryData[1];

                // Rebuilt only from the new sensor 2 points; any previous map is dropped.
                List<DataPoint> secondaryPoints = this.SecondarySensorData.GetDataPoints();
                this.disconnectedSecondaryPoints = this.CalculateDisconnectedPoints(secondaryPoints);
            }
        }

        internal override void InitializeForConfiguration()
        {
            base.InitializeForConfiguration();
        }

        internal override void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromOldXml(xdoc, xmlCulture);

            // Old XML marks a sensor with a SensorNum child whose text is "2". The search looks at
            // Sensor elements at any depth.
            XElement sensorElement = xdoc.Root.Descendants("Sensor").FirstOrDefault(e => e.Element("SensorNum").Value == 2.ToString());
            if (sensorElement != null)
            {
                this.SecondarySensorEnabled = true;
                // A new object replaces the placeholder or earlier data before the old XML is read
                // into it.
                this.sensorData[1] = new LegacySensorData(this.StartTime, this.StartUpDelay, this.MeasurementInterval);
                this.SecondarySensorData.PopulateFromOldXml(xdoc, xmlCulture, SensorIndex.Sensor2, this.StartTime, this.StartUpDelay, this.MeasurementInterval);
            }
        }

        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromXml(xdoc, xmlCulture);

            // New XML marks sensor 2 with an index attribute equal to the enum name of
            // SensorIndex.Sensor2. Only Sensor elements directly under the root are searched.
            XElement sensorElement = xdoc.Root.Elements("Sensor").FirstOrDefault(e => e.Attribute("index").Value == SensorIndex.Sensor2.ToString());
            if (sensorElement != null)
            {
                this.SecondarySensorEnabled = true;
                this.sensorData[1] = new LegacySensorData(this.StartTime, this.StartUpDelay, this.MeasurementInterval);
                this.SecondarySensorData.PopulateFromXml(xdoc, xmlCulture, SensorIndex.Sensor2, this.StartTime, this.StartUpDelay, this.MeasurementInterval);

                // A Type attribute takes precedence and is mapped through GetSensorTypeID. Without
                // one, the SensorType child's text is uppercased and read as a SensorTypeID name.
                XAttribute attrType = sensorElement.Attribute("Type");
                if (attrType != null && attrType.Value != null)
                {
                    string type = attrType.Value.ToUpper();
                    this.SecondarySensorTypeID = Devices.Utilities.GetSensorTypeID(type);
                }
                else
                {
                    XElement sensorType = sensorElement.Element("SensorType");
                    string type = sensorType.Value.ToUpper();

                    this.SecondarySensorTypeID = Utilities.FindEnum<SensorTypeID>(type);
                }
            }
        }

        internal override void PopulateFromTtv(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromTtv(xdoc, xmlCulture);

            XElement xmonitor = xdoc.Element("MonitorData").Element("Monitor");
            // In a TTV file, sensor 2 is the Sensor element whose Num attribute is "2".
            XElement xsensor = xmonitor.Element("Sensors").Elements("Sensor").FirstOrDefault(elem => elem.Attribute("Num").Value == "2");

            if (xsensor != null)
            {
                this.SecondarySensorEnabled = true;
                this.sensorData[1] = new LegacySensorData(this.StartTime, this.StartUpDelay, this.MeasurementInterval);
                this.SecondarySensorData.PopulateFromTtxTtv(xdoc, xmlCulture, SensorIndex.Sensor2, this.StartTime, this.StartUpDelay, this.MeasurementInterval);

                XAttribute attrType = xsensor.Attribute("Type");
                string type = attrType.Value.ToUpper();
                this.SecondarySensorTypeID = Devices.Utilities.GetSensorTypeID(type);

                // The map is cleared first, so points from an earlier load don't remain. If there
                // is no DisconnectPoints element, the map stays empty.
                this.disconnectedSecondaryPoints.Clear();
                XElement xdisconnectpoints = xsensor.Element("DisconnectPoints");

                if (xdisconnectpoints != null)
                {
                    // Every nested element is read, and each must carry both V and
                    // NumberofXPoints. When a V value repeats, the later count replaces the
                    // earlier one.
                    foreach (XElement dp in xdisconnectpoints.Descendants())
                    {
                        uint dpv = Convert.ToUInt32(dp.Attribute("V").Value, xmlCulture);
                        uint dpxv = Convert.ToUInt32(dp.Attribute("NumberofXPoints").Value, xmlCulture);
                        disconnectedSecondaryPoints[dpv] = dpxv;
                    }
                }

                XElement xalarms = xsensor.Element("MultiAlarms");

                // Each MultiAlarm under sensor 2 is handed to ProcessTTvMultiAlarm with the same
                // culture.
                foreach (XElement dp in xalarms.Elements("MultiAlarm"))
                {
                    this.ProcessTTvMultiAlarm(dp, xmlCulture);
                }
            }
        }
    }
}
