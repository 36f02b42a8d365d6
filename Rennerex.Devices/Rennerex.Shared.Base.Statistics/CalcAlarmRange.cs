using System;

namespace Rennerex.Shared.Base.Statistics
{
    /// <summary>
    /// CalcAlarmRange Class determines the High/Low temperature Range values for a Temperature Band alarm.
    /// </summary>
    internal class CalcAlarmRange
    {
        private IMDAlarm m_Alarm;
        private double? highRange1;
        private double? lowRange1;
        private double? highRange2;
        private double? lowRange2;

        /// <summary>
        /// Constructor for CalcAlarmRange.
        /// </summary>
        /// <param name="Alarm">The alarm</param>
        /// <param name="bCelcius">Flag to determine whether record is in celcius or fahrenheit.</param>
        internal CalcAlarmRange(IMDAlarm Alarm, bool bCelcius)
        {
            m_Alarm = Alarm;

            if (m_Alarm.AlarmRanges.Length > 0)
            {
                highRange1 = m_Alarm.AlarmRanges[0].HighRange;
                lowRange1 = m_Alarm.AlarmRanges[0].LowRange;
                if (bCelcius)
                {
                    // Stored ranges are in Fahrenheit and are converted only when the record is
                    // Celsius, e.g. 212 becomes 100 and 32 becomes 0.
                    highRange1 = (highRange1.Value - 32.0) * 5.0 / 9.0;
                    lowRange1 = (lowRange1.Value - 32.0) * 5.0 / 9.0;
                }
            }
            // Only the first two ranges are used; any further ranges are ignored.
            if (m_Alarm.AlarmRanges.Length > 1)
            {
                highRange2 = m_Alarm.AlarmRanges[1].HighRange;
                lowRange2 = m_Alarm.AlarmRanges[1].LowRange;
                if (bCelcius)
                {
                    highRange2 = (highRange2.Value - 32.0) * 5.0 / 9.0;
                    lowRange2 = (lowRange2.Value - 32.0) * 5.0 / 9.0;
                }
            }
        }
        /// <summary>
        /// Indicates if point is inside the range.
        /// </summary>
        internal bool IsInRange(double Value)
        {
            // With no ranges the point is never in range.
            bool inRange = false;
            if (highRange1 != null)
                inRange = Value >= lowRange1.Value && Value <= highRange1.Value;
            if (highRange2 != null)
                inRange = inRange || Value >= lowRange2.Value && Value <= highRange2.Value;
            return inRange;
        }
    }
}
