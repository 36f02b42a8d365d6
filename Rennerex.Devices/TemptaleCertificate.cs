/*
 * Keeps calibration certificate data per sensor in a dictionary keyed by SensorIndex. An entry is
 * created the first time any setter touches a sensor. Three loaders fill it through the internal
 * setters: PopulateFromXml reads the layout that GetXElement writes, PopulateFromTtv reads a
 * verification document, and PopulateFromOldXml reads an older single-TestData layout. Each array
 * setter requires the incoming array to be as long as the array the entry already holds, so a
 * fresh CertificateData's own array sizes fix how many setpoints a sensor carries. GetXElement and
 * PopulateFromXml round-trip dates as culture-formatted text, so both sides need the same culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using System.Xml.Linq;
using System.Threading;


namespace Rennerex.Devices
{
    /// <summary>
    /// Encapsulates TemptaleCertificate data for all the device's sensors.
    /// </summary>
    public class TemptaleCertificate
    {
        /// <summary>
        /// Stores monitor setpoints in certificate.
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="monitorSetpoints">Monitor setpoints</param>
        internal void SetMonitorSetpoints(SensorIndex i, float[] monitorSetpoints)
        {
            // Creating the entry on first touch lets the setters run in any order. The length
            // check below then compares against the fresh entry's starting array. If the check
            // throws, the newly created entry stays in the dictionary.
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // The expected length comes from whatever MonitorSetpoints the entry holds now, not
            // from a constant. After the first successful call it is the length of the array
            // stored last.
            int numPoints = sensorCertificate[i].MonitorSetpoints.Count();
            if (monitorSetpoints.Length != numPoints)
            {
                // The message is built from a resource pattern, the field's description and the
                // expected count, so the caller sees which array was rejected and what length it
                // needed.
                throw new ArgumentException(String.Format(Properties.Resources.ArrayLengthException, Properties.Resources.MonitorSetpointsDesc, numPoints));
            }
            sensorCertificate[i].MonitorSetpoints = monitorSetpoints;
        }

        /// <summary>
        /// Stores NIST setpoints in certificate.
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="nistSetpoints">NIST setpoints</param>
        internal void SetNistSetpoints(SensorIndex i, float[] nistSetpoints)
        {
            // Same lazy creation as the other setters. All the per-sensor setters rely on it, so
            // PopulateFromXml can call them in its own fixed order.
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // NIST setpoints are checked against their own stored length, independently of the
            // monitor setpoints. GetXElement later indexes this array by the monitor setpoint
            // position, so the two must agree in practice.
            int numPoints = sensorCertificate[i].NistSetpoints.Count();
            if (nistSetpoints.Length != numPoints)
            {
                throw new ArgumentException(String.Format(Properties.Resources.ArrayLengthException, Properties.Resources.NistSetpointsDesc, numPoints));
            }
            sensorCertificate[i].NistSetpoints = nistSetpoints;
        }

        /// <summary>
        /// Stores monitor tolerances in certificate
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="monitorTolerances">Monitor tolerances</param>
        internal void SetMonitorTolerances(SensorIndex i, float[] monitorTolerances)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // Monitor tolerances are written out as ResultTolerance by GetXElement and read back
            // from that element name, so the naming differs from this setter.
            int numPoints = sensorCertificate[i].MonitorTolerances.Count();
            if (monitorTolerances.Length != numPoints)
            {
                throw new ArgumentException(String.Format(Properties.Resources.ArrayLengthException, Properties.Resources.MonitorTolerancesDesc, numPoints));
            }
            sensorCertificate[i].MonitorTolerances = monitorTolerances;
        }

        /// <summary>
        /// Stores standard tolerances in certificate
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="standardTolerances">Standard tolerances</param>
        internal void SetStandardTolerances(SensorIndex i, float[] standardTolerances)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // Standard tolerances follow the same length rule. PopulateFromTtv and
            // PopulateFromOldXml always pass exactly three values here.
            int numPoints = sensorCertificate[i].StandardTolerances.Count();
            if (standardTolerances.Length != numPoints)
            {
                throw new ArgumentException(String.Format(Properties.Resources.ArrayLengthException, Properties.Resources.StandardTolerancesDesc, numPoints));
            }
            sensorCertificate[i].StandardTolerances = standardTolerances;
        }

        /// <summary>
        /// Stores setpoint times in certificate
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="setpointTimes">Setpoint times</param>
        internal void SetSetpointTimes(SensorIndex i, DateTime[] setpointTimes)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // Setpoint times are DateTime rather than float, but the same rule applies.
            // PopulateFromTtv never calls this setter, so after a TTV load the times keep whatever
            // the entry held before.
            int numPoints = sensorCertificate[i].SetpointTimes.Count();
            if (setpointTimes.Length != numPoints)
            {
                throw new ArgumentException(String.Format(Properties.Resources.ArrayLengthException, Properties.Resources.SetpointTimesDesc, numPoints));
            }
            sensorCertificate[i].SetpointTimes = setpointTimes;
        }

        /// <summary>
        /// Stores NIST filename in certificate
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="sFileName">NIST data filename</param>
        internal void SetNistDataFileName(SensorIndex i, String sFileName)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // Unlike the name setters, this value is stored without trimming, so a null file name
            // is accepted and kept as null.
            sensorCertificate[i].NistDataFileName = sFileName;
        }

        /// <summary>
        /// Stores tester name in certificate. Leading/trailing whitespace is trimmed.
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="sName">Tester name</param>
        internal void SetTesterName(SensorIndex i, String sName)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // Trim is called directly on the argument, so a null name throws
            // NullReferenceException. PopulateFromOldXml guards against this by substituting an
            // empty string.
            sensorCertificate[i].TesterName = sName.Trim();
        }

        /// <summary>
        /// Stores date/time of test in certificate
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="dt">Test date and time</param>
        internal void SetTestDateTime(SensorIndex i, DateTime dt)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // The value is stored as given, with no conversion of its DateTimeKind.
            sensorCertificate[i].TestDateTime = dt;
        }

        /// <summary>
        /// Stores chamber station number in certificate
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="number">Chamber station number</param>
        internal void SetChamberStationNumber(SensorIndex i, byte number)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // A byte limits the station number to 0..255. Callers that parse text with
            // Convert.ToByte throw OverflowException above that range.
            sensorCertificate[i].ChamberStationNumber = number;
        }

        /// <summary>
        /// Stores chamber serial number in certificate
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="serial">Chamber serial number</param>
        internal void SetChamberSerialNumber(SensorIndex i, String serial)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // Trimmed like the tester name, so null input throws here as well.
            sensorCertificate[i].ChamberSerialNumber = serial.Trim();
        }

        /// <summary>
        /// Stores logger name in certificate
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="name">Logger name</param>
        internal void SetLoggerName(SensorIndex i, String name)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // Trimmed, so a name read with surrounding spaces from a split string is stored
            // without them.
            sensorCertificate[i].LoggerName = name.Trim();
        }

        /// <summary>
        /// Stores pass/fail status in certificate
        /// </summary>
        /// <param name="i">Sensor index</param>
        /// <param name="passed">Pass/fail status</param>
        internal void SetPassed(SensorIndex i, bool passed)
        {
            if (!sensorCertificate.ContainsKey(i)) { sensorCertificate[i] = new CertificateData(); }
            // Overwrites any earlier status. PopulateFromOldXml relies on this when it sets
            // Sensor2 from the same PassTest element.
            sensorCertificate[i].Passed = passed;
        }

        /// <summary>
        /// Clears the saved certificate for the given sensor index
        /// </summary>
        internal bool ClearCertificate(SensorIndex i)
        {
            // The result reports only whether the index is a defined enum value. A defined sensor
            // with no stored entry still returns true, because Dictionary.Remove on a missing key
            // simply does nothing here. Integer casts outside the enum return false.
            if (Enum.IsDefined(typeof(SensorIndex), i))
            {
                sensorCertificate.Remove(i);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes stored certificate data out as XElement objects for serialization
        /// </summary>
        /// <returns>XElement containing certificate data, per sensor index</returns>
        internal Dictionary<SensorIndex, XElement> GetXElement(CultureInfo xmlCulture)
        {
            // The result holds one element for every SensorIndex value, whether or not that sensor
            // has data.
            Dictionary<SensorIndex, XElement> xElementByIndex = new Dictionary<SensorIndex, XElement>();

            foreach (SensorIndex i in Enum.GetValues(typeof(SensorIndex)))
            {
                // A null here means no setter has run for the sensor, or its entry was cleared.
                CertificateData data = GetCertificateData(i);
                // The index attribute is the enum name produced by ToString, which is the same
                // text PopulateFromXml compares against when it reads the element back.
                XElement xmlRange = new XElement("TestResults",
                        new XAttribute("index", i));
                // Sensors without data keep only the index attribute and no child nodes.
                // PopulateFromXml uses exactly that to skip them.
                if (data != null)
                {
                    // Create XML for each setpoint, store setpoint data in child elements
                    xmlRange.Add(
                        new XElement("Passed", data.Passed),
                        new XElement("TesterName", data.TesterName),
                        new XElement("TestTime", data.TestDateTime.ToString(xmlCulture)),
                        new XElement("NistDataFileName", data.NistDataFileName),
                        new XElement("ChamberStationNumber", data.ChamberStationNumber),
                        new XElement("ChamberSerialNumber", data.ChamberSerialNumber),
                        new XElement("LoggerName", data.LoggerName)
                        );
                    // Counts positions from zero. The number attribute adds one, so the first
                    // TestSetpoint is written as number 1.
                    int count = 0;
                    // MonitorSetpoints drives the loop, and the other four arrays are read at the
                    // same position with ElementAt. If any of them is shorter, ElementAt throws
                    // ArgumentOutOfRangeException partway through building the element.
                    foreach (float setpoint in data.MonitorSetpoints)
                    {
                        xmlRange.Add(
                            new XElement("TestSetpoint",
                                new XAttribute("number", count + 1),
                                new XElement("MonitorSetpoint", setpoint),
                                new XElement("NistSetpoint", data.NistSetpoints.ElementAt(count)),
                                new XElement("StandardTolerance", data.StandardTolerances.ElementAt(count)),
                                new XElement("ResultTolerance", data.MonitorTolerances.ElementAt(count)),
                                new XElement("SetpointTime", data.SetpointTimes.ElementAt(count).ToString(xmlCulture))));

                        // Advances the shared position used for the attribute and for every
                        // parallel array.
                        count++;
                    }
                }
                // Added unconditionally, so empty sensors still appear in the output.
                xElementByIndex[i] = xmlRange;
            }
            return xElementByIndex;
        }

        /// <summary>
        /// Fills stored certificate data using values
        /// from an XDocument-serialized TemptaleCertificate object.
        /// </summary>
        /// <param name="xdoc">Serialized TemptaleCertificate</param>
        internal void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            // Indexes absent from the document are left untouched, so data already stored for them
            // survives the load.
            foreach (SensorIndex index in Enum.GetValues(typeof(SensorIndex)))
            {
                // SingleOrDefault throws if two TestResults elements carry the same index. A
                // TestResults element without an index attribute makes Attribute return null, and
                // reading Value then throws.
                XElement xmlResults = xdoc.Descendants("TestResults").SingleOrDefault(e => e.Attribute("index").Value == index.ToString());
                // An element with no child nodes is how GetXElement writes a sensor without data.
                // Skipping it avoids creating an empty entry through the setters.
                if (xmlResults != null && xmlResults.DescendantNodes().Count() > 0)
                {
                    // Scalars are set first. If a later element is missing or a value fails to
                    // parse, the scalars already stored for this sensor stay in place.
                    SetPassed(index, Convert.ToBoolean(xmlResults.Element("Passed").Value, xmlCulture));
                    SetTesterName(index, xmlResults.Element("TesterName").Value);
                    SetTestDateTime(index, DateTime.Parse(xmlResults.Element("TestTime").Value, xmlCulture));
                    SetNistDataFileName(index, xmlResults.Element("NistDataFileName").Value);
                    SetChamberStationNumber(index, Convert.ToByte(xmlResults.Element("ChamberStationNumber").Value, xmlCulture));
                    SetChamberSerialNumber(index, xmlResults.Element("ChamberSerialNumber").Value);
                    SetLoggerName(index, xmlResults.Element("LoggerName").Value);
                    // The five lists are filled side by side, one value each per TestSetpoint, so
                    // they always end with equal counts.
                    List<float> monitorSetpoints = new List<float>();
                    List<float> nistSetpoints = new List<float>();
                    List<float> standardTolerances = new List<float>();
                    List<float> monitorTolerances = new List<float>();
                    List<DateTime> setpointTimes = new List<DateTime>();
                    // Elements are taken in document order and their number attribute is ignored.
                    // Reordering TestSetpoint elements in the file reorders the stored arrays.
                    foreach (XElement e in xmlResults.Elements("TestSetpoint"))
                    {
                        // Numbers are parsed with xmlCulture, so the decimal separator in the file
                        // must match that culture.
                        monitorSetpoints.Add(Convert.ToSingle(e.Element("MonitorSetpoint").Value, xmlCulture));
                        nistSetpoints.Add(Convert.ToSingle(e.Element("NistSetpoint").Value, xmlCulture));
                        standardTolerances.Add(Convert.ToSingle(e.Element("StandardTolerance").Value, xmlCulture));
                        monitorTolerances.Add(Convert.ToSingle(e.Element("ResultTolerance").Value, xmlCulture));
                        setpointTimes.Add(DateTime.Parse(e.Element("SetpointTime").Value, xmlCulture));
                    }
                    // Each array must match the length the entry already holds. With a different
                    // number of TestSetpoint elements, the first of these setters throws, leaving
                    // the scalars updated but the arrays unchanged.
                    SetMonitorSetpoints(index, monitorSetpoints.ToArray());
                    SetNistSetpoints(index, nistSetpoints.ToArray());
                    SetStandardTolerances(index, standardTolerances.ToArray());
                    SetMonitorTolerances(index, monitorTolerances.ToArray());
                    SetSetpointTimes(index, setpointTimes.ToArray());
                }
            }
        }

        /// <summary>
        /// Fills stored certificate data using values from an XDocument representing a
        /// TemptaleVerification object.
        /// </summary>
        /// <param name="xdoc">Serialized TtvVerification object</param>
        /// <param name="xmlCulture">Culture/Language of XML</param>
        internal void PopulateFromTtv(XDocument xdoc, CultureInfo xmlCulture)
        {
            // 1.0.0.5 TTV verification files are not backwards-compatible with
            //  older TemptaleCertificate structure. Read this data from the 
            //  verification file instead of the certificate file.
            XElement xmlMonitor = xdoc.Root.Element("Monitor").Element("MonitorCertification");
            // Without a Sensors element nothing is changed. Any Sensor element that is present,
            // however, must carry every attribute and child read below, or a
            // NullReferenceException results.
            if (xmlMonitor.Element("Sensors") != null)
            {
                foreach (XElement xmlSensor in xmlMonitor.Element("Sensors").Elements("Sensor"))
                {
                    // Parsing to int and back normalises the text before the enum lookup, for
                    // example "01" becomes "1".
                    int sensorNumber = Convert.ToInt32(xmlSensor.Attribute("number").Value, xmlCulture);
                    SensorIndex i = (SensorIndex)Utilities.FindEnum(typeof(SensorIndex), sensorNumber.ToString());
                    SetTesterName(i, xmlSensor.Attribute("TesterName").Value);
                    DateTime testDateTime;
                    // An unparsable DateValidated falls back to the value
                    // Utilities.SecondsToDateTime gives for zero, rather than throwing.
                    if (!DateTime.TryParse(xmlSensor.Attribute("DateValidated").Value, xmlCulture, DateTimeStyles.None, out testDateTime))
                    {
                        testDateTime = Utilities.SecondsToDateTime(0);
                    }
                    SetTestDateTime(i, testDateTime);
                    string nistDataName = xmlSensor.Attribute("NistDataName").Value;
                    List<string> nistData = new List<string>();
                    // The chamber number is taken as the second piece of this split, so the name
                    // needs some text before "T Chamber#". For example, "Cal T Chamber#4
                    // Logger#AB12 Probe# 77" splits into "Cal ", "4 " and "#AB12 Probe# 77",
                    // giving "4". If the name starts with the marker, s[1] is the text after
                    // "Logger" instead.
                    string[] s = nistDataName.Split(new string[] { "T Chamber#", "Logger" }, StringSplitOptions.RemoveEmptyEntries);
                    nistData.Add(s[1].Trim());
                    // Old TemptaleCertificate format doesn't have a 'space' between Chamber# and x,
                    //  so read just the first numerical block.
                    nistData[0] = System.Text.RegularExpressions.Regex.Match(nistData[0], @"\b\d+\b").Value;
                    // Recent examples have been "Logger#" and "Probe#"; no space for Logger,
                    //  has a space in Probe
                    if (nistDataName.Contains("Logger#") && nistDataName.Contains("Probe#"))
                    {
                        // With the example "Cal T Chamber#4 Logger#AB12 Probe# 77", this gives
                        // "Cal T Chamber#4 ", "AB12 " and " 77". So s[1] is the logger and s[2] is
                        // the text after the probe marker.
                        s = nistDataName.Split(new string[] { "Logger#", "Probe#" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        // For the other layout, the text between "Logger Name:" and "Probe"
                        // becomes the logger and the text after "Probe" the third value. Fewer
                        // than three pieces makes the indexing below throw
                        // IndexOutOfRangeException.
                        s = nistDataName.Split(new string[] { "Logger Name:", "Probe" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    nistData.Add(s[1].Trim());
                    // The third piece is the text after the probe marker. It is stored below as
                    // the chamber serial number.
                    nistData.Add(s[2].Trim());

                    // The order of the list is fixed: [0] station, [1] logger, [2] serial. The
                    // example yields station 4, logger AB12 and serial 77.
                    SetChamberStationNumber(i, Convert.ToByte(nistData[0], xmlCulture));
                    SetLoggerName(i, nistData[1]);
                    SetChamberSerialNumber(i, nistData[2]);

                    SetPassed(i, Convert.ToBoolean(xmlSensor.Attribute("Passed").Value, xmlCulture));
                    XElement xmlStandardReading = xmlSensor.Element("StandardReading");
                    // Exactly three NIST points are built, so this only succeeds if the entry's
                    // stored NIST array also has length 3.
                    SetNistSetpoints(i, new float[] {Convert.ToSingle(xmlStandardReading.Attribute("Point1").Value, xmlCulture),
                            Convert.ToSingle(xmlStandardReading.Attribute("Point2").Value, xmlCulture),
                            Convert.ToSingle(xmlStandardReading.Attribute("Point3").Value, xmlCulture)});

                    XElement xmlTolerance = xmlSensor.Element("Tolerance");
                    SetStandardTolerances(i, new float[] {Convert.ToSingle(xmlTolerance.Attribute("Point1").Value, xmlCulture),
                            Convert.ToSingle(xmlTolerance.Attribute("Point2").Value, xmlCulture),
                            Convert.ToSingle(xmlTolerance.Attribute("Point3").Value, xmlCulture)});

                    // Points that never appear in a TestResult stay at 0.
                    float[] monitorReadings = new float[3];
                    float[] monitorVariances = new float[3];
                    foreach (XElement xmlReading in xmlSensor.Elements("TestResult"))
                    {
                        int point = Convert.ToInt32(xmlReading.Attribute("Point").Value, xmlCulture);
                        float x = Convert.ToSingle(xmlReading.Attribute("Reading").Value, xmlCulture);
                        float y = Convert.ToSingle(xmlReading.Attribute("Variance").Value, xmlCulture);
                        // Point is 1-based. A value of 2 fills slot 1, and a value outside 1..3
                        // throws IndexOutOfRangeException. If a point appears twice, the later
                        // reading wins.
                        monitorReadings[point - 1] = x;
                        monitorVariances[point - 1] = y;
                    }
                    // The readings go into the monitor setpoints and the variances into the
                    // monitor tolerances. This load never sets NistDataFileName or SetpointTimes.
                    SetMonitorSetpoints(i, monitorReadings);
                    SetMonitorTolerances(i, monitorVariances);
                }
            }
        }

        /// <summary>
        /// Fills stored certificate data using values from an XDocument representing a
        /// Temptale2Point0.TemptaleCertificate.
        /// </summary>
        /// <param name="xdoc">Serialized Temptale2Point0.TemptaleCertificate</param>
        /// <param name="xmlCulture">Culture/language of XML</param>
        internal void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            // Only the Sensor1 and, optionally, Sensor2 entries are written by this loader. Other
            // sensors are left as they are.
            IEnumerable<XElement> xmlverifyData = xdoc.Root.Descendants("TestData");

            if (xmlverifyData.Count() > 0)
            {
                // Single throws if more than one TestData element exists, even though the guard
                // above only checks that there is at least one.
                XElement xmlData = xdoc.Root.Descendants("TestData").Single();
                // Older files keep the fields either directly under TestData or under a Sensor1
                // child. The child is used when present.
                if (xmlData.Element("Sensor1") != null) { xmlData = xmlData.Element("Sensor1"); }
                // A missing tester name comes back as null and is turned into an empty string, so
                // the trimming setter does not throw.
                SetTesterName(SensorIndex.Sensor1, Utilities.ExtractValueOrDefault<String>(xmlData, "TesterName", xmlCulture, Convert.ToString) ?? "");

                DateTime testDate = Utilities.ExtractValueOrDefault<DateTime>(xmlData, "TestDateTime", xmlCulture, Convert.ToDateTime);
                // An unset DateTime is treated as "not found". A genuine stored value equal to
                // DateTime's default would also trigger the fallback.
                if (testDate == default(DateTime))
                {
                    testDate = Utilities.ExtractValueOrDefault<DateTime>(xmlData, "TestDate", xmlCulture, Convert.ToDateTime);
                    DateTime testTime = Utilities.ExtractValueOrDefault<DateTime>(xmlData, "TestTime", xmlCulture, Convert.ToDateTime);
                    // Only the hour, minute and second of TestTime are added. For example,
                    // TestTime 14:05:30 adds 14 h 5 m 30 s to TestDate, and any time part TestDate
                    // already carries is added to rather than replaced.
                    testDate = testDate.AddHours(testTime.Hour).AddMinutes(testTime.Minute).AddSeconds(testTime.Second);
                }

                // The lowercase "Filename" spelling is tried first, then the "FileName" one. If
                // both are absent, null is stored, which this setter accepts.
                String nistDataFileName = Utilities.ExtractValueOrDefault<string>(xmlData, "NistDataFilename", xmlCulture, Convert.ToString);
                if (nistDataFileName == null)
                {
                    nistDataFileName = Utilities.ExtractValueOrDefault<string>(xmlData, "NistDataFileName", xmlCulture, Convert.ToString);
                }
                SetNistDataFileName(SensorIndex.Sensor1, nistDataFileName);

                SetTestDateTime(SensorIndex.Sensor1, testDate);
                // These three-value arrays require each target array in the entry to have length
                // 3, or the setters throw.
                SetNistSetpoints(SensorIndex.Sensor1, new float[]{ Utilities.ExtractValueOrDefault<float>(xmlData, "NistSetPt1", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "NistSetPt2", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "NistSetPt3", xmlCulture, Convert.ToSingle)
                            });
                SetStandardTolerances(SensorIndex.Sensor1, new float[]{ Utilities.ExtractValueOrDefault<float>(xmlData, "StandardTol1", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "StandardTol2", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "StandardTol3", xmlCulture, Convert.ToSingle)
                            });
                // Each setpoint time is looked up under two alternative element names, covering
                // both spellings found in older files.
                SetSetpointTimes(SensorIndex.Sensor1, new DateTime[]{ Utilities.ExtractValueOrDefaultFromMultiple<DateTime>(xmlData, new String[] { "SetPtTimes1", "SetPt1Sample" }, xmlCulture, Convert.ToDateTime),
                            Utilities.ExtractValueOrDefaultFromMultiple<DateTime>(xmlData, new String[] { "SetPtTimes2", "SetPt2Sample" }, xmlCulture, Convert.ToDateTime),
                            Utilities.ExtractValueOrDefaultFromMultiple<DateTime>(xmlData, new String[] { "SetPtTimes3", "SetPt3Sample" }, xmlCulture, Convert.ToDateTime)
                            });
                SetMonitorSetpoints(SensorIndex.Sensor1, new float[]{ Utilities.ExtractValueOrDefault<float>(xmlData, "MonitorSetPt1", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "MonitorSetPt2", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "MonitorSetPt3", xmlCulture, Convert.ToSingle)
                            });
                // Result tolerances likewise accept either the "ResultsTol" or the "ResultTol"
                // spelling for each of the three points.
                SetMonitorTolerances(SensorIndex.Sensor1, new float[]{ Utilities.ExtractValueOrDefaultFromMultiple<float>(xmlData, new String[] { "ResultsTol1", "ResultTol1" }, xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefaultFromMultiple<float>(xmlData, new String[] { "ResultsTol2", "ResultTol2" }, xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefaultFromMultiple<float>(xmlData, new String[] { "ResultsTol3", "ResultTol3" }, xmlCulture, Convert.ToSingle)
                            });

                // The station number is parsed as a byte, so the file's value must fit 0..255.
                SetChamberStationNumber(SensorIndex.Sensor1, Utilities.ExtractValueOrDefault<byte>(xmlData, "TestStationNumber", xmlCulture, Convert.ToByte));
                String serial = Utilities.ExtractValueOrDefault<String>(xmlData, "TestSerialNo", xmlCulture, Convert.ToString);
                // A missing serial or logger name becomes an empty string before the trimming
                // setters, which would throw on null.
                SetChamberSerialNumber(SensorIndex.Sensor1, serial ?? "");

                String logger = Utilities.ExtractValueOrDefault<String>(xmlData, "LoggerName", xmlCulture, Convert.ToString);
                SetLoggerName(SensorIndex.Sensor1, logger ?? "");

                // A missing PassTest element yields the extractor's default for bool.
                SetPassed(SensorIndex.Sensor1, Utilities.ExtractValueOrDefault<bool>(xmlData, "PassTest", xmlCulture, Convert.ToBoolean));

                // The presence of the first "_2" monitor setpoint is the only signal that the file
                // holds a second sensor.
                if (xmlData.Element("MonitorSetPt1_2") != null)
                {

                    // SensorIndex.Sensor2 values are copies of SensorIndex.Sensor1
                    //  values unless otherwise mentioned
                    CertificateData c = GetCertificateData(SensorIndex.Sensor1);
                    // Sensor1's entry is certain to exist here because the setters above created
                    // it. Station number, serial and logger name are not copied, so Sensor2 keeps
                    // whatever it held or started with.
                    SetTesterName(SensorIndex.Sensor2, c.TesterName);
                    SetTestDateTime(SensorIndex.Sensor2, c.TestDateTime);
                    SetNistDataFileName(SensorIndex.Sensor2, c.NistDataFileName);
                    // ToArray passes a newly built array rather than the Sensor1 array instance
                    // itself.
                    SetNistSetpoints(SensorIndex.Sensor2, c.NistSetpoints.ToArray());
                    SetStandardTolerances(SensorIndex.Sensor2, c.StandardTolerances.ToArray());
                    SetSetpointTimes(SensorIndex.Sensor2, c.SetpointTimes.ToArray());

                    // Monitor setpoints/tolerances for SensorIndex.Sensor2
                    //  are in _2 fields
                    SetMonitorSetpoints(SensorIndex.Sensor2, new float[]{ Utilities.ExtractValueOrDefault<float>(xmlData, "MonitorSetPt1_2", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "MonitorSetPt2_2", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "MonitorSetPt3_2", xmlCulture, Convert.ToSingle)
                            });
                    // Unlike Sensor1, Sensor2's tolerances are read only under the "ResultsTol"
                    // spelling with the "_2" suffix.
                    SetMonitorTolerances(SensorIndex.Sensor2, new float[]{ Utilities.ExtractValueOrDefault<float>(xmlData, "ResultsTol1_2", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "ResultsTol2_2", xmlCulture, Convert.ToSingle),
                            Utilities.ExtractValueOrDefault<float>(xmlData, "ResultsTol3_2", xmlCulture, Convert.ToSingle)
                            });

                    // Both sensors read the same PassTest element, so they always receive the same
                    // pass status from these files.
                    SetPassed(SensorIndex.Sensor2, Utilities.ExtractValueOrDefault<bool>(xmlData, "PassTest", xmlCulture, Convert.ToBoolean));
                }
            }
        }

        /// <summary>
        /// Gets certificate data for a specified sensor index.
        /// Returns null if no certificate is found for that sensor.
        /// </summary>
        /// <param name="i">Sensor index for which to return certificate</param>
        /// <returns>Certificate data for given sensor index</returns>
        public CertificateData GetCertificateData(SensorIndex i)
        {
            // Returns the stored object itself, so changes a caller makes to it alter the
            // certificate that GetXElement later writes.
            if (sensorCertificate.ContainsKey(i))
                return sensorCertificate[i];
            else
                return null;
        }

        /// <summary>
        /// Dictionary mapping a certificate to its SensorIndex
        /// </summary>
        private Dictionary<SensorIndex, CertificateData> sensorCertificate = new Dictionary<SensorIndex, CertificateData>();
    }
}
