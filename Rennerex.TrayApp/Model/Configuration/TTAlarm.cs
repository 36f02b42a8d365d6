/*
 * Declares int-backed enums for alarm kinds and report languages, and a value-type alarm record.
 * The record's constructor fills its flags, setpoints and threshold, and its hash code is built
 * only from the numeric fields.
 */
using System;

namespace Rennerex.TrayApp.Model.Configuration
{
    /// <summary>
    /// Values start at 1, so default(AlarmType) is 0, which matches no member; default(TTAlarm)
    /// carries that value.
    /// </summary>
    public enum AlarmType : int
    {
        HighTempLimitSingle = 1,
        HighTempLimitCumulative = 2,
        LowTempLimitSingle = 3,
        LowTempLimitCumulative = 4,
        SingleTempRangeSingle = 5,
        SingleTempRangeCumulative = 6,
        DualTempRangeSingle = 7,
        DualTempRangeCumulative = 8,
        TimeOnly = 9,
        MktHighAlarmLimit = 10,
        MktLowAlarmLimit = 11,
        HighDegreeMinuteSingle = 12,
        HighDegreeMinuteCumulative = 13,
        LowDegreeMinuteSingle = 14,
        LowDegreeMinuteCumulative = 15,
    }

    public enum PdfLanguages : int
    {
        ENGLISH = 0,
        GERMAN = 1,
        FRENCH = 2,
        SPANISH = 3,
        MANDARIN = 4
    }

    public struct TTAlarm
    {
        public bool IsEnabled { get; set; }
        public bool LogicEqual { get; set; }
        public AlarmType Type { get; set; }
        public float HiSetpoint1 { get; set; }
        public float LoSetpoint1 { get; set; }
        public float HiSetpoint2 { get; set; }
        public float LoSetpoint2 { get; set; }
        public uint Counter { get; internal set; }
        public uint TimeThreshold { get; set; }
        public float Limit { get; set; }
        public int AlarmID { get; set; }

        /// <summary>
        /// Chains to this() so every backing field is zeroed before the setters run; Limit and
        /// AlarmID are not parameters and stay 0.
        /// </summary>
        public TTAlarm(bool en = false, bool eq = false, AlarmType type = AlarmType.HighTempLimitSingle, float hisp1 = 0f, float losp1 = 0f, float hisp2 = 0f, float losp2 = 0f, uint threshold = 0) : this()
        {
            IsEnabled = en;
            LogicEqual = eq;
            Type = type;
            HiSetpoint1 = hisp1;
            LoSetpoint1 = losp1;
            HiSetpoint2 = hisp2;
            LoSetpoint2 = losp2;
            Counter = 0;
            TimeThreshold = threshold;
        }

        public override int GetHashCode()
        {
            // The float sum is truncated toward zero before the XOR, and the flags, Type, Limit
            // and AlarmID play no part: setpoints 8.7, 2, 0, 0 sum to 10.7, giving 10; Counter 0
            // plus threshold 5 gives 5; 10 ^ 5 = 15.
            return (int)(HiSetpoint1 + LoSetpoint1 + HiSetpoint2 + LoSetpoint2) ^ (int)(Counter + TimeThreshold);
        }
    }
}
