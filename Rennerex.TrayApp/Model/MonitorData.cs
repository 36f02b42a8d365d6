/*
 * Maps a MonitorData XML document to classes through XmlSerializer attributes: a root with a
 * Culture attribute and one Monitor with Serial, Type and ResetCount attributes. The Monitor holds
 * one Sensors element with one Sensor, whose NumberOfPoints child carries the count in attribute
 * V. Get-only shortcut properties flatten that chain for readers and are not serialized.
 */
using System.Xml.Serialization;

namespace Rennerex.TrayApp.Model
{
    [XmlRoot(ElementName = "MonitorData")]
    public class MonitorData
    {
        [XmlAttribute(AttributeName = "Culture")]
        public string Culture { get; set; }

        [XmlElement(ElementName = "Monitor")]
        public Monitor Monitor { get; set; }

        /// <summary>
        /// Has no attribute, so XmlSerializer treats it as a child element named JsonData.
        /// </summary>
        public string JsonData { get; set; }
    }
    [XmlRoot(ElementName = "Monitor")]
    public class Monitor
    {
        [XmlAttribute(AttributeName = "ResetCount")]
        public string ResetCount { get; set; }
        [XmlElement(ElementName = "Sensors")]
        public Sensors Sensors { get; set; }
        [XmlAttribute(AttributeName = "Serial")]
        public string Serial { get; set; }
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
    }

    [XmlRoot(ElementName = "Sensor")]
    public class Sensor
    {
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "Units")]
        public string Units { get; set; }

        /// <summary>
        /// When the NumberOfPoints element has V set to 120, this returns the string 120; if the
        /// element is absent, it throws NullReferenceException.
        /// </summary>
        public string TotalPoints => NumberOfPoints.V;

        [XmlElement(ElementName = "NumberOfPoints")]
        public NumberOfPoints NumberOfPoints { get; set; }
    }

    [XmlRoot(ElementName = "Sensors")]
    public class Sensors
    {
        [XmlElement(ElementName = "Sensor")]
        public Sensor Sensor { get; set; }

        /// <summary>
        /// These shortcuts throw NullReferenceException if no Sensor element was read.
        /// </summary>
        public string Type => Sensor.Type;

        public string Units => Sensor.Units;

        public string NumberOfPoints => Sensor.TotalPoints;
    }

    [XmlRoot(ElementName = "NumberOfPoints")]
    public class NumberOfPoints
    {
        [XmlAttribute(AttributeName = "V")]
        public string V { get; set; }
    }

}
