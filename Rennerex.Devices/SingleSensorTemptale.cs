/*
 * Adds single-sensor handling to AbstractTemptale: exports write the one sensor's points under
 * Sensor1. Each import lets the base class read its part first, then puts a fresh LegacySensorData
 * in slot 0 of sensorData and fills it from the same document.
 */
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    public abstract class SingleSensorTemptale : AbstractTemptale
    {
        #region XML (2.5 formatter and "old" & "new") / TTX / TTV Methods

        //2.5 xml
        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            var xdoc = base.GetXDocument(xmlCulture);
            // The sensor block goes straight after StatusWhenRead inside the Data root, tagged
            // with the Sensor1 index that PopulateFromXml matches on.
            xdoc.Element("Data").Element("StatusWhenRead").AddAfterSelf(
                                                            new XElement("Sensor",
                                                                new XAttribute("index", SensorIndex.Sensor1),
                                                                PrimarySensorData.GetXElement()));
            return xdoc;
        }

        //ttx/ttv
        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            // Adds nothing beyond what the base class builds.
            var xdoc = base.CreateTtxTtv(xmlCulture);
            return xdoc;
        }

        //old xml
        internal override void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromOldXml(xdoc, xmlCulture);
            //as there's no way to determine if the file originated from a SingleSensorTemptale or a LowTemp, 
            //we assume it's the former until proven otherwise
            this.sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
            // Only the Sensor1 entry is read.
            PrimarySensorData.PopulateFromOldXml(xdoc, xmlCulture, SensorIndex.Sensor1, StartTime, StartUpDelay, MeasurementInterval);
        }

        //new xml
        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            // The base call comes first because the new store uses StartTime, StartUpDelay and
            // MeasurementInterval as they stand afterwards.
            base.PopulateFromXml(xdoc, xmlCulture);

            // Replacing the slot drops points from any earlier load, so repeated imports do not
            // append.
            this.sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
            PrimarySensorData.PopulateFromXml(xdoc, xmlCulture, SensorIndex.Sensor1, StartTime, StartUpDelay, MeasurementInterval);
        }

        internal override void PopulateFromTtx(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromTtx(xdoc, xmlCulture);
            // TTX and TTV share one sensor layout, so both use PopulateFromTtxTtv.
            this.sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
            PrimarySensorData.PopulateFromTtxTtv(xdoc, xmlCulture, SensorIndex.Sensor1, StartTime, StartUpDelay, MeasurementInterval);
        }

        internal override void PopulateFromTtv(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromTtv(xdoc, xmlCulture);
            this.sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
            PrimarySensorData.PopulateFromTtxTtv(xdoc, xmlCulture, SensorIndex.Sensor1, StartTime, StartUpDelay, MeasurementInterval);
        }

        #endregion

        /// <summary>
        /// Returns slot 0, which each Populate method above replaces.
        /// </summary>
        public SensorData PrimarySensorData { get { return sensorData[0]; } }
    }
}
