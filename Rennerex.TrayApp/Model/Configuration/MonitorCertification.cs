/*
 * Holds one certification record for two sensors as plain settable properties, with no logic tying
 * values together, so whoever fills the object must keep readings, variances, tolerances and pass
 * flags consistent.
 */
namespace Rennerex.TrayApp.Model.Configuration
{
    using System;

    public class MonitorCertification
    {
        public Guid ID { get; set; }

        /// <summary>
        /// Every property except ID is nullable, so null can mark a value never recorded, distinct
        /// from false or zero.
        /// </summary>
        public DateTime? Sensor1DateValidated { get; set; }

        /// <summary>
        /// This flag is stored, not computed from the Sensor1 readings and tolerances, so changing
        /// those values leaves it unchanged.
        /// </summary>
        public bool? Sensor1Passed { get; set; }

        public bool? Enabled { get; set; }

        public string Sensor1TesterName { get; set; }

        public string Sensor1NistDataName { get; set; }

        public DateTime? Sensor2DateValidated { get; set; }

        public bool? Sensor2Passed { get; set; }

        public string Sensor2TesterName { get; set; }

        public string Sensor2NistDataName { get; set; }

        /// <summary>
        /// Each sensor has three points, each spread over standard reading, reading, variance and
        /// tolerance properties declared out of point order, so match them by name.
        /// </summary>
        public double? Sensor1Point1StandardReading { get; set; }

        public double? Sensor1Point2StandardReading { get; set; }

        public double? Sensor1Point3StandardReading { get; set; }

        public double? Sensor1Point1Tolerance { get; set; }

        public double? Sensor1Point2Tolerance { get; set; }

        public double? Sensor1Point3Tolerance { get; set; }

        public double? Sensor2Point1StandardReading { get; set; }

        public double? Sensor2Point2StandardReading { get; set; }

        public double? Sensor2Point3StandardReading { get; set; }

        public double? Sensor1Point1Reading { get; set; }

        public double? Sensor1Point2Reading { get; set; }

        public double? Sensor1Point3Reading { get; set; }

        public double? Sensor1Point1Variance { get; set; }

        public double? Sensor1Point2Variance { get; set; }

        public double? Sensor1Point3Variance { get; set; }

        public double? Sensor2Point1Reading { get; set; }

        public double? Sensor2Point2Reading { get; set; }

        public double? Sensor2Point3Reading { get; set; }

        public double? Sensor2Point1Variance { get; set; }

        public double? Sensor2Point2Variance { get; set; }

        public double? Sensor2Point3Variance { get; set; }

        /// <summary>
        /// These Sensor2 tolerances sit last, apart from their readings, showing declaration order
        /// carries no meaning.
        /// </summary>
        public double? Sensor2Point1Tolerance { get; set; }

        public double? Sensor2Point2Tolerance { get; set; }

        public double? Sensor2Point3Tolerance { get; set; }
    }
}
