namespace Rennerex.ViewMonitorData
{
    /// <summary>
    /// Class to represent a graph alarm range
    /// </summary>
    public class AlarmRange
    {
        /// <summary>
        /// Defaults to 0; this value is separate from AlarmType on AlarmRangeCollection, and
        /// nothing here keeps the two in step.
        /// </summary>
        private int m_nAlarmType = 0;


        /// <summary>
        /// Gets or sets the high range
        /// </summary>
        private double? m_dHighRange = null;
        /// <summary>
        /// Null by default, so a range may carry only a low bound, only a high bound, or neither.
        /// </summary>
        public double? HighRange
        {
            get { return m_dHighRange; }
            set { m_dHighRange = value; }
        }

        /// <summary>
        /// Gets or sets the low range
        /// </summary>
        private double? m_dLowRange = null;
        public double? LowRange
        {
            get { return m_dLowRange; }
            set { m_dLowRange = value; }
        }

        /// <summary>
        /// Gets or sets the alarm type
        /// </summary>
        public int AlarmType
        {
            get { return m_nAlarmType; }
            set { m_nAlarmType = value; }
        }

        /// <summary>
        /// Gets or sets the threshold
        /// </summary>
        private int m_nThreshold = 0;
        /// <summary>
        /// Defaults to 0.
        /// </summary>
        public int Threshold
        {
            get { return m_nThreshold; }
            set { m_nThreshold = value; }
        }
    }
}
