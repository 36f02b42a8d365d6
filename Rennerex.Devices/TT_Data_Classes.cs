/*
 * Holds a logger's humidity readings as points taken at a fixed interval from a start time, and
 * computes summary statistics and alarm figures over them. Most statistics have a no-argument
 * form. When NumofStoredPoints is nonzero, that form forwards to a ranged overload over indices 0
 * to NumofStoredPoints - 1; otherwise it returns a default such as zero or DateTime.Now. A
 * reading's time is never stored but derived as FirstDataPtTime plus IntervalSecs times the
 * point's index. The alarm methods share the mode, type, limit and threshold set through the
 * properties, which must be set before those methods are called.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;


namespace Rennerex.Devices
{
    /// <summary>
    /// Fixed GUID that identifies this class to COM interop.
    /// </summary>
    [GuidAttribute("924D21EF-0573-4d32-A124-50C926D3C983")]
    public class TT_HumidData
    {
        public enum Alarms { ALRM_CONTINUOUS_AOT, ALRM_CUMULATIVE_AOT, ALRM_CONTINUOUS_T0T, ALRM_CUMULATIVE_TOT, ALRM_DISABLED };	// AOT = Above or Below Threshold; T0T = Time out of Threshold
        public enum Alarm_ { HIGH, LOW };

        /// <summary>
        /// Pairs an extreme humidity reading with the time of the point where it occurs.
        /// </summary>
        public struct HumidandDate
        {
            public float Humidity;
            public DateTime Date;
        }
        /// <summary>
        /// Pairs a duration in seconds with the time at which that duration starts.
        /// </summary>
        public struct TimeandDate
        {
            public UInt64 Time;
            public DateTime Date;
        }
        /// <summary>
        /// Pairs an alarm result flag with the time of the point that decided it.
        /// </summary>
        public struct ValidandDate
        {
            public Boolean Valid;
            public DateTime Date;
        }
        public struct PointVal
        {
            public float Humidity;
            public Boolean marked;
        }

        /// <summary>
        /// Every derived timestamp is FirstDataPtTime plus this value multiplied by a point index.
        /// A value of 0 makes all points share one time.
        /// </summary>
        public uint IntervalSecs;		// the time between each reading
        /// <summary>
        /// Time of the point at index 0, and the base for every date the methods return.
        /// </summary>
        public DateTime FirstDataPtTime;
        /// <summary>
        /// Only the XML helper below reads HiAlarm and LoAlarm; the alarm calculations compare
        /// against alarmLimit instead.
        /// </summary>
        public float HiAlarm;
        public float LoAlarm;
        Alarms alarmType;
        Alarm_ alarmMode;
        uint alarmThreshold;
        float alarmLimit;
        /// <summary>
        /// Readings are indexed from 0. The statistics read indices up to NumofStoredPoints - 1, so
        /// the array must hold at least that many entries.
        /// </summary>
        public PointVal[] PointValArray;
        /// <summary>
        /// Count of valid readings. It drives every no-argument overload and may differ from
        /// PointValArray.Length when set by hand.
        /// </summary>
        public UInt32 NumofStoredPoints;

        /// <summary>
        /// These fragments format values with Convert.ToString, so number and date text follow the
        /// current culture.
        /// </summary>
        protected String IntervalSecsXml { get { return "<IntervalSecs>" + Convert.ToString(IntervalSecs) + "</IntervalSecs>"; } }
        String FirstDataPtTimeXml { get { return "<FirstDataPtTime>" + Convert.ToString(FirstDataPtTime) + "</FirstDataPtTime>"; } }
        protected String HiAlarmXml { get { return "<HiAlarm>" + Convert.ToString(HiAlarm) + "</HiAlarm>"; } }
        protected String LoAlarmXml { get { return "<LoAlarm>" + Convert.ToString(LoAlarm) + "</LoAlarm>"; } }

        /// <summary>
        /// The alarm settings are plain storage. They take effect only when an alarm method reads
        /// them.
        /// </summary>
        public Alarms AlarmType { get { return alarmType; } set { alarmType = value; } }
        public Alarm_ AlarmMode { get { return alarmMode; } set { alarmMode = value; } }
        public uint AlarmThreshold { get { return alarmThreshold; } set { alarmThreshold = value; } }
        public float AlarmLimit { get { return alarmLimit; } set { alarmLimit = value; } }

        public String Units { get { return "Percent"; } }

        /// <summary>
        /// Leaves PointValArray null and NumofStoredPoints at 0. Callers must allocate the array
        /// and set the count before using the ranged overloads.
        /// </summary>
        public TT_HumidData()
        {
        }

        /// <summary>
        /// Allocates storage but does not change NumofStoredPoints, so the caller must set the
        /// count separately to match what it fills.
        /// </summary>
        public void InitTT_HumidData(UInt32 size)
        {
            PointValArray = new PointVal[size];
        }

        /// <summary>
        /// Allocates the array and treats every slot as a stored point. Unfilled entries read as
        /// humidity 0.
        /// </summary>
        public TT_HumidData(UInt32 size)
        {
            PointValArray = new PointVal[size];
            NumofStoredPoints = size;
        }

        public double Average()
        {
            if (NumofStoredPoints != 0)
                return Average(0, NumofStoredPoints - 1);
            else
                return 0;
        }

        /// <summary>
        /// Each reading is rounded to one decimal before summing, and the running sum is re-rounded
        /// after each addition. For 45.26 and 45.34 the values become 45.3 + 45.3 = 90.6, and the
        /// result is 90.6 / 2 = 45.3.
        /// </summary>
        public double Average(UInt32 sPoint, UInt32 ePoint)
        {
            uint x;
            double sum = 0;
            double ave = 0;
            uint arrayLength = 0;

            // Pulls an end index above the stored count back to the last stored point.
            if (ePoint > NumofStoredPoints)
            {
                ePoint = NumofStoredPoints - 1;
            }

            // Unsigned arithmetic: sPoint must not exceed ePoint for the length to be meaningful.
            arrayLength = (ePoint - sPoint) + 1;
            double[] arr = new double[arrayLength];

            for (x = sPoint; x <= ePoint; x++)
            {
                arr[x - sPoint] = PointValArray[x].Humidity;
                arr[x - sPoint] = Math.Round(arr[x - sPoint], 1);
                sum += arr[x - sPoint];
                sum = Math.Round(sum, 1);
            }

            if (arrayLength != 0)
            {
                sum = Math.Round(sum, 1);
                ave = sum / arrayLength;
            }

            return ave;
        }

        public float Median()
        {
            if (NumofStoredPoints != 0)
                return Median(0, NumofStoredPoints - 1);
            else
                return 0;
        }

        /// <summary>
        /// Sorts a copy of the range, so PointValArray keeps its order. An even count averages the
        /// two middle values: sorted 10, 20, 30, 40 gives indices 1 and 2 and a median of 25.
        /// </summary>
        public float Median(uint sPoint, uint ePoint)
        {
            uint x;
            float med;
            float first;
            float second;
            uint total = (ePoint - sPoint) + 1;

            // total is unsigned, so it is below 1 only when it is 0; the clamp keeps the array at
            // least one element long.
            if (total < 1)
                total = 1;

            float[] arr = new float[total];
            for (x = sPoint; x <= ePoint; x++)
            {
                arr[x - sPoint] = PointValArray[x].Humidity;
            }

            Array.Sort(arr);
            if ((total % 2) == 0)	// Check for multiple
            {
                first = arr[Convert.ToInt16(total / 2) - 1];
                second = arr[Convert.ToInt16(total / 2)];

                med = (first + second) / 2;
            }
            else
            {
                // For an odd count, integer division picks the middle index: total 5 gives index
                // 2.
                med = arr[total / 2];
            }

            return med;
        }

        public float Range()
        {
            if (NumofStoredPoints != 0)
                return Range(0, NumofStoredPoints - 1);
            else
                return 0;
        }

        /// <summary>
        /// Range is largest minus smallest after sorting a copy of the readings; readings 40.5,
        /// 38.0 and 42.0 give 4.0.
        /// </summary>
        public float Range(uint sPoint, uint ePoint)
        {
            uint x;
            float tmpRange;
            uint total = ((ePoint - sPoint) + 1);

            if (total < 1)
                total = 1;

            float[] arr = new float[total];
            for (x = sPoint; x <= ePoint; x++)
            {
                arr[x - sPoint] = PointValArray[x].Humidity;
            }

            Array.Sort(arr);

            tmpRange = arr[(total - 1)] - arr[0];

            return tmpRange;
        }

        public HumidandDate HumidDateLowPercentage()
        {
            HumidandDate Hd;

            if (NumofStoredPoints != 0)
            {
                Hd = HumidDateLowPercentage(0, NumofStoredPoints - 1);
            }
            else
            {
                Hd.Humidity = 0;
                Hd.Date = DateTime.Now;
            }

            return Hd;
        }

        /// <summary>
        /// Finds the smallest reading by sorting a copy, then scans the original order for the
        /// first point with that value to date it. Ties resolve to the earliest index.
        /// </summary>
        public HumidandDate HumidDateLowPercentage(uint sPoint, uint ePoint)
        {
            uint x;
            DateTime tmpFDPT = FirstDataPtTime;
            float arrLowest;
            uint total;

            HumidandDate Hd;
            // Default date if the scan below finds no matching point.
            Hd.Date = DateTime.Now;
            total = (ePoint - sPoint) + 1;

            if (total < 1)
                total = 1;

            float[] arr = new float[total];
            for (x = sPoint; x <= ePoint; x++)
            {
                arr[x - sPoint] = PointValArray[x].Humidity;
            }

            Array.Sort(arr);

            arrLowest = arr[0];
            for (x = sPoint; x <= ePoint; x++)
            {
                if (arrLowest == PointValArray[x].Humidity)
                {
                    // x is the absolute index, not the offset from sPoint, so the time is measured
                    // from FirstDataPtTime. With a start of 08:00, 60-second intervals and the
                    // lowest value at index 3, the date is 08:03.
                    Hd.Date = tmpFDPT.AddSeconds(IntervalSecs * x);
                    break;
                }
            }

            Hd.Humidity = arrLowest;
            return Hd;
        }

        public HumidandDate HumidDateHighPercentage()
        {
            HumidandDate Hd;

            if (NumofStoredPoints != 0)
            {
                Hd = HumidDateHighPercentage(0, NumofStoredPoints - 1);
            }
            else
            {
                Hd.Humidity = 0;
                Hd.Date = DateTime.Now;
            }

            return Hd;
        }

        /// <summary>
        /// Mirror of HumidDateLowPercentage that takes the last element of the sorted copy, and
        /// dates the first point in original order that holds it.
        /// </summary>
        public HumidandDate HumidDateHighPercentage(uint sPoint, uint ePoint)
        {
            uint x;
            DateTime tmpFDPT = FirstDataPtTime;
            float arrHighest;
            uint total;

            HumidandDate Hd;
            Hd.Date = DateTime.Now;
            total = (ePoint - sPoint) + 1;

            if (total < 1)
                total = 1;

            float[] arr = new float[total];
            for (x = sPoint; x <= ePoint; x++)
            {
                arr[x - sPoint] = PointValArray[x].Humidity;
            }

            Array.Sort(arr);

            arrHighest = arr[(total - 1)];
            for (x = sPoint; x <= ePoint; x++)
            {
                if (arrHighest == PointValArray[x].Humidity)
                {
                    Hd.Date = tmpFDPT.AddSeconds(IntervalSecs * x);
                    break;
                }
            }

            Hd.Humidity = arrHighest;
            return Hd;
        }

        /// <summary>
        /// Works on all stored points only. It sorts a copy so equal values sit together, then
        /// measures each run of equal values.
        /// </summary>
        public float Mode()
        {
            int count = 1;
            int tempCount = 1;

            float[] arr = new float[NumofStoredPoints];

            float tmpMode = 0;
            float popularValue;

            for (int x = 0; x < NumofStoredPoints; x++)
            {
                arr[x] = PointValArray[x].Humidity;
            }

            Array.Sort(arr);

            // The empty check comes after the array is built, which is harmless because a
            // zero-length array and loop do nothing.
            if (NumofStoredPoints == 0)
                return 0;

            popularValue = arr[0];

            // Only a run longer than any earlier run replaces the mode, so ties go to the smaller
            // value. If no value repeats, tmpMode stays 0 and 0 is returned. Sorted 20, 21, 21, 22
            // gives 21.
            for (int x = 1; x < NumofStoredPoints; x++)
            {
                if (popularValue == arr[x])
                {
                    tempCount += 1;
                    if (tempCount > count)
                    {
                        count = tempCount;
                        tmpMode = popularValue;
                    }
                }
                else
                {
                    tempCount = 1;
                    popularValue = arr[x];
                }
            }

            return tmpMode;
        }

        public DateTime EndPointTime()
        {
            DateTime dt;

            if (NumofStoredPoints != 0)
                dt = EndPointTime(NumofStoredPoints - 1);
            else
                dt = FirstDataPtTime;

            return dt;
        }

        /// <summary>
        /// Time of point ePoint: with 10 stored points and a 60-second interval, the last point
        /// (index 9) falls 540 seconds after FirstDataPtTime.
        /// </summary>
        public DateTime EndPointTime(UInt32 ePoint)
        {
            if (ePoint > NumofStoredPoints)
            {
                ePoint = NumofStoredPoints - 1;
            }

            DateTime tmpDT = FirstDataPtTime;
            tmpDT = tmpDT.AddSeconds(IntervalSecs * ePoint);

            return tmpDT;
        }

        public double StandDev()
        {
            if (NumofStoredPoints != 0)
                return StandDev(0, NumofStoredPoints - 1);
            return 0;
        }

        /// <summary>
        /// Sample standard deviation: squared deviations from the rounded average are divided by n
        /// - 1, and the square root is rounded to nine decimals. Readings 10.0 and 12.0 give an
        /// average of 11, a sum of 2, 2 / 1 = 2, and a result of 1.414213562.
        /// </summary>
        public double StandDev(uint sPoint, uint ePoint)
        {
            uint x;
            double arrAve;
            double arrRoot = 0;
            double arrDeviation = 0;
            // The length is taken before the ePoint clamp below, so the divisor uses the requested
            // range size.
            uint arrayLength = ((ePoint - sPoint) + 1);

            if (arrayLength < 1)
            {
                arrayLength = 1;
            }

            double[] arr = new double[arrayLength];

            // Average applies the same one-decimal rounding, so the mean and the deviations below
            // are on the same footing.
            arrAve = Average(sPoint, ePoint);

            if (ePoint > NumofStoredPoints)
            {
                ePoint = NumofStoredPoints - 1;
            }

            for (x = sPoint; x <= ePoint; x++)
            {
                arr[x - sPoint] = PointValArray[x].Humidity;
                arr[x - sPoint] = Math.Round(arr[x - sPoint], 1);
                arrDeviation += ((arr[x - sPoint] - arrAve) * (arr[x - sPoint] - arrAve));
            }

            // A single point has no spread, and dividing by n - 1 = 0 is avoided by returning 0.
            if (arrayLength > 1)
            {
                arrDeviation /= (arrayLength - 1);
                arrRoot = Math.Sqrt(arrDeviation);
                arrDeviation = Math.Round(arrRoot, 9);
            }
            else
            {
                arrDeviation = 0;
            }

            return arrDeviation;
        }

        public ValidandDate AlarmTriggered()
        {
            ValidandDate Vd;

            if (NumofStoredPoints != 0)
            {
                Vd = AlarmTriggered(0, NumofStoredPoints - 1);
            }
            else
            {
                Vd.Valid = false;
                Vd.Date = DateTime.Now;
            }

            return Vd;
        }

        /// <summary>
        /// Only the CONTINUOUS_T0T and CUMULATIVE_TOT types scan the readings. The AOT and DISABLED
        /// cases return Valid false with the current time. HIGH mode counts rounded readings above
        /// alarmLimit and LOW mode counts those below it. When the count reaches alarmThreshold,
        /// Valid is set and the date is the time of that point.
        /// </summary>
        public ValidandDate AlarmTriggered(uint sPoint, uint ePoint)
        {
            ValidandDate Vd;
            Vd.Date = DateTime.Now;
            Vd.Valid = false;
            int count = 0;
            double tmpCurrHum;

            switch (alarmMode)
            {
                case Alarm_.HIGH:
                    switch (alarmType)
                    {
                        case Alarms.ALRM_CONTINUOUS_AOT:
                            break;
                        case Alarms.ALRM_CONTINUOUS_T0T:
                            // Continuous counting resets on any reading back within the limit.
                            // With limit 60, threshold 3 and readings 61, 62, 59, 61, 61, 61, the
                            // counts are 1, 2, 0, 1, 2, 3, and the alarm fires at index 5.
                            for (uint x = sPoint; x <= ePoint; x++)
                            {
                                tmpCurrHum = PointValArray[x].Humidity;
                                tmpCurrHum = Math.Round(tmpCurrHum, 1);
                                if (tmpCurrHum > alarmLimit)
                                {
                                    count += 1;
                                    if (count >= alarmThreshold)
                                    {
                                        Vd.Valid = true;
                                        Vd.Date = FirstDataPtTime.AddSeconds(IntervalSecs * x);
                                        // This break leaves the for loop, not the switch, so the
                                        // first point to reach the threshold decides the date.
                                        break;
                                    }
                                }
                                else
                                {
                                    count = 0;
                                }
                            }
                            break;
                        case Alarms.ALRM_CUMULATIVE_AOT:
                            break;
                        case Alarms.ALRM_CUMULATIVE_TOT:
                            // Cumulative counting never resets. The same readings 61, 62, 59, 61
                            // reach a count of 3 at index 3, earlier than the continuous case.
                            for (uint x = sPoint; x <= ePoint; x++)
                            {
                                tmpCurrHum = PointValArray[x].Humidity;
                                tmpCurrHum = Math.Round(tmpCurrHum, 1);
                                if (tmpCurrHum > alarmLimit)
                                {
                                    count += 1;
                                    if (count >= alarmThreshold)
                                    {
                                        Vd.Valid = true;
                                        Vd.Date = FirstDataPtTime.AddSeconds(IntervalSecs * x);
                                        break;
                                    }
                                }
                            }
                            break;
                        case Alarms.ALRM_DISABLED:
                            break;
                    }
                    break;
                case Alarm_.LOW:
                    switch (alarmType)
                    {
                        case Alarms.ALRM_CONTINUOUS_AOT:
                            break;
                        case Alarms.ALRM_CONTINUOUS_T0T:
                            // LOW mirror of the continuous check: consecutive readings below
                            // alarmLimit, reset by any reading at or above it.
                            for (uint x = sPoint; x <= ePoint; x++)
                            {
                                tmpCurrHum = PointValArray[x].Humidity;
                                tmpCurrHum = Math.Round(tmpCurrHum, 1);
                                if (tmpCurrHum < alarmLimit)
                                {
                                    count += 1;
                                    if (count >= alarmThreshold)
                                    {
                                        Vd.Valid = true;
                                        Vd.Date = FirstDataPtTime.AddSeconds(IntervalSecs * x);
                                        break;
                                    }
                                }
                                else
                                {
                                    count = 0;
                                }
                            }
                            break;
                        case Alarms.ALRM_CUMULATIVE_AOT:
                            break;
                        case Alarms.ALRM_CUMULATIVE_TOT:
                            // LOW mirror of the cumulative check: every reading below alarmLimit
                            // adds to the count, with no reset.
                            for (uint x = sPoint; x <= ePoint; x++)
                            {
                                tmpCurrHum = PointValArray[x].Humidity;
                                tmpCurrHum = Math.Round(tmpCurrHum, 1);
                                if (tmpCurrHum < alarmLimit)
                                {
                                    count += 1;
                                    if (count >= alarmThreshold)
                                    {
                                        Vd.Valid = true;
                                        Vd.Date = FirstDataPtTime.AddSeconds(IntervalSecs * x);
                                        break;
                                    }
                                }
                            }
                            break;
                        case Alarms.ALRM_DISABLED:
                            break;
                    }
                    break;
            }

            return Vd;
        }

        public UInt64 TimeAlarm()
        {
            UInt64 ret;
            if (NumofStoredPoints != 0)
                ret = TimeAlarm(0, NumofStoredPoints - 1);
            else
                ret = 0;
            return ret;
        }

        /// <summary>
        /// Total seconds spent beyond the limit: the number of points above (HIGH) or below (LOW)
        /// alarmLimit, times IntervalSecs. Four such points at 300-second intervals give 1200.
        /// Unlike the other alarm methods, readings are compared unrounded.
        /// </summary>
        public UInt64 TimeAlarm(uint sPoint, uint ePoint)
        {
            uint x = 0;
            UInt64 count = 0;
            UInt64 timeAlarmSecs;
            uint arrayLength = ((ePoint - sPoint) + 1);

            if (arrayLength < 1)
            {
                arrayLength = 1;
            }

            float[] arr = new float[arrayLength];

            switch (alarmMode)
            {
                case Alarm_.HIGH:
                    for (x = sPoint; x <= ePoint; x++)
                    {
                        arr[x - sPoint] = PointValArray[x].Humidity;
                        if (arr[x - sPoint] > alarmLimit)
                        {
                            count += 1;
                        }
                    }
                    break;
                case Alarm_.LOW:
                    for (x = sPoint; x <= ePoint; x++)
                    {
                        arr[x - sPoint] = PointValArray[x].Humidity;
                        if (arr[x - sPoint] < alarmLimit)
                        {
                            count += 1;
                        }
                    }
                    break;
            }
            // count is 64-bit, so the product is computed in 64 bits.
            timeAlarmSecs = count * IntervalSecs;

            return timeAlarmSecs;
        }

        public UInt32 Events()
        {
            UInt32 ret;
            if (NumofStoredPoints != 0)
                ret = Events(0, NumofStoredPoints - 1);
            else
                ret = 0;
            return ret;
        }
        /// <summary>
        /// Counts separate excursions beyond alarmLimit: a point adds one only when the point
        /// before it was within the limit or the range is just starting. With HIGH mode, limit 60
        /// and readings 61, 62, 59, 61, the result is 2.
        /// </summary>
        public UInt32 Events(uint sPoint, uint ePoint)
        {
            uint x = 0;
            uint total = 0;
            uint arrayLength = ((ePoint - sPoint) + 1);

            if (arrayLength < 1)
            {
                arrayLength = 1;
            }

            double[] arr = new double[arrayLength];

            // Starts true so that a range opening beyond the limit counts as an excursion at its
            // first point.
            Boolean firstTimeOut = true;

            switch (alarmMode)
            {
                case Alarm_.HIGH:
                    for (x = sPoint; x <= ePoint; x++)
                    {
                        arr[x - sPoint] = PointValArray[x].Humidity;
                        arr[x - sPoint] = Math.Round(arr[x - sPoint], 1);
                        if (arr[x - sPoint] > alarmLimit)
                        {
                            if (firstTimeOut)
                            {
                                total += 1;
                                firstTimeOut = false;
                            }
                        }
                        else
                        {
                            firstTimeOut = true;
                        }
                    }
                    break;
                case Alarm_.LOW:
                    for (x = sPoint; x <= ePoint; x++)
                    {
                        arr[x - sPoint] = PointValArray[x].Humidity;
                        arr[x - sPoint] = Math.Round(arr[x - sPoint], 1);
                        if (arr[x - sPoint] < alarmLimit)
                        {
                            if (firstTimeOut)
                            {
                                total += 1;
                                firstTimeOut = false;
                            }
                        }
                        else
                        {
                            firstTimeOut = true;
                        }
                    }
                    break;
            }

            return total;
        }

        public TimeandDate LongestTime()
        {
            TimeandDate LtD;

            if (NumofStoredPoints != 0)
            {
                LtD = LongestTime(0, NumofStoredPoints - 1);
            }
            else
            {
                LtD.Time = 0;
                LtD.Date = DateTime.Now;
            }
            return LtD;
        }

        /// <summary>
        /// Finds the longest run of consecutive points beyond alarmLimit. It returns that run's
        /// length times IntervalSecs and the time of its first point. A strict comparison keeps the
        /// earliest of equal runs. If no point is beyond the limit, Time is 0 and Date is
        /// FirstDataPtTime.
        /// </summary>
        public TimeandDate LongestTime(uint sPoint, uint ePoint)
        {
            uint x = 0;
            uint timeAlarmCounts = 0;
            uint longestIntervalCount = 0;
            uint currIntervalCount = 0;
            uint intervalStart = 0;

            uint total;
            UInt64 longTime;
            DateTime tmpFDPT = FirstDataPtTime;

            total = ((ePoint - sPoint) + 1);

            if (total < 1)
                total = 1;

            TimeandDate LtD;

            double[] arr = new double[total];

            switch (alarmMode)
            {
                case Alarm_.HIGH:
                    for (x = sPoint; x <= ePoint; x++)
                    {
                        arr[x - sPoint] = PointValArray[x].Humidity;
                        arr[x - sPoint] = Math.Round(arr[x - sPoint], 1);
                        if (arr[x - sPoint] > alarmLimit)
                        {
                            if (currIntervalCount == 0)
                            {
                                intervalStart = x;
                                currIntervalCount = 1;
                            }
                            else
                            {
                                currIntervalCount += 1;
                            }
                            if (currIntervalCount > longestIntervalCount)
                            {
                                longestIntervalCount = currIntervalCount;
                                // timeAlarmCounts holds the start index of the longest run so far,
                                // not a count. Readings 61, 59, 61, 62, 63 with limit 60 leave it
                                // at 2 with a length of 3.
                                timeAlarmCounts = intervalStart;
                            }
                        }
                        else
                        {
                            // Any point within the limit ends the current run, so the next
                            // excursion starts a fresh run and index.
                            intervalStart = 0;
                            currIntervalCount = 0;
                        }
                    }
                    break;
                case Alarm_.LOW:
                    for (x = sPoint; x <= ePoint; x++)
                    {
                        arr[x - sPoint] = PointValArray[x].Humidity;
                        arr[x - sPoint] = Math.Round(arr[x - sPoint], 1);
                        if (arr[x - sPoint] < alarmLimit)
                        {
                            if (currIntervalCount == 0)
                            {
                                intervalStart = x;
                                currIntervalCount = 1;
                            }
                            else
                            {
                                currIntervalCount += 1;
                            }
                            if (currIntervalCount > longestIntervalCount)
                            {
                                longestIntervalCount = currIntervalCount;
                                timeAlarmCounts = intervalStart;
                            }
                        }
                        else
                        {
                            intervalStart = 0;
                            currIntervalCount = 0;
                        }
                    }
                    break;
            }

            // The cast to ulong makes the product 64-bit. Three points at 600-second intervals
            // give 1800 seconds.
            longTime = (ulong)longestIntervalCount * IntervalSecs;

            LtD.Time = longTime;
            LtD.Date = tmpFDPT.AddSeconds(IntervalSecs * timeAlarmCounts);

            return LtD;
        }

        public double UnitMinutes()
        {
            if (NumofStoredPoints != 0)
                return UnitMinutes(0, NumofStoredPoints - 1);
            else
                return 0;
        }
        /// <summary>
        /// Measures how far and how long readings exceed the limit. Each point adds its distance
        /// beyond alarmLimit times IntervalSecs, and the total is converted to minutes. With
        /// 60-second intervals, limit 60 and readings 62 and 65 in HIGH mode, (2 + 5) * 60 = 420
        /// gives 7.0.
        /// </summary>
        public double UnitMinutes(uint sPoint, uint ePoint)
        {
            uint x;
            double arrUnit = 0;

            double arrMinutes = 0;
            uint arrayLength = ((ePoint - sPoint) + 1);

            if (arrayLength < 1)
            {
                arrayLength = 1;
            }

            double[] arr = new double[arrayLength];

            switch (alarmMode)
            {
                case Alarm_.HIGH:
                    for (x = sPoint; x <= ePoint; x++)
                    {
                        arr[x - sPoint] = PointValArray[x].Humidity;
                        arr[x - sPoint] = Math.Round(arr[x - sPoint], 1);
                        if (arr[x - sPoint] > alarmLimit)
                        {
                            arrUnit += ((arr[x - sPoint] - alarmLimit) * IntervalSecs);
                        }
                    }
                    break;
                case Alarm_.LOW:
                    for (x = sPoint; x <= ePoint; x++)
                    {
                        arr[x - sPoint] = PointValArray[x].Humidity;
                        arr[x - sPoint] = Math.Round(arr[x - sPoint], 1);
                        if (arr[x - sPoint] < alarmLimit)
                        {
                            arrUnit += ((alarmLimit - arr[x - sPoint]) * IntervalSecs);
                        }
                    }
                    break;
            }

            // Dividing by 60 turns percent-seconds into percent-minutes before the final rounding.
            arrMinutes = arrUnit / 60;
            arrMinutes = Math.Round(arrMinutes, 1);	// Round to 1 decimal position

            return arrMinutes;
        }
    }
}
