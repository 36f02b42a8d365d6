/*
 * Holds one sensor's readings behind an abstract store and converts them to and from three XML
 * layouts. Each Populate method finds one sensor element, reads its values in document order and
 * passes each to the private AddDataPoint. That overload parses the value and stamps it with a
 * time derived from the points already stored. The Get methods write stored points back out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    public abstract class SensorData
    {
        #region Abstract Methods

        /// <summary>
        /// Used during the initial creation of a TemptaleX-based class instance (Creator/TemperatureRecorder), this allows 
        /// that instance to be populated directly from the Templogger rather than passing a huge list of objects.
        /// </summary>
        protected abstract void AddDataPoint(float value, bool marked, DateTime time);

        /// <summary>
        /// The number of points in the data set.
        /// </summary>
        protected abstract int Count { get; }

        public abstract List<DataPoint> GetDataPoints();

        #endregion Abstract Methods

        #region XML - "Old"

        /// <summary>
        /// Subclasses see only the float overload; this one parses the text with the file's culture
        /// and computes the timestamp, so every Populate path shares one time rule.
        /// </summary>
        private void AddDataPoint(string xmlValue, CultureInfo xmlCulture, bool marked, DateTime startTime, uint startUpDelay, uint measInterval)
        {
            float value = Convert.ToSingle(xmlValue, xmlCulture);
            // Count is read before the point is added, so the zero-based n-th point lands at start
            // plus delay plus n intervals; with delay 60 s, interval 300 s and two points stored,
            // the next is at start + 660 s.
            DateTime time = startTime.AddSeconds(startUpDelay).AddSeconds(measInterval * Count);
            AddDataPoint(value, marked, time);
        }

        internal XElement GetXElement()
        {
            var xdps = new XElement("DataPoints");

            int i = 1;
            foreach (var point in GetDataPoints())
            {
                xdps.Add(new XElement("Data",
                    point.Data, new XAttribute("number", i), new XAttribute("marked", point.IsMarked)));
                ++i;
            }

            return xdps;
        }

        internal void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture, SensorIndex sensorIndex, DateTime startTime, uint startUpDelay, uint measInterval)
        {
            // The old layout names sensors by numeric SensorNum text compared with the enum's
            // integer value; Single throws unless exactly one sensor matches.
            var xsensor = xdoc.Root.Descendants("Sensor").Single(e => e.Element("SensorNum").Value == ((int)sensorIndex).ToString());
            var xdatapoints = xsensor.Descendants("DataPoints");
            // A sensor with no DataPoints element adds no points, and more than one makes the
            // Single below throw.
            if (xdatapoints.Count() > 0)
            {
                var xpoints = xsensor.Descendants("DataPoints").Single();
                var xmarked = xsensor.Descendants("marked");

                int i = 0;
                foreach (var xvalue in xpoints.Descendants("value"))
                {
                    // Old-format marks hold zero-based positions, so i starts at 0, and each value
                    // scans every mark element.
                    AddDataPoint(xvalue.Value, xmlCulture, (xmarked.Where(e => Convert.ToUInt32(e.Value, xmlCulture) == i).Count() > 0), startTime, startUpDelay, measInterval);
                    ++i;
                }
            }
        }

        #endregion XML - "Old"

        #region XML - "New"

        internal void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture, SensorIndex sensorIndex, DateTime startTime, uint startUpDelay, uint measInterval)
        {
            // The index attribute holds the enum name, the same form GetXDocument writes.
            var xsensor = xdoc.Root.Elements("Sensor").Single(e => e.Attribute("index").Value == sensorIndex.ToString());
            foreach (var xdata in xsensor.Descendants("Data"))
            {
                // A Data element without a marked attribute throws here.
                AddDataPoint(xdata.Value, xmlCulture, Convert.ToBoolean(xdata.Attribute("marked").Value, xmlCulture), startTime, startUpDelay, measInterval);
            }
        }

        #endregion XML - "New"

        #region TTX / TTV Specific

        internal void PopulateFromTtxTtv(XDocument xdoc, CultureInfo xmlCulture, SensorIndex sensorIndex, DateTime startTime, uint startUpDelay, uint measInterval)
        {
            var xsensor = xdoc.Root.Element("Monitor").Element("Sensors").Elements("Sensor").Single(elem => elem.Attribute("Num").Value == ((int)sensorIndex).ToString());

            var markedPoints = new HashSet<uint>();
            // Every descendant of MarkPoints counts as a mark and needs a V attribute holding a
            // one-based position.
            xsensor.Element("MarkPoints").Descendants().ToList().ForEach(elem => markedPoints.Add(Convert.ToUInt32(elem.Attribute("V").Value, xmlCulture)));

            // Positions start at one to match what GetTtxTtvMarkedPoints writes.
            uint index = 1;
            foreach (var xdata in xsensor.Element("DownloadData").Descendants("D"))
            {
                AddDataPoint(xdata.Attribute("V").Value, xmlCulture, markedPoints.Contains(index), startTime, startUpDelay, measInterval);
                ++index;
            }
        }

        internal XElement GetTtxTtvDataPoints()
        {
            var xdps = new XElement("DownloadData");

            foreach (var point in GetDataPoints())
            {
                // Values get one decimal place, so 7 becomes "7.0".
                xdps.Add(new XElement("D", new XAttribute("V", point.Data.ToString("##0.0"))));
            }

            return xdps;
        }

        internal XElement GetTtxTtvMarkedPoints()
        {
            var marks = new XElement("MarkPoints");

            // i advances for every point, marked or not, so mark positions stay aligned with
            // DownloadData order.
            int i = 1;
            foreach (var point in GetDataPoints())
            {
                if (point.IsMarked)
                {
                    marks.Add(new XElement("M", new XAttribute("V", i)));
                }
                ++i;
            }

            return marks;
        }

        #endregion
    }
}
