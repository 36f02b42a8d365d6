using System;
using System.Collections.Generic;
using Rennerex.Shared.Base.Statistics;

namespace Rennerex.Shared.Base.Statistics
{
    /// <summary>
    /// CalcAlarmStats class refreshes the alarm stats based on the alarm and datapoint list.
    /// </summary>
    public class CalcAlarmStats
    {
        private IMDAlarm m_Alarm;
        private List<IDatapoint> m_DataPointList;
        private bool m_bCelcius;
        private int m_iInterval;
        private DateTime? m_TimeTriggered = null;
        private DateTime m_LongestTimeExceedLimitAtTime;
        /// <summary>
        /// The stat fields start at zero, so a disabled alarm or an unhandled type reports zeros
        /// rather than nulls. The longest-run time and its start time are only overwritten when a
        /// refresh finds at least one run; otherwise they keep earlier values.
        /// </summary>
        private TimeSpan? m_LongestTimeExceedLimit = new TimeSpan(0L);
        private TimeSpan? m_TimeExceedLimit = new TimeSpan(0L);
        private double? m_dDegreeMinuteExceedLimit = 0;
        private int? m_iPointExceedLimit = 0;
        private double? m_dFunctionLimit = 0;
        private double? m_dTotalAreaExceedLimit = 0;
        private DateTime? m_LongestTimeExceedRangeAtTime = null;
        private CalcAlarmRange m_CalcAlarmRange;
        private TimeSpan? m_RemainingTime = new TimeSpan(0L);
        private TimeSpan? m_TotalTime = new TimeSpan(0L);
        private int? m_iNumberOfContinuousEvents = 0;

        /// <summary>
        /// Start time of the longest run of datapoint values that exceed the limit value consecutively
        /// </summary>
        public DateTime LongestTimeExceedLimitAtTime
        {
            get { return m_LongestTimeExceedLimitAtTime; }
        }
        /// <summary>
        /// Returns the alarm
        /// </summary>
        public IMDAlarm MDAlarm
        {
            get { return m_Alarm; }
        }
        /// <summary>
        ///  Number of runs of datapoints that exceed the limit value consecutively
        /// </summary>
        public int? NumberOfContinuousEvents
        {
            get { return m_iNumberOfContinuousEvents; }
        }
        /// <summary>
        /// The value of time that datapoint values exceed the limit value consecutively
        /// </summary> 
        public TimeSpan? LongestTimeExceedLimit
        {
            get { return m_LongestTimeExceedLimit; }
        }
        /// <summary>
        ///  Total exceed time
        /// </summary>
        public TimeSpan? TimeExceedLimit
        {
            get { return m_TimeExceedLimit; }
        }
        /// <summary>
        /// Computes the total Degree Minutes exceeding the limit.
        /// </summary>
        public double? DegreeMinuteExceedLimit
        {
            get { return m_dDegreeMinuteExceedLimit; }
        }
        /// <summary>
        /// Number of Datapoints exceeding the limit.
        /// </summary>
        public int? PointExceedLimit
        {
            get { return m_iPointExceedLimit; }
        }
        /// <summary>
        /// Returns the limit value used by the simple alarm calculations.
        /// </summary>
        public double? FunctionLimit
        {
            get { return m_dFunctionLimit; }
        }
        /// <summary>
        /// Full area under the curve
        /// </summary>
        public double? TotalAreaExceedLimit
        {
            get { return m_dTotalAreaExceedLimit; }
        }
        /// <summary>
        /// Returns the Time Triggered, returns null if the alarm is not triggered.
        /// </summary>
        public DateTime? TimeTriggered
        {
            get { return m_TimeTriggered; }
        }

        /// <summary>
        /// Returns the time the Longest time that datapoint values exceed the value consecutively
        /// for TOT, Cumulative,  and AOT type cumulative alarms.
        /// </summary>
        public DateTime? LongestTimeExceedRangeAtTime
        {
            get { return m_LongestTimeExceedRangeAtTime; }
        }

        /// <summary>
        /// Returns the Total Time.
        /// For a Duration alarm returns the total time of the record.
        /// For a Temperature Band alarm returns the total time that is in range.
        /// </summary>
        public TimeSpan? TotalTime
        {
            get { return m_TotalTime; }
        }
        /// <summary>
        /// Returns the RemainingTime for an Duration alarm, to trigger the alarm.
        /// </summary>
        public TimeSpan? RemainingTime
        {
            get { return m_RemainingTime; }
        }

        /// <summary>
        /// Constructor which takes Alarm, TimeInterval, Celcius, DataPointList.
        /// </summary>
        /// <param name="Alarm">The IMDAlarm.</param>
        /// <param name="DataPointList">The list of DataPoints.</param>
        /// <param name="bCelcius">Flag to indicate whether the record is in celcius or fahrenheit.</param>
        /// <param name="iInterval">Interval of the Data Points.</param>
        public CalcAlarmStats(IMDAlarm Alarm, List<IDatapoint> DataPointList, bool bCelcius, int iInterval)
        {
            m_Alarm = Alarm;
            m_DataPointList = DataPointList;
            m_bCelcius = bCelcius;
            m_iInterval = iInterval;
        }

        /// <summary>
        /// Method that refreshes the alarm stats, by re-running the calculations.
        /// </summary>
        public void RefreshCalculations()
        {
            // A disabled alarm leaves every stat unchanged. Enabled must be non-null, because
            // casting a null bool? throws.
            if ((bool)m_Alarm.Enabled)
            {
                // Type 0 is handled like the simple continuous and cumulative types. These need
                // exactly one range, and IsHighType picks the direction, with null meaning low.
                if (m_Alarm.CalcAlarmType == 0
                    || m_Alarm.CalcAlarmType == Alarms.ALRM_CONTINUOUS_T0T
                    || m_Alarm.CalcAlarmType == Alarms.ALRM_CUMULATIVE_AOT
                    || m_Alarm.CalcAlarmType == Alarms.ALRM_CUMULATIVE_TOT)
                {
                    if (m_Alarm.AlarmRanges.Length == 1)
                    {
                        if ((m_Alarm.IsHighType != null) && (bool)m_Alarm.IsHighType)
                            RefreshHighAlarm();
                        else
                            RefreshLowAlarm();
                    }
                    else
                        throw new ApplicationException("The simple alarm should have one alarm range.");
                }
                else if (m_Alarm.CalcAlarmType == Alarms.ALRM_CONTINUOUS_TEMPBAND || m_Alarm.CalcAlarmType == Alarms.ALRM_CUMULATIVE_TEMPBAND)
                {
                    if (m_Alarm.AlarmRanges.Length > 0)
                        RefreshComplexAlarm();
                    else
                        throw new ApplicationException("The complex alarm should have at least one alarm range.");
                }
                else if (m_Alarm.CalcAlarmType == Alarms.ALRM_TIMEONLY)
                {
                    if (m_Alarm.AlarmRanges.Length == 0)
                        RefreshDurationAlarm();
                    else
                        throw new ApplicationException("The duration alarm should have no alarm range.");
                }

                // This runs for every enabled alarm, including types no branch above matched.
                // TimeTriggered stays null unless the alarm reports it is triggered.
                if (m_Alarm.IsTriggered != null && (bool)m_Alarm.IsTriggered)
                {
                    m_TimeTriggered = m_Alarm.TimeTriggered; 
                }               
            }
        }
        /// <summary>
        /// This method will calculate the TimeExceedLimit, DegreeMinuteExceedLimit for Low type Simple alarm and AOT type Cumulative alarm based on the low limit value.        
        /// </summary>
        private void RefreshLowAlarm()
        {
            // Counters are reset so that repeated refreshes do not accumulate.
            m_iPointExceedLimit = 0;
            m_iNumberOfContinuousEvents = 0;

            double dFarenheitLimit = (double)m_Alarm.AlarmRanges[0].LowRange;
            int iSecondIndex = 0;
            bool bTriggered = false;
            int iExceedtimeCount = 0;
            decimal dDegreeMin = 0;
            int iCount;

            // The range is stored in Fahrenheit and converted for a Celsius record so it compares
            // with FValue in the record's unit. E.g. 41 °F becomes (41 - 32) * 5 / 9 = 5 °C.
            if (m_bCelcius)
                dFarenheitLimit = (dFarenheitLimit - 32) * 5 / 9;


            List<long> ContinuousEvents = new List<long>();
            for (iCount = 0; iCount < m_DataPointList.Count; iCount++)
            {
                // The comparison is strict: a value equal to the limit does not count as
                // exceeding.
                if (m_DataPointList[iCount].FValue < dFarenheitLimit)
                {
                    // Each exceeding point adds its distance to the limit times the interval in
                    // seconds, and the total is divided by 60 at the end to give degree-minutes.
                    // E.g. a limit of 5, an interval of 60 and points at 3 and 4 give 2*60 + 1*60
                    // = 180, i.e. 3 degree-minutes.
                    dDegreeMin = dDegreeMin + (decimal)((dFarenheitLimit - m_DataPointList[iCount].FValue) * m_iInterval);
                    m_iPointExceedLimit = m_iPointExceedLimit + 1;

                    // The first point of a run only sets bTriggered; the count reaches the full
                    // run length when the run closes. E.g. three exceeding points count 0, 1, 2,
                    // and the closing point makes it 3.
                    if (bTriggered)
                    {
                        iExceedtimeCount = iExceedtimeCount + 1;
                    }
                    else
                        bTriggered = true;
                }
                else
                {
                    if (bTriggered)
                    {
                        iExceedtimeCount = iExceedtimeCount + 1;
                        ContinuousEvents.Add(iExceedtimeCount);
                        bTriggered = false;
                        m_iNumberOfContinuousEvents = m_iNumberOfContinuousEvents + 1;

                        if (iExceedtimeCount > iSecondIndex)
                        {
                            iSecondIndex = iExceedtimeCount;
                            // iCount is the first non-exceeding point, so iCount -
                            // iExceedtimeCount is the first point of the run. Because the test is
                            // strictly greater, the earliest of equally long runs is kept.
                            m_LongestTimeExceedLimitAtTime = m_DataPointList[iCount - iExceedtimeCount].Time;
                        }
                        iExceedtimeCount = 0;
                    }
                }
            }
            // This closes a run that reaches the last point, counting the start index back from
            // Count instead.
            if (bTriggered)
            {
                iExceedtimeCount = iExceedtimeCount + 1;
                ContinuousEvents.Add(iExceedtimeCount);
                bTriggered = false;
                m_iNumberOfContinuousEvents = m_iNumberOfContinuousEvents + 1;
                if (iExceedtimeCount > iSecondIndex)
                {
                    iSecondIndex = iExceedtimeCount;
                    m_LongestTimeExceedLimitAtTime = m_DataPointList[m_DataPointList.Count - iExceedtimeCount].Time;
                }
                iExceedtimeCount = 0;
            }
            long lLimitTime = 0;
            // Exceed time is points × interval in seconds, whatever the gaps between point times.
            // E.g. 7 points at 300 s give 2100 s.
            long lTotalTime = m_iPointExceedLimit.Value * m_iInterval;
            // After sorting, the last entry is the longest run.
            ContinuousEvents.Sort();
            if (ContinuousEvents.Count > 0)
            {
                lLimitTime = ContinuousEvents[ContinuousEvents.Count - 1];
                m_LongestTimeExceedLimit = new TimeSpan(0, 0, (int)(lLimitTime * m_iInterval));
            }
            m_TimeExceedLimit = new TimeSpan(0, 0, (int)lTotalTime);
            m_dDegreeMinuteExceedLimit = (double)(dDegreeMin / 60);
            // FunctionLimit reports the limit in the record's unit, after conversion.
            m_dFunctionLimit = dFarenheitLimit;
        }

        /// <summary>
        ///  This method will calculate the TimeExceedLimit, DegreeMinuteExceedLimit and the longest run exceeding the limit for High type Simple alarm and TOT type Cumulative alarm.
        /// </summary>        
        private void RefreshHighAlarm()
        {
            // This mirrors RefreshLowAlarm with the comparison reversed. A point counts only when
            // strictly above HighRange, and degree-minutes use value minus limit. Run counting and
            // the longest-run rules are the same.
            m_iPointExceedLimit = 0;
            m_iNumberOfContinuousEvents = 0;

            bool bTriggered = false;
            double dFarenheitLimit = (double)m_Alarm.AlarmRanges[0].HighRange;
            int iSecondIndex = 0;

            if (m_bCelcius)
                dFarenheitLimit = (dFarenheitLimit - 32) * 5 / 9;

            List<long> ContinuousEvents = new List<long>();
            decimal dDegreeMin = 0;
            int iExceedtimeCount = 0;
            int i;
            for (i = 0; i < m_DataPointList.Count; i++)
            {

                if (m_DataPointList[i].FValue > dFarenheitLimit)
                {
                    dDegreeMin = dDegreeMin + (decimal)((m_DataPointList[i].FValue - dFarenheitLimit) * m_iInterval);
                    m_iPointExceedLimit = m_iPointExceedLimit + 1;

                    if (bTriggered)
                    {
                        iExceedtimeCount = iExceedtimeCount + 1;
                    }
                    else
                        bTriggered = true;
                }
                else
                {
                    if (bTriggered)
                    {
                        iExceedtimeCount = iExceedtimeCount + 1;
                        ContinuousEvents.Add(iExceedtimeCount);
                        bTriggered = false;
                        m_iNumberOfContinuousEvents = m_iNumberOfContinuousEvents + 1;
                        if (iExceedtimeCount > iSecondIndex)
                        {
                            iSecondIndex = iExceedtimeCount;
                            m_LongestTimeExceedLimitAtTime = m_DataPointList[i - iExceedtimeCount].Time;
                        }
                        iExceedtimeCount = 0;
                    }
                }
            }
            if (bTriggered)
            {
                iExceedtimeCount = iExceedtimeCount + 1;
                ContinuousEvents.Add(iExceedtimeCount);
                bTriggered = false;
                m_iNumberOfContinuousEvents = m_iNumberOfContinuousEvents + 1;
                if (iExceedtimeCount > iSecondIndex)
                {
                    iSecondIndex = iExceedtimeCount;
                    m_LongestTimeExceedLimitAtTime = m_DataPointList[m_DataPointList.Count - iExceedtimeCount].Time;
                }
                iExceedtimeCount = 0;
            }


            long lLimitTime = 0;
            long lTotalTime = m_iPointExceedLimit.Value * m_iInterval;

            ContinuousEvents.Sort();

            if (ContinuousEvents.Count > 0)
            {
                lLimitTime = ContinuousEvents[ContinuousEvents.Count - 1];
                m_LongestTimeExceedLimit = new TimeSpan(0, 0, (int)(lLimitTime * m_iInterval));
            }

            m_TimeExceedLimit = new TimeSpan(0, 0, (int)lTotalTime);
            m_dDegreeMinuteExceedLimit = (double)(dDegreeMin / 60);
            m_dFunctionLimit = dFarenheitLimit;
        }
        /// <summary>
        /// This method will calculate the Total Time recorded, and the Remaining time to trigger the Duration Alarm.
        /// </summary>        
        private void RefreshDurationAlarm()
        {

            int count = 0;


            // Total time is the span from the first to the last point time, rounded to whole
            // seconds. With one point or none it is one interval.
            if (m_DataPointList.Count > 1)
            {

                TimeSpan span = m_DataPointList[m_DataPointList.Count - 1].Time - m_DataPointList[0].Time;
                count = System.Convert.ToInt32(span.TotalSeconds);
            }
            else
            {
                count = m_iInterval;
            }

            m_TotalTime = new TimeSpan(0, 0, count);

            // Threshold is in minutes. A null threshold converts to 0 here, so any positive total
            // time gives zero remaining. Once total time is beyond the threshold, remaining time
            // is zero rather than negative.
            if (count > System.Convert.ToInt32((m_Alarm.Threshold == null) ? null : (m_Alarm.Threshold * 60.0)))
            {
                m_RemainingTime = new TimeSpan(0L);
                return;
            }

            // E.g. a Threshold of 30 with 1200 s recorded leaves 1800 - 1200 = 600 s.
            m_RemainingTime = new TimeSpan(0, 0, (int)(m_Alarm.Threshold * 60) - count);

        }

        /// <summary>
        /// This method will calculate the TimeExceedLimit for Temperature Band Alarm
        /// </summary>        
        private void RefreshComplexAlarm()
        {
            // For band alarms, PointExceedLimit counts points that CalcAlarmRange judges in range.
            // NumberOfContinuousEvents counts runs of such points, and a run still open at the
            // last point is counted after the loop.
            m_CalcAlarmRange = new CalcAlarmRange(m_Alarm, m_bCelcius);
            m_iPointExceedLimit = 0;
            m_iNumberOfContinuousEvents = 0;

            bool bTriggered = false;
            for (int i = 0; i < m_DataPointList.Count; i++)
            {

                if (m_CalcAlarmRange.IsInRange(m_DataPointList[i].FValue))
                {
                    m_iPointExceedLimit = m_iPointExceedLimit + 1;

                    if (!bTriggered)
                        bTriggered = true;



                }
                else if (bTriggered)
                {
                    bTriggered = false;
                    m_iNumberOfContinuousEvents = m_iNumberOfContinuousEvents + 1;

                }
            }

            if (bTriggered)
            {
                m_iNumberOfContinuousEvents = m_iNumberOfContinuousEvents + 1;
            }

            // Time in band is points × interval seconds, and TotalTime is set to the same value.
            m_TimeExceedLimit = new TimeSpan(0, 0, m_iPointExceedLimit.Value * m_iInterval);
            m_TotalTime = m_TimeExceedLimit;
        }
    }
}
