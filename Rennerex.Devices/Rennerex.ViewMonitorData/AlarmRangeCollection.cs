using System;
using System.Collections.Generic;

namespace Rennerex.ViewMonitorData
{
    /// <summary>
    /// A collection of Alarm Range objects 
    /// </summary>
    public class AlarmRangeCollection : List<AlarmRange>
    {
        /// <summary>
        /// AlarmNumber and AlarmType describe the whole collection; they are not copied to or read
        /// from the AlarmRange items it holds.
        /// </summary>
        private int m_nAlarmNumber = 0;
        private int m_nAlarmType = 0;

        /// <summary>
        /// Gets or sets the alarm number
        /// </summary>
        public int AlarmNumber
        {
            get { return m_nAlarmNumber; }
            set { m_nAlarmNumber = value; }
        }

        /// <summary>
        /// Gets or sets the alarm type
        /// </summary>
        public int AlarmType
        {
            get { return m_nAlarmType; }
            set { m_nAlarmType = value; }
        }
    }
}
