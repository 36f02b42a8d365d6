/*
 * Serializable holder of a monitor's configuration values, alarm trigger thresholds and status
 * read back from the device. It has no behavior, so callers fill and read the public fields
 * directly.
 */
using System;

namespace Rennerex.Devices
{
    /// <summary>
    /// Serializable lets instances go through runtime serialization, so any field added here must
    /// itself be serializable.
    /// </summary>
    [Serializable]
    public class MonitorConfiguration
    {
        // Monitor Config Info
        public ushort SamplingRate;
        /// <summary>
        /// The fields below use several integer widths and signedness, so values copied in must fit
        /// the declared type.
        /// </summary>
        public uint TripNumber;
        public ushort ResetCount;
        public uint StartupDelayInterval;
        public int AppID;
        public int CusID;
        public uint MinDeptTime;
        public string OriginatorNotes;				// User input when configuring the device

        // Trigger Config Info
        public uint LowDegreeMinuteCumulativeThreshold;
        public uint LowDegreeMinuteContinuousThreshold;
        public ushort LowAlarmCumulativeThreshold;
        public ushort LowAlarmContinuousThreshold;
        public ushort LowAlarmTemperature;
        public uint HighDegreeMinuteCumulativeThreshold;
        public uint HighDegreeMinuteContinuousThreshold;
        public ushort HighAlarmCumulativeThreshold;
        public ushort HighAlarmContinuousThreshold;
        public ushort HighAlarmTemperature;
        public byte AlarmType;

        // Device Status
        public string SerialNumber;
        public byte AlarmStatus;
        public byte RecordStatus;
        public int NumOfRecordedData;
        public byte FirmVer;
    }
}
