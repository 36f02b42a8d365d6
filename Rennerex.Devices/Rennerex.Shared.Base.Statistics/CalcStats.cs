/*
 * Computes summary statistics for a series of device readings held as a list of IDatapoint values
 * with a fixed sampling interval: average, median, range, lowest and highest values with their
 * times, standard deviation, mode, mean kinetic temperature, and time and degree-minutes spent
 * above or below the limits of an optional ITempSpec. A constructor with data, or InitCalcObject,
 * must run first to store the list, its count, the first point's time and the alarms. The range
 * methods then index into that shared list and derive timestamps as the first time plus the
 * interval times the index. RefreshCalculations fills the cached result fields by calling the
 * per-statistic methods one after another. RefreshCalculationsFast does most of the work in one
 * pass over the points, and also builds a CalcAlarmStats per alarm and the limit figures. Results
 * are read back through the Calc*, Time*, Seconds* and DegreeMinute* properties, which hold
 * whatever the last refresh or caller put there.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.Shared.Base.Statistics
{
    //
    //  Description: This library is provides statistical calculations of datasets format
    //               used with devices.  
    //

    public class CalcStats
    {
        /// <summary>
        /// Offset added to a Fahrenheit reading before scaling by 5/9 to reach kelvin, and
        /// subtracted after multiplying kelvin by 1.8 to get back to Fahrenheit.
        /// </summary>
        const double kelvinConst = 459.67;
        /// <summary>
        /// Offset between Celsius and kelvin, used in both directions by the mean kinetic
        /// temperature methods.
        /// </summary>
        const double kelvinConstC = 273.15;
        /// <summary>
        /// Gas constant in J/(mol·K), the divisor of the activation energy in
        /// MeanKineticTempKelvin.
        /// </summary>
        const double universalGasC = 8.3144;
        /// <summary>
        /// Default activation energy in kJ/mol for the mean kinetic temperature methods; 83.144 *
        /// 1000 / 8.3144 is exactly 10000, so the exponent constant becomes -10000.
        /// </summary>
        const double mktActivationC = 83.144;
        // Used List for data points so we can freely add additional datapoints
        List<IDatapoint> m_dataPoints;
        /// <summary>
        /// Count taken once in InitCalcObject. All methods except the two single-pass ones loop to
        /// this value rather than to m_dataPoints.Count, so points added to the shared list later
        /// are ignored by them until InitCalcObject runs again.
        /// </summary>
        private int m_numofStoredPoints;
        /// <summary>
        /// Time of the first stored point. ValDateLow, ValDateHigh and EndPointTime add
        /// m_intervalSecs times a point index to it instead of reading that point's own Time.
        /// </summary>
        private DateTime m_firstDataPtTime;
        /// <summary>
        /// Seconds between consecutive points; each point is treated as covering this many seconds
        /// in the time and degree-minute totals.
        /// </summary>
        private int m_intervalSecs;
        /// <summary>
        /// Set only by InitCalcObject; both refresh methods throw while it is false, which is the
        /// state after the parameterless constructor.
        /// </summary>
        private bool m_objInitialized = false;
        /// <summary>
        /// Alarms passed to InitCalcObject; RefreshCalculationsFast enumerates them whenever there
        /// is at least one point, so they must not be null then.
        /// </summary>
        private IMDAlarm[] m_alarms;
        private List<CalcAlarmStats> m_AlarmStats;
        /// <summary>
        /// Replaced with a new list on every RefreshCalculationsFast run that has points, holding
        /// one CalcAlarmStats per alarm in the alarms' order.
        /// </summary>
        public List<CalcAlarmStats> AlarmStats
        {
            get { return m_AlarmStats; }
            set { m_AlarmStats = value; }
        }

        /// <summary>
        /// Pairs a reading with the time it was found; used for the lowest and highest values.
        /// </summary>
        public struct ValueandDate
        {
            public decimal Value;
            public DateTime Date;
        }

        /// <summary>
        /// Flag with a time; backs CalcAlarmTriggered.
        /// </summary>
        public struct ValidandDate
        {
            public bool Valid;
            public DateTime Date;
        }

        /// <summary>
        /// Unsigned duration with a time; backs CalcLongestTime.
        /// </summary>
        public struct TimeandDate
        {
            public UInt64 Time;
            public DateTime Date;
        }

        private double m_average;
        /// <summary>
        /// Cached average. RefreshCalculations stores Average(), which rounds to one decimal as it
        /// sums, while RefreshCalculationsFast stores the plain mean of the raw values, so the two
        /// can differ slightly.
        /// </summary>
        public double CalcAverage
        {
            get { return m_average; }
            set { m_average = value; }
        }
        private double m_median;
        /// <summary>
        /// Same value from either refresh; both sort a copy and average the two middle values for
        /// an even count.
        /// </summary>
        public double CalcMedian
        {
            get { return m_median; }
            set { m_median = value; }
        }
        private double m_range;
        /// <summary>
        /// Highest minus lowest value; zero for a single point.
        /// </summary>
        public double CalcRange
        {
            get { return m_range; }
            set { m_range = value; }
        }

        private ValueandDate m_valDateLow;
        /// <summary>
        /// Lowest value and its time. RefreshCalculations derives the time from the interval and
        /// the index of the first point with that value; RefreshCalculationsFast takes that point's
        /// own Time.
        /// </summary>
        public ValueandDate CalcValDateLow
        {
            get { return m_valDateLow; }
            set { m_valDateLow = value; }
        }
        private ValueandDate m_valDateHigh;
        /// <summary>
        /// Highest value and its time, found the same two ways as the lowest value.
        /// </summary>
        public ValueandDate CalcValDateHigh
        {
            get { return m_valDateHigh; }
            set { m_valDateHigh = value; }
        }


        private DateTime m_endPointTime;
        /// <summary>
        /// Time of the last point: derived from the interval in RefreshCalculations, the last
        /// point's own Time in RefreshCalculationsFast.
        /// </summary>
        public DateTime CalcEndPointTime
        {
            get { return m_endPointTime; }
            set { m_endPointTime = value; }
        }

        private double m_standDev;
        /// <summary>
        /// Sample standard deviation (divided by count minus one), rounded to nine decimals.
        /// RefreshCalculations rounds each reading to one decimal first; RefreshCalculationsFast
        /// does not.
        /// </summary>
        public double CalcStandDev
        {
            get { return m_standDev; }
            set { m_standDev = value; }
        }

        private ValidandDate m_alarmTriggered;
        public ValidandDate CalcAlarmTriggered
        {
            get { return m_alarmTriggered; }
            set { m_alarmTriggered = value; }
        }

        private UInt64 m_timeAlarm;
        public UInt64 CalcTimeAlarm
        {
            get { return m_timeAlarm; }
            set { m_timeAlarm = value; }
        }

        private UInt32 m_events;
        public UInt32 CalcEvents
        {
            get { return m_events; }
            set { m_events = value; }
        }

        private TimeandDate m_longestTime;
        public TimeandDate CalcLongestTime
        {
            get { return m_longestTime; }
            set { m_longestTime = value; }
        }

        private double m_unitMinutes;
        public double CalcUnitMinutes
        {
            get { return m_unitMinutes; }
            set { m_unitMinutes = value; }
        }

        private double m_meanKineticTemp;
        public double CalcMeanKineticTemp
        {
            get { return m_meanKineticTemp; }
            set { m_meanKineticTemp = value; }
        }

        private double m_meanKineticKelvin;
        public double CalcMeanKineticKelvin
        {
            get { return m_meanKineticKelvin; }
            set { m_meanKineticKelvin = value; }
        }

        //Calculated properties not normally stored in a device.

        private TimeSpan? m_tsTimeInRange;
        /// <summary>
        /// Time within LowLimit and HighLimit inclusive. RefreshCalculationsFast sets it only when
        /// the spec has both limits; otherwise it keeps its previous value.
        /// </summary>
        public TimeSpan? TimeInRange
        {
            get { return m_tsTimeInRange; }
            set { m_tsTimeInRange = value; }
        }

        /// <summary>
        /// Length of selected contiguous segment
        /// </summary>
        private TimeSpan? m_tsSegmentLength;
        public TimeSpan? SegmentLength
        {
            get { return m_tsSegmentLength; }
            set { m_tsSegmentLength = value; }
        }

        private decimal m_dTempMonitorStart;
        public decimal TempMonitorStart
        {
            get { return m_dTempMonitorStart; }
            set { m_dTempMonitorStart = value; }
        }

        private decimal? m_dTempMonitorEnd;
        public decimal? TempMonitorEnd
        {
            get { return m_dTempMonitorEnd; }
            set { m_dTempMonitorEnd = value; }
        }

        private decimal? m_dTempSegmentStart;
        public decimal? TempSegmentStart
        {
            get { return m_dTempSegmentStart; }
            set { m_dTempSegmentStart = value; }
        }

        private decimal? m_dTempSegmentEnd;
        public decimal? TempSegmentEnd
        {
            get { return m_dTempSegmentEnd; }
            set { m_dTempSegmentEnd = value; }
        }

        private double? m_dDegreeMinuteBelowHigh;
        public double? DegreeMinuteBelowHigh
        {
            get { return m_dDegreeMinuteBelowHigh; }
            set { m_dDegreeMinuteBelowHigh = value; }
        }

        private double? m_dDegreeMinuteAboveHigh;
        public double? DegreeMinuteAboveHigh
        {
            get { return m_dDegreeMinuteAboveHigh; }
            set { m_dDegreeMinuteAboveHigh = value; }
        }

        private TimeSpan? m_tsTimeBelowHigh;
        public TimeSpan? TimeBelowHigh
        {
            get { return m_tsTimeBelowHigh; }
            set { m_tsTimeBelowHigh = value; }
        }

        /// <summary>
        /// Whole seconds of TimeBelowHigh, with the int cast truncating any fraction. It is null
        /// when TimeBelowHigh is null, as after a fast refresh with a spec that has no HighLimit.
        /// </summary>
        public int? SecondsBelowHigh
        {
            get {
                if (m_tsTimeBelowHigh.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeBelowHigh).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }
        private TimeSpan? m_tsTimeAboveHigh;
        public TimeSpan? TimeAboveHigh
        {
            get { return m_tsTimeAboveHigh; }
            set { m_tsTimeAboveHigh = value; }
        }
        /// <summary>
        /// Same truncating conversion for TimeAboveHigh.
        /// </summary>
        public int? SecondsAboveHigh
        {
            get
            {
                if (m_tsTimeAboveHigh.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeAboveHigh).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }

        private double? m_dDegreeMinuteBelowLow;
        public double? DegreeMinuteBelowLow
        {
            get { return m_dDegreeMinuteBelowLow; }
            set { m_dDegreeMinuteBelowLow = value; }
        }

        private double? m_dDegreeMinuteAboveLow;
        public double? DegreeMinuteAboveLow
        {
            get { return m_dDegreeMinuteAboveLow; }
            set { m_dDegreeMinuteAboveLow = value; }
        }

        private TimeSpan? m_tsTimeAboveLow;
        public TimeSpan? TimeAboveLow
        {
            get { return m_tsTimeAboveLow; }
            set { m_tsTimeAboveLow = value; }
        }

        /// <summary>
        /// Same truncating conversion for TimeAboveLow.
        /// </summary>
        public int? SecondsAboveLow
        {
            get
            {
                if (m_tsTimeAboveLow.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeAboveLow).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }

        private TimeSpan? m_tsTimeBelowLow;
        /// <summary>
        /// Time below LowLimit; named differently from its siblings but filled the same way by
        /// RefreshCalculationsFast.
        /// </summary>
        public TimeSpan? TempTimeBelowLow
        {
            get
            {
                return m_tsTimeBelowLow;
            }
            set
            {
                m_tsTimeBelowLow = value;
            }
        }

        /// <summary>
        /// Same truncating conversion for the time below LowLimit.
        /// </summary>
        public int? SecondsBelowLow
        {
            get
            {
                if (m_tsTimeBelowLow.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeBelowLow).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }

        private double? m_dDegreeMinuteAboveIdeal;
        public double? DegreeMinuteAboveIdeal
        {
            get { return m_dDegreeMinuteAboveIdeal; }
            set { m_dDegreeMinuteAboveIdeal = value; }
        }

        public double? m_dDegreeMinuteBelowIdeal;
        public double? DegreeMinuteBelowIdeal
        {
            get { return m_dDegreeMinuteBelowIdeal; }
            set { m_dDegreeMinuteBelowIdeal = value; }
        }

        private TimeSpan? m_tsTimeAboveIdeal;
        public TimeSpan? TimeAboveIdeal
        {
            get { return m_tsTimeAboveIdeal; }
            set { m_tsTimeAboveIdeal = value; }
        }

        public int? SecondsAboveIdeal
        {
            get
            {
                if (m_tsTimeAboveIdeal.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeAboveIdeal).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }

        private TimeSpan? m_tsTimeBelowIdeal;
        public TimeSpan? TimeBelowIdeal
        {
            get { return m_tsTimeBelowIdeal; }
            set { m_tsTimeBelowIdeal = value; }
        }

        public int? SecondsBelowIdeal
        {
            get
            {
                if (m_tsTimeBelowIdeal.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeBelowIdeal).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Total time above the spec's LimitA, counted as the points strictly above it times the
        /// interval.
        /// </summary>
        private TimeSpan? m_tsTimeAboveLimitA;
        public TimeSpan? TimeAboveLimitA
        {
            get { return m_tsTimeAboveLimitA; }
            set { m_tsTimeAboveLimitA = value; }
        }

        public int? SecondsAboveLimitA
        {
            get
            {
                if (m_tsTimeAboveLimitA.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeAboveLimitA).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }

        private TimeSpan? m_tsTimeBelowLimitA;
        public TimeSpan? TimeBelowLimitA
        {
            get { return m_tsTimeBelowLimitA; }
            set { m_tsTimeBelowLimitA = value; }
        }

        public int? SecondsBelowLimitA
        {
            get
            {
                if (m_tsTimeBelowLimitA.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeBelowLimitA).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }

        private double? m_dDegreeMinuteAboveLimitA;
        public double? DegreeMinuteAboveLimitA
        {
            get { return m_dDegreeMinuteAboveLimitA; }
            set { m_dDegreeMinuteAboveLimitA = value; }
        }

        private double? m_dDegreeMinuteBelowLimitA;
        public double? DegreeMinuteBelowLimitA
        {
            get { return m_dDegreeMinuteBelowLimitA; }
            set { m_dDegreeMinuteBelowLimitA = value; }
        }

        private double? m_dDegreeMinuteAboveLimitB;
        public double? DegreeMinuteAboveLimitB
        {
            get { return m_dDegreeMinuteAboveLimitB; }
            set { m_dDegreeMinuteAboveLimitB = value; }
        }

        private double? m_dDegreeMinuteBelowLimitB;
        public double? DegreeMinuteBelowLimitB
        {
            get { return m_dDegreeMinuteBelowLimitB; }
            set { m_dDegreeMinuteBelowLimitB = value; }
        }

        private TimeSpan? m_tsTimeAboveLimitB;
        public TimeSpan? TimeAboveLimitB
        {
            get { return m_tsTimeAboveLimitB; }
            set { m_tsTimeAboveLimitB = value; }
        }

        public int? SecondsAboveLimitB
        {
            get
            {
                if (m_tsTimeAboveLimitB.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeAboveLimitB).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }

        private TimeSpan? m_tsTimeBelowLimitB;
        public TimeSpan? TimeBelowLimitB
        {
            get { return m_tsTimeBelowLimitB; }
            set { m_tsTimeBelowLimitB = value; }
        }

        public int? SecondsBelowLimitB
        {
            get
            {
                if (m_tsTimeBelowLimitB.HasValue)
                {

                    return (int)((TimeSpan)m_tsTimeBelowLimitB).TotalSeconds;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Optional limit set. Only the five-argument constructor assigns it, and while it is null
        /// RefreshCalculationsFast leaves every limit field untouched.
        /// </summary>
        ITempSpec m_TempSpec;
        private TimeSpan m_tsTimeOutOfRange;
        /// <summary>
        /// Seconds outside the low-high band, set alongside TimeInRange; a reading equal to either
        /// limit counts as in range.
        /// </summary>
        public TimeSpan TimeOutOfRange
        {
            get
            {
                return m_tsTimeOutOfRange;
            }
            set
            {
                m_tsTimeOutOfRange = value;
            }
        }

        private double m_dStandardDeviationPoplution;
        /// <summary>
        /// Population standard deviation (divided by the count), filled only by
        /// RefreshCalculationsFast; zero when there is one point.
        /// </summary>
        public double StandardDeviationPoplution
        {
            get { return m_dStandardDeviationPoplution; }
            set { m_dStandardDeviationPoplution = value; }
        }
        /// <summary>
        /// True when readings are Celsius, false for Fahrenheit; chooses the kelvin conversion in
        /// the mean kinetic temperature methods.
        /// </summary>
        bool m_bCelcius;
        /// <summary>
        /// Leaves the object uninitialized; InitCalcObject must be called before any refresh or
        /// statistic.
        /// </summary>
        public CalcStats()
        {

        }
        /// <summary>
        /// Sets interval, unit and limits before InitCalcObject, so the spec is in place for
        /// RefreshCalculationsFast.
        /// </summary>
        public CalcStats(List<IDatapoint> datapoints, IMDAlarm[] alarms, bool bCelcius, int intervalsecs, ITempSpec tempSpec)
        {
            m_intervalSecs = intervalsecs;
            m_bCelcius = bCelcius;
            m_TempSpec = tempSpec;
            InitCalcObject(datapoints, alarms);
        }
        /// <summary>
        /// Same without a temperature spec, so RefreshCalculationsFast computes no limit figures.
        /// </summary>
        public CalcStats(List<IDatapoint> datapoints, IMDAlarm[] alarms, bool bCelcius, int intervalsecs)
        {
            m_intervalSecs = intervalsecs;
            m_bCelcius = bCelcius;
            InitCalcObject(datapoints, alarms);
        }

        /// <summary>
        /// Stores a reference to the caller's list, not a copy, so later changes to its items are
        /// seen by every method. An empty list throws at datapoints[0] and a null list throws at
        /// Count, in both cases before m_objInitialized is set, and the exception is rethrown.
        /// </summary>
        public void InitCalcObject(List<IDatapoint> datapoints, IMDAlarm[] alarms)
        {
            try
            {
                m_dataPoints = datapoints;
                m_numofStoredPoints = datapoints.Count;
                m_firstDataPtTime = datapoints[0].Time;
                m_alarms = alarms;       
                m_objInitialized = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Average over all stored points, or 0 with no points.
        /// </summary>
        public double Average()
        {
            double calcAvg = 0;
            if (m_numofStoredPoints > 0)
            {
                calcAvg = Average(0, m_numofStoredPoints - 1);
            }
            else
            {
                calcAvg = 0;
            }

            return calcAvg;
        }

        /// <summary>
        /// Rounds each value to one decimal and the running sum to one decimal after every
        /// addition, then divides by the count. Example: 20.04 and 20.06 become 20.0 and 20.1, the
        /// sum is 40.1 and the result is 20.05. An ePoint greater than the stored count is pulled
        /// back to the last index.
        /// </summary>
        public double Average(int sPoint, int ePoint)
        {
            int i;
            double average = 0, calcAvg = 0;
            int numOfPoints = 0;

            if (ePoint > m_numofStoredPoints)
                ePoint = m_numofStoredPoints - 1;

            // calculate the number of points in our range
            numOfPoints = ((ePoint - sPoint) + 1);

            double[] dDataPts = new double[numOfPoints];

            for (i = (sPoint); i <= (ePoint); i++)
            {
                dDataPts[i - (sPoint)] = m_dataPoints[i].FValue;
                dDataPts[i - (sPoint)] = Math.Round(dDataPts[i - (sPoint)], 1);
                average += dDataPts[i - (sPoint)];
                average = Math.Round(average, 1);
            }
            // The count is zero when ePoint is one less than sPoint; the result is then 0.
            if (numOfPoints != 0)
            {
                average = Math.Round(average, 1);
                calcAvg = average / numOfPoints;
            }

            return calcAvg;
        }

        public double Median()
        {
            double calcMedian = 0;
            if (m_numofStoredPoints > 0)
            {
                calcMedian = Median(0, m_numofStoredPoints - 1);
            }
            else
            {
                calcMedian = 0;
            }
            return calcMedian;

        }
        /// <summary>
        /// Copies and sorts the range. An odd count takes index count/2 - 0.5, so 5 points give
        /// index 2; an even count averages indices count/2 - 1 and count/2, so 4 points average
        /// sorted entries 1 and 2. When ePoint is below sPoint the array holds a single 0 and the
        /// result is 0.
        /// </summary>
        public double Median(int sPoint, int ePoint)
        {
            int i;
            double median, tempvalue1, tempvalue2;
            int numOfPoints = ePoint - sPoint + 1;
            if (numOfPoints < 1)
            {
                numOfPoints = 1;

            }

            double[] dDataPts = new double[numOfPoints];

            for (i = (sPoint); i <= (ePoint); i++)
            {
                dDataPts[i - (sPoint)] = m_dataPoints[i].FValue;
            }
            Array.Sort(dDataPts);
            if (numOfPoints % 2 == 0)
            {
                tempvalue1 = dDataPts[(Convert.ToInt32(numOfPoints / 2)) - 1];
                tempvalue2 = dDataPts[Convert.ToInt32(numOfPoints / 2)];
                median = (tempvalue1 + tempvalue2) / 2;
            }
            else
            {
                median = dDataPts[Convert.ToInt32(Convert.ToDouble(numOfPoints) / 2 - 0.5)];
            }
            return median;
        }

        public double Range()
        {
            double calcRange;
            if (m_numofStoredPoints > 0)
            {
                calcRange = Range(0, m_numofStoredPoints - 1);
            }
            else
            {
                calcRange = 0;
            }
            return calcRange;
        }

        /// <summary>
        /// Sorted copy, last entry minus first. A single point gives 0, and ePoint below sPoint
        /// gives 0 from the one-element zero array.
        /// </summary>
        public double Range(int sPoint, int ePoint)
        {
            int i;
            double range;
            int numOfPoints = ePoint - sPoint + 1;
            if (numOfPoints < 1)
            {
                numOfPoints = 1;

            }

            double[] dDataPts = new double[numOfPoints];

            for (i = (sPoint); i <= (ePoint); i++)
            {
                dDataPts[i - (sPoint)] = m_dataPoints[i].FValue;
            }
            Array.Sort(dDataPts);
            range = dDataPts[numOfPoints - 1] - dDataPts[0];
            return range;
        }

        /// <summary>
        /// Lowest value over all points; with no points, Value 0 and the current time.
        /// </summary>
        public ValueandDate ValDateLow()
        {
            ValueandDate valDate;


            if (m_numofStoredPoints > 0)
            {
                valDate = ValDateLow(0, m_numofStoredPoints - 1);
            }
            else
            {
                valDate.Value = 0;
                valDate.Date = DateTime.Now;
            }
            return valDate;

        }

        /// <summary>
        /// Finds the minimum by sorting a copy, then scans from sPoint for the first point with
        /// exactly that value and dates it as the first time plus the interval times its absolute
        /// index. Example: interval 300 and the low first at index 4 give 1200 seconds after the
        /// first point. If no point matches, as when ePoint is below sPoint, Date stays at the
        /// current time.
        /// </summary>
        public ValueandDate ValDateLow(int sPoint, int ePoint)
        {
            int i;
            double valLow;
            int numOfPoints;
            DateTime storeTime = m_firstDataPtTime;
            ValueandDate valDate;

            valDate.Date = DateTime.Now;
            // calculate the number of points in our range
            numOfPoints = ePoint - sPoint + 1;

            if (numOfPoints < 1)
            {
                numOfPoints = 1;
            }

            // Create a new data points array of our calculated size.
            double[] dataPts = new double[numOfPoints];

            for (i = (sPoint); i <= (ePoint); i++)
            {
                dataPts[i - (sPoint)] = m_dataPoints[i].FValue;
            }

            Array.Sort(dataPts);
            valLow = dataPts[0];
            for (i = sPoint; i <= ePoint; i++)
            {
                if (valLow == m_dataPoints[i].FValue)
                {
                    valDate.Date = storeTime.AddSeconds(m_intervalSecs * i);
                    break;
                }
            }
            valDate.Value = (decimal)valLow;


            return valDate;
        }

        /// <summary>
        /// Highest value over all points; with no points, Value 0 and the current time.
        /// </summary>
        public ValueandDate ValDateHigh()
        {
            ValueandDate valDate;


            if (m_numofStoredPoints > 0)
            {
                valDate = ValDateHigh(0, m_numofStoredPoints - 1);
            }
            else
            {
                valDate.Value = 0;
                valDate.Date = DateTime.Now;

            }
            return valDate;
        }


        /// <summary>
        /// Mirror of ValDateLow using the last sorted entry; equal highs resolve to the earliest
        /// index.
        /// </summary>
        public ValueandDate ValDateHigh(int sPoint, int ePoint)
        {
            int i;
            double valHigh;
            int numOfPoints;
            DateTime storeTime = m_firstDataPtTime;
            ValueandDate valDate;

            valDate.Date = DateTime.Now;

            // calculate the number of points in our range
            numOfPoints = ePoint - sPoint + 1;

            if (numOfPoints < 1)
            {
                numOfPoints = 1;
            }

            // Create a new data points array of our calculated size.
            double[] dataPts = new double[numOfPoints];

            for (i = (sPoint); i <= (ePoint); i++)
            {
                dataPts[i - (sPoint)] = m_dataPoints[i].FValue;
            }

            Array.Sort(dataPts);
            valHigh = dataPts[numOfPoints - 1];
            for (i = sPoint; i <= ePoint; i++)
            {
                if (valHigh == m_dataPoints[i].FValue)
                {
                    valDate.Date = storeTime.AddSeconds(m_intervalSecs * i);
                    break;
                }
            }
            valDate.Value = (decimal)valHigh;
            return valDate;
        }

        /// <summary>
        /// Returns the most frequent value. It sorts all values and counts runs of equal entries,
        /// keeping the value of the first run longer than any before it, so ties go to the smaller
        /// value. If no value repeats it returns 0. Example: 3, 1, 3, 2 sorts to 1, 2, 3, 3 and
        /// gives 3. It needs at least one stored point, since values[0] is read.
        /// </summary>
        public double Mode()
        {
            double[] values = new double[m_numofStoredPoints];
            int[] counters = new int[m_numofStoredPoints];

            int maxCounter = 1;
            int counter = 1;
            double maxValue = 0;

            for (int i = 0; i < m_numofStoredPoints; i++)
            {
                values[i] = m_dataPoints[i].FValue;
            }

            Array.Sort(values);
            double temp = values[0];


            for (int i = 1; i < m_numofStoredPoints; i++)
            {
                if (temp == values[i])
                {
                    counter++;
                    if (counter > maxCounter)
                    {
                        maxCounter = counter;
                        maxValue = temp;
                    }
                }
                else
                {
                    counter = 1;
                    temp = values[i];
                }
            }

            return maxValue;

        }

        /// <summary>
        /// Time of the last point; with no points, the first point time.
        /// </summary>
        public DateTime EndPointTime()
        {
            DateTime endtime;
            if (m_numofStoredPoints > 0)
            {
                endtime = (EndPointTime(m_numofStoredPoints - 1));
            }
            else
            {
                endtime = m_firstDataPtTime;
            }
            return endtime;
        }

        /// <summary>
        /// First time plus the interval times ePoint; interval 60 and ePoint 10 give 600 seconds
        /// after the first point.
        /// </summary>
        public DateTime EndPointTime(int ePoint)
        {
            // EndPoint
            if (ePoint > m_numofStoredPoints)
                ePoint = m_numofStoredPoints - 1;

            DateTime eTime = m_firstDataPtTime;
            eTime = eTime.AddSeconds(m_intervalSecs * ePoint);
            return eTime;
        }

        /// <summary>
        /// Sample standard deviation over all points, or 0 with no points.
        /// </summary>
        public double StandDev()
        {
            double calcStdDev;
            if (m_numofStoredPoints > 0)
            {
                calcStdDev = StandDev(0, m_numofStoredPoints - 1);
            }
            else
            {
                calcStdDev = 0;
            }
            return calcStdDev;
        }

        /// <summary>
        /// Sample standard deviation of values rounded to one decimal, taken around the rounded
        /// result of Average, divided by count minus one and rounded to nine decimals. Example: 1,
        /// 2, 3 give average 2, squared deviations summing to 2, and sqrt(2/2) = 1. One point gives
        /// 0.
        /// </summary>
        public double StandDev(int sPoint, int ePoint)
        {
            int i;
            double average;
            double standDev = 0;
            double calcStdDev = 0;
            int numOfPoints = ePoint - sPoint + 1;
            if (numOfPoints < 1)
            {
                numOfPoints = 1;
            }

            double[] dDataPts = new double[numOfPoints];
            average = Average(sPoint, ePoint);
            if (ePoint > m_numofStoredPoints)
                ePoint = m_numofStoredPoints - 1;

            for (i = (sPoint); i <= (ePoint); i++)
            {
                dDataPts[i - (sPoint)] = m_dataPoints[i].FValue;
                dDataPts[i - (sPoint)] = Math.Round(dDataPts[i - (sPoint)], 1);
                
                standDev += ((dDataPts[i - (sPoint)] - average) * (dDataPts[i - (sPoint)] - average));

            }
            if (numOfPoints > 1)
            {
                standDev = standDev / (numOfPoints - 1);
                standDev = Math.Sqrt(standDev);
                calcStdDev = Math.Round(standDev, 9);
            }
            else
            {
                calcStdDev = 0;

            }
            return calcStdDev;

        }

        /// <summary>
        /// Mean kinetic temperature over all points in the readings' unit; 0 with no points.
        /// </summary>
        public double MeanKineticTemp(double MKTActivation = mktActivationC)
        {
            double calc;
            if (m_numofStoredPoints > 0)
            {
                calc = MeanKineticTemp(0, m_numofStoredPoints - 1,MKTActivation);
            }
            else
            {
                calc = 0;

            }
            return calc;
        }

        /// <summary>
        /// Converts the kelvin result back: minus 273.15 for Celsius, or times 1.8 minus 459.67 for
        /// Fahrenheit.
        /// </summary>
        public double MeanKineticTemp(int sPoint, int ePoint, double MKTActivation = mktActivationC)
        {
            double calc = MeanKineticTempKelvin(sPoint, ePoint,MKTActivation);
            if(m_bCelcius)
            {
                return calc - kelvinConstC;
            }
            return 1.8 * calc - kelvinConst;
        }
        /// <summary>
        /// Converts each reading to kelvin and averages exp(constant / T), where constant is minus
        /// the activation energy in J/mol over the gas constant, rounded to two decimals. It
        /// returns constant / ln(average); both are negative, so the result is positive. Example: a
        /// single 25 °C reading gives T = 298.15, ln(exp(-10000/298.15)) = -10000/298.15, and the
        /// result is 298.15 again.
        /// </summary>
        public double MeanKineticTempKelvin(int sPoint, int ePoint, double MKTActivation = mktActivationC)
        {
            int i = 0;
            double mean = 0;
            double ex = 0;
            int numOfPoints;
            double constant = Math.Round((MKTActivation * 1000 / universalGasC) * -1, 2);

            numOfPoints = ePoint - sPoint + 1;
            if (numOfPoints < 1)
            {
                numOfPoints = 1;
            }
            for (i = (sPoint); i <= (ePoint); i++)
            {
                mean = m_dataPoints[i].FValue;
                if(m_bCelcius)
                {
                    mean += kelvinConstC;
                }
                else
                {
                    mean = 0.5555555555555556 * (mean + kelvinConst);
                }
                
                ex = ex + Math.Exp(constant / mean);

            }
            ex = ex / numOfPoints;
            mean = constant / Math.Log(ex);
            return mean;
        }

        /// <summary>
        /// Fills average, median, range, low, high, end time and sample standard deviation through
        /// the per-statistic methods, each making its own pass and copy. It does not touch alarms,
        /// limits or the population deviation.
        /// </summary>
        public void RefreshCalculations()
        {
            try
            {
                if (m_objInitialized == true)
                {
                    m_average = Average();
                    m_median = Median();
                    m_range = Range();
                    m_valDateLow = ValDateLow();
                    m_valDateHigh = ValDateHigh();
                    m_endPointTime = EndPointTime();
                    m_standDev = StandDev();
                }
                else
                {
                    throw new Exception("Object not initialized");
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same precondition, but delegates to the single pass, which also fills alarm statistics,
        /// limit figures, time in range and the population deviation.
        /// </summary>
        public void RefreshCalculationsFast()
        {
            try
            {
                if (m_objInitialized == true)
                {
                    CalculateNonchronologicalSinglePass();
                }
                else
                {
                    throw new Exception("Object not initialized");
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Does nothing with an empty list. Otherwise it reads every point once to sum values and
        /// track low and high, computes average and range from those, and builds alarm statistics.
        /// It then fills the limit fields from ITempSpec, and finally sorts the copied values for
        /// the median and computes both deviations from the unrounded mean.
        /// </summary>
        public void CalculateNonchronologicalSinglePass()
        {

           
            double sum = 0, median;
            int stats = m_dataPoints.Count;
            if (stats > 0)
            {
                
                double[] tempStats;
                tempStats = new double[stats];

                //initialize our low and high, just in case one of our array index doesn't match up to the index of the actual max or min
                m_valDateLow.Date = m_dataPoints[0].Time;
                m_valDateLow.Value = ((decimal)m_dataPoints[0].FValue);
                m_valDateHigh.Date = m_dataPoints[0].Time;
                m_valDateHigh.Value = ((decimal)m_dataPoints[0].FValue);

                //initialize our endpoint, in case the array isnt sorted and the max value is in the middle
                m_endPointTime = m_dataPoints[(int)m_dataPoints.Count-1].Time;



                for (int i = 0; i < stats; i++)
                {
                    tempStats[i] = m_dataPoints[i].FValue;
                    sum = sum + tempStats[i];
                    // Compared as decimal, the type ValueandDate stores; strict comparisons keep
                    // the earliest of equal extremes with its own Time. The cast throws
                    // OverflowException for a NaN or infinite reading.
                    if ((decimal)tempStats[i] < (m_valDateLow.Value))
                    {
                        m_valDateLow.Value = ((decimal)tempStats[i]);
                        m_valDateLow.Date = m_dataPoints[i].Time;
                    }
                    if ((decimal)tempStats[i] > m_valDateHigh.Value)
                    {
                        m_valDateHigh.Value = ((decimal)tempStats[i]);
                        m_valDateHigh.Date = m_dataPoints[i].Time;
                    }

                }
                m_average = sum / stats;
               
                // Taken from the decimal low and high, so it matches the stored extremes exactly.
                m_range = (double)((m_valDateHigh.Value) - (m_valDateLow.Value));


                m_AlarmStats = new List<CalcAlarmStats>();

                // Each CalcAlarmStats gets the same shared list, unit and interval and is
                // refreshed before it is stored.
                foreach (IMDAlarm tempAlarm in m_alarms)
                {
                    
                    CalcAlarmStats tempAlarmStats = new CalcAlarmStats(tempAlarm, m_dataPoints,m_bCelcius,m_intervalSecs);
                    tempAlarmStats.RefreshCalculations();
                    m_AlarmStats.Add(tempAlarmStats);

                }


                // Without a spec, this run changes none of the limit fields and neither in-range
                // time.
                if(m_TempSpec!=null)
                {
                    // For each limit that is set, the above and below figures are computed; for a
                    // missing limit all four related fields are cleared to null. A reading equal
                    // to the limit falls on neither side.
                    if(m_TempSpec.LimitA!=null)
                    {
                        CalcStats.LimitRange Range = CalculateAboveLimit((double)m_TempSpec.LimitA);
                        m_tsTimeAboveLimitA = Range.TotalOverLimit;
                        m_dDegreeMinuteAboveLimitA = Range.DegreeMinuteOver;

                        Range = CalculateBelowLimit((double)m_TempSpec.LimitA);
                        m_tsTimeBelowLimitA = Range.TotalOverLimit;
                        m_dDegreeMinuteBelowLimitA = Range.DegreeMinuteOver;
                    }
                    else
                    {
                        m_tsTimeAboveLimitA = null;
                        m_dDegreeMinuteAboveLimitA = null;

                        m_tsTimeBelowLimitA = null;
                        m_dDegreeMinuteBelowLimitA = null;
                    }

                    if (m_TempSpec.LimitB != null)
                    {
                        CalcStats.LimitRange Range = CalculateAboveLimit((double)m_TempSpec.LimitB);
                        m_tsTimeAboveLimitB = Range.TotalOverLimit;
                        m_dDegreeMinuteAboveLimitB = Range.DegreeMinuteOver;

                        Range = CalculateBelowLimit((double)m_TempSpec.LimitB);
                        m_tsTimeBelowLimitB = Range.TotalOverLimit;
                        m_dDegreeMinuteBelowLimitB = Range.DegreeMinuteOver;
                    }
                    else
                    {
                        m_tsTimeAboveLimitB = null;
                        m_dDegreeMinuteAboveLimitB = null;

                        m_tsTimeBelowLimitB = null;
                        m_dDegreeMinuteBelowLimitB = null;
                    }

                    if (m_TempSpec.IdealLimit != null)
                    {
                        CalcStats.LimitRange Range = CalculateAboveLimit((double)m_TempSpec.IdealLimit);
                        m_tsTimeAboveIdeal = Range.TotalOverLimit;
                        m_dDegreeMinuteAboveIdeal = Range.DegreeMinuteOver;

                        Range = CalculateBelowLimit((double)m_TempSpec.IdealLimit);
                        m_tsTimeBelowIdeal = Range.TotalOverLimit;
                        m_dDegreeMinuteBelowIdeal = Range.DegreeMinuteOver;
                    }
                    else
                    {
                        m_tsTimeAboveIdeal = null;
                        m_dDegreeMinuteAboveIdeal = null;

                        m_tsTimeBelowIdeal = null;
                        m_dDegreeMinuteBelowIdeal = null;
                    }

                    if (m_TempSpec.HighLimit != null)
                    {
                        CalcStats.LimitRange Range = CalculateAboveLimit((double)m_TempSpec.HighLimit);
                        m_tsTimeAboveHigh = Range.TotalOverLimit;
                        m_dDegreeMinuteAboveHigh = Range.DegreeMinuteOver;

                        Range = CalculateBelowLimit((double)m_TempSpec.HighLimit);
                        m_tsTimeBelowHigh = Range.TotalOverLimit;
                        m_dDegreeMinuteBelowHigh = Range.DegreeMinuteOver;
                    }
                    else
                    {
                        m_tsTimeAboveHigh = null;
                        m_dDegreeMinuteAboveHigh = null;

                        m_tsTimeBelowHigh = null;
                        m_dDegreeMinuteBelowHigh = null;
                    }

                    if (m_TempSpec.LowLimit != null)
                    {
                        CalcStats.LimitRange Range = CalculateAboveLimit((double)m_TempSpec.LowLimit);
                        m_tsTimeAboveLow = Range.TotalOverLimit;
                        m_dDegreeMinuteAboveLow = Range.DegreeMinuteOver;

                        Range = CalculateBelowLimit((double)m_TempSpec.LowLimit);
                        m_tsTimeBelowLow = Range.TotalOverLimit;
                        m_dDegreeMinuteBelowLow = Range.DegreeMinuteOver;
                    }
                    else
                    {
                        m_tsTimeAboveLow = null;
                        m_dDegreeMinuteAboveLow = null;

                        m_tsTimeBelowLow = null;
                        m_dDegreeMinuteBelowLow = null;
                    }

                    
                    // Needs both limits; each reading adds one interval to in-range or
                    // out-of-range. Example: interval 60, limits 2 and 8, readings 1, 5, 8 give
                    // 120 seconds in range and 60 out.
                    if (m_TempSpec.HighLimit != null && m_TempSpec.LowLimit != null)
                    {
                        int secondsInRange = 0;
                        int secondsOutRange = 0;
                        foreach (double tempnum in tempStats)
                        {

                            if (tempnum < m_TempSpec.LowLimit.Value || tempnum > m_TempSpec.HighLimit.Value)
                            {
                                secondsOutRange += m_intervalSecs;
                            }
                            else
                            {
                                secondsInRange += m_intervalSecs;
                            }

                        } //end foreach
                        m_tsTimeInRange = new TimeSpan(0, 0, secondsInRange);

                      
                        m_tsTimeOutOfRange = new TimeSpan(0, 0, secondsOutRange);

                    }
                    

                }

                // Sorted only now, after the order-free in-range count; the median needs the order
                // and the deviation sum does not.
                Array.Sort(tempStats);
                if (stats % 2 == 0)
                {
                    double tempvalue1 = tempStats[(Convert.ToInt32(stats / 2)) - 1];
                    double tempvalue2 = tempStats[Convert.ToInt32(stats / 2)];
                    median = (tempvalue1 + tempvalue2) / 2.0;
                }
                else
                {
                    median = tempStats[Convert.ToInt32(Convert.ToDouble(stats) / 2 - 0.5)];
                }
                m_median = median;


                //calculate standard deviation;
                double tempStdDev = 0;
                // Uses the unrounded mean and values, unlike StandDev. Example: 1, 2, 3 give a
                // squared sum of 2, a population value of sqrt(2/3) ≈ 0.816496581 and a sample
                // value of 1.
                foreach (double tempnum in tempStats)
                {
                    tempStdDev = tempStdDev + ((tempnum - m_average) * (tempnum - m_average));
                }
                if (stats > 1)
                {
                    double dPopStandardDeviation = Math.Sqrt(tempStdDev / (double)(stats));
                    m_dStandardDeviationPoplution = Math.Round(dPopStandardDeviation,9);
                    tempStdDev = tempStdDev / ((double)(stats - 1));
                    tempStdDev = Math.Sqrt(tempStdDev);

                    m_standDev = Math.Round(tempStdDev, 9);
                }
                else
                {
                    m_standDev = 0;
                    m_dStandardDeviationPoplution = 0;
                }
            }
        }

        /// <summary>
        /// Result of one limit scan. NowOfPointOver counts the points past the limit, and
        /// TotalOverLimit is that count times the interval. LongestOverLimit is the longest run of
        /// consecutive such points times the interval. DegreeMinuteOver sums each point's distance
        /// past the limit times the interval, divided by 60. The below-limit scan reuses these
        /// fields for distances under the limit.
        /// </summary>
        struct LimitRange
        {
            public TimeSpan LongestOverLimit;
            public TimeSpan TotalOverLimit;
            public double DegreeMinuteOver;
            public int NowOfPointOver;
        }

        private void CalculateNumericalSinglePass()
        {

        }
        /// <summary>
        /// Computes the same low, high, end time, average, range and median as the single pass
        /// above, without alarms, limits or deviations.
        /// </summary>
        private void CalculateChronologicalSinglePass()
        {

            double sum = 0, median;
            int stats = m_dataPoints.Count;
            if (stats > 0)
            {
                double[] tempStats;
                tempStats = new double[stats];

                //initialize our low and high, just in case one of our array index doesn't match up to the index of the actual max or min
                m_valDateLow.Date = m_dataPoints[0].Time;
                m_valDateLow.Value = ((decimal)m_dataPoints[0].FValue);
                m_valDateHigh.Date = m_dataPoints[0].Time;
                m_valDateHigh.Value = ((decimal)m_dataPoints[0].FValue);

                //initialize our endpoint, in case the array isnt sorted and the max value is in the middle
                m_endPointTime = m_dataPoints[(int)m_dataPoints.Count - 1].Time;

                for (int i = 0; i < stats; i++)
                {
                    tempStats[i] = m_dataPoints[i].FValue;
                    sum = sum + tempStats[i];
                    if ((decimal)tempStats[i] < (m_valDateLow.Value))
                    {
                        m_valDateLow.Value = ((decimal)tempStats[i]);
                        m_valDateLow.Date = m_dataPoints[i].Time;
                    }
                    if ((decimal)tempStats[i] > m_valDateHigh.Value)
                    {
                        m_valDateHigh.Value = ((decimal)tempStats[i]);
                        m_valDateHigh.Date = m_dataPoints[i].Time;
                    }
                }
                m_average = sum / stats;
                m_range = (double)((m_valDateHigh.Value) - (m_valDateLow.Value));
                Array.Sort(tempStats);
                if (stats % 2 == 0)
                {
                    double tempvalue1 = tempStats[(Convert.ToInt32(stats / 2)) - 1];
                    double tempvalue2 = tempStats[Convert.ToInt32(stats / 2)];
                    median = (tempvalue1 + tempvalue2) / 2.0;
                }
                else
                {
                    median = tempStats[Convert.ToInt32(Convert.ToDouble(stats) / 2 - 0.5)];
                }
                m_median = median;
            }
        }

        /// <summary>
        /// Counts readings strictly above Limit; for each, the excess times the interval adds to
        /// degree-seconds, and runs are measured in points. Example: interval 60, Limit 8, readings
        /// 9, 10, 7 give 60 + 120 = 180 degree-seconds, so 3 degree-minutes, 120 seconds over and a
        /// longest run of 120 seconds.
        /// </summary>
        private LimitRange CalculateAboveLimit(double Limit)
        {
            LimitRange returnRange=new LimitRange();
            bool bIsOverLimit = false;

            TimeSpan longestOverLimit = new TimeSpan(0);
            TimeSpan resetOverLimit = new TimeSpan(0);
            long thisCountOver = 0;
            List<long> intstore = new List<long>();
            decimal degreeMinuteOver = 0;
            for (int i=0;i<m_numofStoredPoints;i++)
            {
                if (m_dataPoints[i].FValue> Limit)
                {
                    degreeMinuteOver += (decimal)((m_dataPoints[i].FValue - Limit) * m_intervalSecs);
                    returnRange.NowOfPointOver++;
                    // The first point of a run only sets the flag; it is counted by the +1 added
                    // when the run closes, so a run of three points records 3.
                    if(bIsOverLimit)
                    {
                        thisCountOver = thisCountOver+1;
                    }
                    else
                    {
                        bIsOverLimit = true;
                    }
                }
                else
                {
                    if(bIsOverLimit)
                    {
                        thisCountOver =thisCountOver+1;
                        intstore.Add(thisCountOver);
                        bIsOverLimit = false;
                        thisCountOver = 0;
                    }
                }
            }

            // Closes a run that reaches the last point, since the loop has no later point to end
            // it.
            if (bIsOverLimit == true)
            {
                thisCountOver = thisCountOver + 1;
                 intstore.Add(thisCountOver);
                bIsOverLimit = false;
                thisCountOver = 0;
            }

            long Total = returnRange.NowOfPointOver * m_intervalSecs;
            // Sorted ascending so the last entry is the longest run; with no runs,
            // LongestOverLimit stays zero.
            intstore.Sort();
            if(intstore.Count>0)
            {
                long longestValue = intstore[intstore.Count - 1];
                returnRange.LongestOverLimit = new TimeSpan(0, 0, (int)(longestValue * m_intervalSecs));
            }
                
            returnRange.TotalOverLimit = new TimeSpan(0, 0, (int) Total);
            // Converts degree-seconds to degree-minutes.
            returnRange.DegreeMinuteOver = (double)(degreeMinuteOver / 60);

            return returnRange;
        }

        /// <summary>
        /// Mirror of CalculateAboveLimit for readings strictly below Limit, adding Limit minus the
        /// reading; the Over-named fields hold the below figures. Example: interval 60, Limit 2,
        /// readings 1, 0.5, 3 give 60 + 90 = 150 degree-seconds, 2.5 degree-minutes and 120 seconds
        /// below.
        /// </summary>
        private LimitRange CalculateBelowLimit(double Limit)
        {
            LimitRange returnRange = new LimitRange();

            bool bIsOverLimit = false;

            TimeSpan longestOverLimit = new TimeSpan(0);
            TimeSpan resetOverLimit = new TimeSpan(0);
            long thisCountOver = 0;
            decimal degreeMinuteOver = 0;

            List<long> intstore = new List<long>();
            for (int i = 0; i < m_numofStoredPoints; i++)
            {
                if (m_dataPoints[i].FValue < Limit)
                {
                    degreeMinuteOver += (decimal)((Limit - m_dataPoints[i].FValue) * m_intervalSecs);
                    returnRange.NowOfPointOver++;
                    if (bIsOverLimit)
                    {
                        thisCountOver = thisCountOver + 1;
                    }
                    else
                    {
                        bIsOverLimit = true;
                    }
                }
                else
                {
                    if (bIsOverLimit)
                    {
                        thisCountOver = thisCountOver + 1;
                        intstore.Add(thisCountOver);
                        bIsOverLimit = false;
                        thisCountOver = 0;
                    }
                }
            }

            if (bIsOverLimit == true)
            {
                thisCountOver = thisCountOver + 1;
                intstore.Add(thisCountOver);
                bIsOverLimit = false;
                thisCountOver = 0;
            }

            long Total = returnRange.NowOfPointOver * m_intervalSecs;
            intstore.Sort();
            if (intstore.Count > 0)
            {
                long longestValue = intstore[intstore.Count - 1];
                returnRange.LongestOverLimit = new TimeSpan(0, 0, (int)(longestValue * m_intervalSecs));
            }

            returnRange.TotalOverLimit = new TimeSpan(0, 0, (int)Total);
            returnRange.DegreeMinuteOver = (double)(degreeMinuteOver / 60);

            return returnRange;
        }


    }
}
