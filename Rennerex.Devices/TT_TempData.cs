#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Rennerex.Devices
{
    /// <summary>
    /// Fixed COM identity for this class. Changing it gives COM clients a different class identity.
    /// </summary>
    [Guid("55A39484-B1B7-4d8f-A6C3-B20FD4518F54")]
	public class TT_TempData
	{
		/// <summary>
		/// Offset between Fahrenheit and Rankine. (F + 459.67) × 5/9 gives Kelvin, e.g. 32°F
		/// becomes 273.15 K, and K × 9/5 − 459.67 reverses it.
		/// </summary>
		private const double kelvinConst = 459.67;
        private bool m_IdealRangeEnabled = false;
        private float m_fIdealRangeHigh = 0;
        private float m_fIdealRangeLow = 0;
		#region fields

		public uint IntervalSecs;							//!< Get the number of seconds between sampling intervals to adding the temperature value
		public DateTime FirstDataPtTime;					//!< Get the time of the first data point stored
		public float HiAlarm;								//!< Get the maximum temperature allowed.
		public float LoAlarm;								//!< Get the minimum temperature allowed.
		private Alarms alarmType;							//!< Return the type of temperatures to report on (only out-of-range shown).
		public Alarms AlarmType
		{
			get { return alarmType; }
			set { alarmType = value; }
		}
		private Alarm_ alarmMode;							//!< Return the mode of alarm-comparison.
		public Alarm_ AlarmMode
		{
			get { return alarmMode; }
			set { alarmMode = value; }
		}
		private uint alarmThreshold;						//!< Get the threshold that an alarm condition has been met.
		public uint AlarmThreshold
		{
			get { return alarmThreshold; }
			set { alarmThreshold = value; }
		}
		private float alarmLimit;							//!< Get the temperature limit used for alarm comparison.
		public float AlarmLimit
		{
			get { return alarmLimit; }
			set { alarmLimit = value; }
		}
		// Point data.
		public PointVal[] PointValArray;
		/// <summary>
		/// Read only by MeanKineticTemp with isExternal true, using the same sPoint..ePoint indexes
		/// as PointValArray.
		/// </summary>
		public double[] Points;
		public uint NumofStoredPoints;						//!< Get the total number of points stored, valid indexes are [0, NumofStoredPoints - 1].
		public string Units
		{
			// All statistics read TempF, so results are in Fahrenheit except the Kelvin mean
			// kinetic methods.
			get { return "Fahrenheit"; }
		}
		#endregion

		public bool IdealRangeEnabled
		{
			get { return m_IdealRangeEnabled; }
			set { m_IdealRangeEnabled = value; }
		}

		public float IdealRangeHigh
		{
			get { return m_fIdealRangeHigh; }
			set { m_fIdealRangeHigh = value; }
		}

		public float IdealRangeLow
		{
			get { return m_fIdealRangeLow; }
			set { m_fIdealRangeLow = value; }
		}

		#region constructors

		/// <summary>
		/// Leaves PointValArray null. Call InitTT_TempData and set NumofStoredPoints before using
		/// the statistics.
		/// </summary>
		public TT_TempData()
		{
		}
		/// <summary>
		/// Allocates storage only. NumofStoredPoints is left unchanged and must be set to no more
		/// than size.
		/// </summary>
		public void InitTT_TempData(uint size)
		{
            PointValArray = new PointVal[size];
		}

		// constructor 
		public TT_TempData(uint size)
		{
            // Every slot counts as stored, and TempF reads 0 until filled.
            PointValArray = new PointVal[size];
			NumofStoredPoints = size;
		}
		#endregion
		#region temperature math statistics
		// Done
		/// <summary>
		/// This function returns Average value of temperature points from the first to last in Fahrenheit degree.
		/// </summary>
		/// <returns>Returns double representing Average value of all data points.</returns>
		public double Average()
		{
			uint sPoint = 0;
			double average = 0;
			if (NumofStoredPoints != 0)
				average = Average(sPoint, NumofStoredPoints - 1);

			return average;
		}

		// Done
		/// <summary>
		/// This function returns Average value of temperature points from the specific beginning to ending in Fahrenheit degree.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns double representing Average value of data point</returns>
		public double Average(uint sPoint, uint ePoint)
		{

			uint index;
			// Average of first and last point, inclusive
			double Average = 0;
			double total = 0;
			uint arraySize = 0;

			// An ePoint above NumofStoredPoints is pulled back to the last stored index.
			if (ePoint > NumofStoredPoints)
				ePoint = NumofStoredPoints - 1;
			arraySize = ePoint - sPoint + 1;
			double[] localPoints = new double[arraySize];
			for (index = sPoint; index <= ePoint; index++)
			{
				// Each point and the running total are rounded to a tenth at every step. For
				// example, 70.04 and 70.06 become 70.0 and 70.1, the total is 140.1 and the
				// average is 70.05.
				localPoints[index - sPoint] = PointValArray[index].TempF;
				localPoints[index - sPoint] = Math.Round(localPoints[index - sPoint], 1);
				total = total + (localPoints[index - sPoint]);
				total = Math.Round(total, 1);
			}
			if (arraySize != 0)
			{
				total = Math.Round(total, 1);
				Average = total / arraySize;
			}
			return Average;
		}

		// Done
		/// <summary>
		/// This function returns the Average value of the data points as an XML string, e.g. &lt;Average&gt;15&lt;/Average&gt;
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns string value of given Average point data in XML format</returns>
		public string AverageXML(uint sPoint, uint ePoint)
		{
			// The double is formatted with the current culture, so the decimal separator may be a
			// comma.
			string XMLData = "<Average>" + Average(sPoint, ePoint) + "</Average>";
			return XMLData;
		}

		// Done
		/// <summary>
		/// This function returns Median value of temperature points from the first to last in Fahrenheit degree.
		/// </summary>
		/// <returns>Returns float value representing Median value of all data points.</returns>
		public float Median()
		{
			uint sPoint = 0;
			float median = 0;
			if (NumofStoredPoints != 0)
				median = Median(sPoint, NumofStoredPoints - 1);

			return median;
		}

		// Done
		/// <summary>
		/// This function returns Median value of temperature points from the specific beginning to ending in Fahrenheit degree.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns float value representing Median value of data points</returns>
		public float Median(uint sPoint, uint ePoint)
		{
			uint index;
			// Sum first and last floats and divide by two.
			float Median;
			float first;
			float last;
			uint arraySize = 0;
			arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			// get the values into a number variable
			float[] localPoints = new float[arraySize];
			// PointValArray is indexed directly, so sPoint must not exceed ePoint and ePoint must
			// be a valid index. Sorting the copy leaves the stored order untouched.
			for (index = sPoint; index <= ePoint; index++)
				localPoints[index - sPoint] = PointValArray[index].TempF;



			Array.Sort(localPoints);
			// With an even count the result is the mean of the two middle values, e.g. {60, 70,
			// 80, 90} gives (70 + 80) / 2 = 75. Convert.ToInt16 throws OverflowException once
			// arraySize / 2 exceeds 32767, that is, for even ranges of 65536 points or more.
			if (arraySize % 2 == 0)
			{
				first = localPoints[Convert.ToInt16(arraySize / 2) - 1];
				last = localPoints[Convert.ToInt16(arraySize / 2)];
				Median = (first + last) / 2;
			}
			else
			{
				Median = Convert.ToSingle(
					localPoints[arraySize / 2]
					);
			}

			return Median;
		}

		// Done
		/// <summary>
		/// This function returns the Median value of the data points as an XML string, e.g. &lt;Median&gt;15&lt;/Median&gt;
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns string value of given Median point data in XML format</returns>
		public string MedianXML(uint sPoint, uint ePoint)
		{
			string XMLData = "<Median>" + Median(sPoint, ePoint) + "</Median>";
			return XMLData;
		}

		// Done
		/// <summary>
		/// This function Range value, the difference between maximum and minimum amounts of temperature points, from the first to last in Fahrenheit degree.
		/// </summary>
		/// <returns>Returns float value representing Range value of all data points.</returns>
		public float Range()
		{
			uint sPoint = 0;
			float range = 0;
			if (NumofStoredPoints != 0)
				range = Range(sPoint, NumofStoredPoints - 1);

			return range;
		}

		// Done
		/// <summary>
		/// This function Range value, the difference between maximum and minimum amounts of temperature points, from the specific beginning to ending in Fahrenheit degree.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns float value representing Range value of data points</returns>
		public float Range(uint sPoint, uint ePoint)
		{
			uint index;
			float Range;
			uint arraySize = 0;
			arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			// get the values into a number variable
			float[] localPoints = new float[arraySize];
			for (index = sPoint; index <= ePoint; index++)
				localPoints[index - sPoint] = PointValArray[index].TempF;

			Array.Sort(localPoints);
			Range = localPoints[arraySize - 1] - localPoints[0];

			return Range;
		}

		// Done
		/// <summary>
		/// This function returns the Range value of the data points as an XML string, e.g. &lt;Range&gt;15&lt;/Range&gt;
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns string value of given Range point data in XML format</returns>
		public string RangeXML(uint sPoint, uint ePoint)
		{
			string XMLData = "<Range>" + Range(sPoint, ePoint) + "</Range>";
			return XMLData;
		}

		// Done
		/// <summary>
		/// This function returns lowest temperature from the first to last in TempandDate structure that has temperature and time of event.
		/// </summary>
		/// <returns>Returns TempandDate strcutre type of temperature and date and time</returns>
		public TempandDate TempDateLowTemp()
		{
			TempandDate point;
			uint sPoint = 0;

			if (NumofStoredPoints != 0)
				point = TempDateLowTemp(sPoint, NumofStoredPoints - 1);
			else
			{
				point.Temp = 0;
				point.Date = DateTime.Now;
			}
			return point;
		}

		// Done
		/// <summary>
		/// This function returns lowest temperature from the specified beginning to ending in TempandDate structure that has temperature and time of event.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns TempandDate strcutre type of temperature and date and time</returns>
		public TempandDate TempDateLowTemp(uint sPoint, uint ePoint)
		{
			uint index;
			float low;
			uint arraySize;
			DateTime start = FirstDataPtTime;
			TempandDate point;
			point.Date = DateTime.Now;
			arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			// get the values into a number variable
			float[] localPoints = new float[arraySize];
			for (index = sPoint; index <= ePoint; index++)
				localPoints[index - sPoint] = PointValArray[index].TempF;

			Array.Sort(localPoints);
			low = localPoints[0];

			// The minimum comes from the sorted copy. This second pass over the stored order finds
			// its first occurrence, so Date is the earliest time that value was recorded, counted
			// from FirstDataPtTime by the absolute index.
			for (index = sPoint; index <= ePoint; index++)
			{
				if (low == PointValArray[index].TempF)
				{
					point.Date = start.AddSeconds(
						(double)IntervalSecs * index);
					break;
				}
			}

			point.Temp = low;
			return point;
		}

		// Done
		/// <summary>
		/// This function returns highest temperature from the first to last in TempandDate structure that has temperature and time of event.
		/// </summary>
		/// <returns>Returns TempandDate strcutre type of temperature and date and time</returns>
		public TempandDate TempDateHighTemp()
		{
			TempandDate point;
			uint sPoint = 0;

			if (NumofStoredPoints != 0)
				point = TempDateHighTemp(sPoint, NumofStoredPoints - 1);
			else
			{
				point.Temp = 0;
				point.Date = DateTime.Now;
			}
			return point;
		}

		// Done
		/// <summary>
		/// This function returns highest temperature from the specified beginning to ending in TempandDate structure that has temperature and time of event.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns TempandDate strcutre type of temperature and date and time</returns>
		public TempandDate TempDateHighTemp(uint sPoint, uint ePoint)
		{
			uint index;
			float high;
			DateTime start = FirstDataPtTime;
			uint arraySize;
			TempandDate point;
			point.Date = DateTime.Now;
			arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			// get the values into a number variable
			float[] localPoints = new float[arraySize];
			for (index = sPoint; index <= ePoint; index++)
				localPoints[index - sPoint] = PointValArray[index].TempF;

			Array.Sort(localPoints);
			high = localPoints[arraySize - 1];

			// As in the low case, the earliest point equal to the maximum sets Date.
			for (index = sPoint; index <= ePoint; index++)
			{
				if (high == PointValArray[index].TempF)
				{
					point.Date = start.AddSeconds(
						(double)IntervalSecs * index);
					break;
				}
			}

			point.Temp = high;
			return point;
		}

		// Done
		/// <summary>
		/// This function returns Mode, the most commonly occurring temperature amoung the data point.
		/// </summary>
		/// <returns>Returns float Mode value of the data points</returns>
		public float Mode()
		{
			int max = 1;
			int count = 1;
			float[] localPoints = new float[NumofStoredPoints];
			float Mode = 0;
			if (NumofStoredPoints == 0)
				return Mode;
			for (int i = 0; i < NumofStoredPoints; i++)
				localPoints[i] = PointValArray[i].TempF;

			Array.Sort(localPoints);
			float temp = localPoints[0];
			// Only a strictly longer run replaces the mode, so among equally frequent values the
			// smallest wins, and if no value repeats Mode stays 0. Examples: {1, 2, 2, 3, 3} gives
			// 2, and {5, 6, 7} gives 0. The mode always covers every stored point.
			for (int i = 1; i < NumofStoredPoints; i++)
			{
				if (temp == localPoints[i])
				{
					count++;
					if (count > max)
					{
						max = count;
						Mode = temp;
					}
				}
				else
				{
					count = 1;
					temp = localPoints[i];
				}
			}
			return Mode;
		}

		// Done
		/// <summary>
		/// This function returns EndPointTime, the time of the last point.
		/// </summary>
		/// <returns>Returns DateTime EndPointTime value of the last data point</returns>
		public DateTime EndPointTime()
		{
			uint ePoint = 0;
			DateTime EndPoint;
			if (NumofStoredPoints != 0)
				ePoint = NumofStoredPoints - 1;

			if (NumofStoredPoints != 0)
				EndPoint = EndPointTime(ePoint);
			else
				EndPoint = FirstDataPtTime;

			return EndPoint;
		}

		// Done
		/// <summary>
		/// This function returns EndPointTime, the time of the point in the specified end point.
		/// </summary>
		/// <returns>Returns DateTime EndPointTime value of the point in the specified end point</returns>
		public DateTime EndPointTime(uint ePoint)
		{
			if (ePoint > NumofStoredPoints)
				ePoint = NumofStoredPoints - 1;
			DateTime EndPoint = FirstDataPtTime;
			// Example: IntervalSecs 60 and ePoint 10 give FirstDataPtTime + 600 s.
			EndPoint = EndPoint.AddSeconds((double)IntervalSecs * ePoint);
			return EndPoint;
		}

		// Done
		/// <summary>
		/// This function returns StandDev, the standard deviation value of the temperature points from the first to last in whole degree C-F.
		/// </summary>
		/// <returns>Returns double StandDev value of all the data points.</returns>
		public double StandDev()
		{
			uint sPoint = 0;
			uint ePoint = 0;
			double Stand = 0;

			if (NumofStoredPoints != 0)
				Stand = StandDev(sPoint, NumofStoredPoints - 1);

			return Stand;
		}

		// Done
		/// <summary>
		/// This function returns StandDev, the standard deviation value of the temperature points from the specific beginning to ending in whole degree C-F.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns double StandDev value of the data points</returns>
		public double StandDev(uint sPoint, uint ePoint)
		{
			uint index;
			double average;
			double StD = 0;
			double StDev = 0;
			uint arraySize = 0;
			arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			// get the values into a number variable
			double[] localPoints = new double[arraySize];
			// The mean comes from Average, which rounds to tenths the same way the loop below
			// does, so the deviations use the same one-decimal values.
			average = Average(sPoint, ePoint);
			if (ePoint > NumofStoredPoints)
				ePoint = NumofStoredPoints - 1;

			for (index = sPoint; index <= ePoint; index++)
			{

				localPoints[index - sPoint] = PointValArray[index].TempF;
				localPoints[index - sPoint] = Math.Round(localPoints[index - sPoint], 1);
				StD = StD + (average - localPoints[index - sPoint])
					* (average - localPoints[index - sPoint]);
			}

			// Sample standard deviation dividing by n − 1, so a single point gives 0. Example: 70
			// and 72 average 71, the squares sum to 2, 2 / 1 = 2, and the square root rounded to
			// nine places is 1.414213562.
			if (arraySize > 1)
			{
				StD = StD / (arraySize - 1);
				StD = Math.Sqrt(StD);
				StDev = Math.Round(StD, 9);
			}
			else
			{
				StDev = 0;
			}


			return StDev;
		}

		// Done
		/// <summary>
		/// This function returns a standard deviation value as an XML string, e.g. &lt;StandDev&gt;15&lt;/StandDev&gt;
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns string value of given standard deviation point data in XML</returns>
		public string StandDevXML(uint sPoint, uint ePoint)
		{
			string XMLData = "<StandDev>" + StandDev(sPoint, ePoint) + "</StandDev>";
			return XMLData;
		}

		// Done
		/// <summary>
		/// This function returns valid and the DateTime of when the given alarm had been triggered from the first to last in- if the given data point is within the specified alarm range.
		/// </summary>
		/// <returns>A ValidandDate structure holding alarm triggred true or false and time of the events.</returns>
		public ValidandDate AlarmTriggered()
		{
			ValidandDate alarm;
			uint sPoint = 0;

			if (NumofStoredPoints != 0)
				alarm = AlarmTriggered(sPoint, NumofStoredPoints - 1);
			else
			{
				alarm.Valid = false;
				alarm.Date = DateTime.Now;
			}
			return alarm;
		}

		// Done
		/// <summary>
		/// This function returns valid and the DateTime of when the given alarm had been triggered from the specific beginning to ending in- if the given data point is within the specified alarm range.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>A ValidandDate structure holding alarm triggred true or false and time of the events.</returns>
		public ValidandDate AlarmTriggered(uint sPoint, uint ePoint)
		{
			// Date keeps the time of the call unless an alarm triggers, so callers must check
			// Valid before using it.
			ValidandDate alarm;
			alarm.Date = DateTime.Now;
			alarm.Valid = false;
			double percentageofalarmlimit = 0;
			double minutesAboveAlarmLimit = 0;
			int temperatureCount = 0;

			if (alarmMode == Alarm_.HIGH)
			{
				switch (alarmType)
				{
					// Continuous area-over-limit. Each point beyond alarmLimit adds (degrees over)
					// × IntervalSecs / 60 degree-minutes, and any point at or within the limit
					// resets the sum. The limit above uses unsigned integer division for
					// alarmThreshold / 10, so 305 and 300 both give 30. With IntervalSecs 300 that
					// becomes 30 / 0.2 = 150, so a run 8°F over at 5-minute intervals (40 each)
					// triggers on its fourth point.
					case Alarms.ALRM_CONTINUOUS_AOT:
						// calculate how many minutes above the limit is acceptable to report a fail
						percentageofalarmlimit = alarmThreshold / 10
							// change unitMinutes to seconds
							/ ((double)60 / IntervalSecs);
						for (uint index = sPoint; index <= ePoint; index++)
						{
							float temp1 = PointValArray[index].TempF;
							if (temp1 > alarmLimit)
							{
								// Example: A delta of 8 has exceeded the alarmLimit. 
								//          So in 1 degree increments that would be 8 units. 
								//          Then 8 units times 5 minutes is 40 minutes over.
								minutesAboveAlarmLimit += ((temp1 - alarmLimit) * (double)IntervalSecs / 60);
								// The test is strictly greater, so reaching exactly the limit does
								// not trigger. The reported time is FirstDataPtTime plus index
								// intervals, with index counted from the first stored point, not
								// from sPoint.
								if (minutesAboveAlarmLimit > percentageofalarmlimit)
								{
									alarm.Valid = true;
									alarm.Date = FirstDataPtTime.AddSeconds((double)IntervalSecs * index);
									break;
								}
							}
							else
							{
								// reset the continuous minutes
								minutesAboveAlarmLimit = 0;
							}
						}
						break; // end of case Alarms.ALRM_CONTINUOUS_AOT
					// Continuous point count. The count is incremented before the check, so an
					// alarmThreshold of 0 or 1 triggers on the first point beyond the limit. A
					// point exactly on alarmLimit counts as within it and resets the run.
					case Alarms.ALRM_CONTINUOUS_T0T:
						for (uint index = sPoint; index <= ePoint; index++)
						{
							float temp1 = PointValArray[index].TempF;
							if (temp1 > alarmLimit)
							{
								// increment the count of points over temperature
								temperatureCount++;
								if (temperatureCount >= alarmThreshold) // reached the points limit
								{
									alarm.Valid = true;
									alarm.Date = FirstDataPtTime.AddSeconds((double)IntervalSecs * index);
									break;
								}
							}
							else // reset the continuous count
								temperatureCount = 0; // reset the count
						}// end of for loop
						break;
					// Same degree-minute sum as the continuous case, but points within the limit
					// never reset it.
					case Alarms.ALRM_CUMULATIVE_AOT:
						// calculate how many minutes above the limit is acceptable to report a fail
						percentageofalarmlimit = alarmThreshold / 10
							// change unitMinutes to seconds
							/ ((double)60 / IntervalSecs);
						for (uint index = sPoint; index <= ePoint; index++)
						{
							float temp1 = PointValArray[index].TempF;
							if (temp1 > alarmLimit)
							{
								// Example: A delta of 8 has exceeded the alarmLimit.
								//          So in 1 degree increments that would be 8 units.
								//          Then 8 units times 5 minutes is 40 minutes over.
								minutesAboveAlarmLimit += ((temp1 - alarmLimit) * (double)IntervalSecs / 60);
								if (minutesAboveAlarmLimit > percentageofalarmlimit)
								{
									alarm.Valid = true;
									alarm.Date = FirstDataPtTime.AddSeconds((double)IntervalSecs * index);
									break;
								}
							}
						}
						break;
					// Points beyond the limit anywhere in the range add up, and nothing resets the
					// count.
					case Alarms.ALRM_CUMULATIVE_TOT:
						for (uint index = sPoint; index <= ePoint; index++)
						{
							float temp1 = PointValArray[index].TempF;
							if (temp1 > alarmLimit)
							{
								// increment the count of points over temperature
								temperatureCount++;
								if (temperatureCount >= alarmThreshold) // reached the points limit
								{
									alarm.Valid = true;
									alarm.Date = FirstDataPtTime.AddSeconds((double)IntervalSecs * index);
									break;
								}
							}
						}// end of for loop
						break;
					// The multi-alarm types and ALRM_DISABLED leave Valid false and Date at the
					// time of the call.
					case Alarms.MULTIALRM_CONTINUOUS:
						break;
					case Alarms.MULTIALRM_CUMULATIVE:
						break;
					case Alarms.MULTIALRM_TIMEONLY:
						break;
					case Alarms.ALRM_DISABLED:
						break;
				} // switch   
			} // "HIGH"

			// LOW mirrors HIGH with the comparisons reversed, measuring alarmLimit − temp1. The
			// multi-alarm types have no case here and also leave Valid false.
			if (alarmMode == Alarm_.LOW)
			{
				switch (alarmType)
				{
					case Alarms.ALRM_CONTINUOUS_AOT:
						// calculate how many minutes below the limit is acceptable to report a fail
						percentageofalarmlimit = alarmThreshold / 10
							// change unitMinutes to seconds
							/ ((double)60 / IntervalSecs);
						for (uint index = sPoint; index <= ePoint; index++)
						{
							float temp1 = PointValArray[index].TempF;
							if (temp1 < alarmLimit)
							{
								// Example: A delta of 8 has exceeded the alarmLimit. So in 1 degree 
								//          increments that would be 8 units. Then 8 units times 5 
								//          minutes is 40 minutes over.
								minutesAboveAlarmLimit += ((alarmLimit - temp1) * (double)IntervalSecs / 60);
								if (minutesAboveAlarmLimit > percentageofalarmlimit)
								{
									alarm.Valid = true;
									alarm.Date = FirstDataPtTime.AddSeconds((double)IntervalSecs * index);
									break;
								}
							}
							else
							{
								// reset the continuous minutes
								minutesAboveAlarmLimit = 0;
							}
						}
						break; // end of case Alarms.ALRM_CONTINUOUS_AOT:
					case Alarms.ALRM_CONTINUOUS_T0T:
						for (uint index = sPoint; index <= ePoint; index++)
						{
							float temp1 = PointValArray[index].TempF; ;
							if (temp1 < alarmLimit)
							{
								// increment the count of points under temperature
								temperatureCount++;

								if (temperatureCount >= alarmThreshold) // reached the points limit
								{
									alarm.Valid = true;
									alarm.Date = FirstDataPtTime.AddSeconds((double)IntervalSecs * index);
									break;
								}

							}
							else // reset the continuous count
								temperatureCount = 0; // reset the count
						}// end of for loop
						break;
					case Alarms.ALRM_CUMULATIVE_AOT:
						// calculate how many minutes below the limit is acceptable to report a fail
						percentageofalarmlimit = alarmThreshold / 10
							// change unitMinutes to seconds
							/ ((double)60 / IntervalSecs);
						for (uint index = sPoint; index <= ePoint; index++)
						{
							float temp1 = PointValArray[index].TempF;
							if (temp1 < alarmLimit)
							{
								// Example: A delta of 8 has exceeded the alarmLimit. So in 1 degree increments 
								//          that would be 8 units. Then 8 units times 5 minutes is 40 minutes over.
								minutesAboveAlarmLimit += ((alarmLimit - temp1) * (double)IntervalSecs / 60);
								if (minutesAboveAlarmLimit > percentageofalarmlimit)
								{
									alarm.Valid = true;
									alarm.Date = FirstDataPtTime.AddSeconds((double)IntervalSecs * index);
									break;
								}
							}
						}
						break; // end of case Alarms.ALRM_CUMULATIVE_AOT:

					case Alarms.ALRM_CUMULATIVE_TOT:
						for (uint index = sPoint; index <= ePoint; index++)
						{
							float temp1 = PointValArray[index].TempF;
							if (temp1 < alarmLimit)
							{
								// increment the count of points under temperature
								temperatureCount++;

								if (temperatureCount >= alarmThreshold) // reached the points limit
								{
									alarm.Valid = true;
									alarm.Date = FirstDataPtTime.AddSeconds((double)IntervalSecs * index);
									break;
								}
							}
						}// end of for loop
						break;
					case Alarms.ALRM_DISABLED:
						break;
				} // switch
			} // "LOW"

			return alarm;
		}

		// Done
		/// <summary>
		/// This function returns an unsigned interger TimeAlarm, the amount of time that an alarm is triggered, from the first to last in- if the given data point is within the specified alarm range.
		/// </summary>
		/// <returns>An unsigned interger TimeAlarm, the amount of time that an alarm is triggered.</returns>
		public ulong TimeAlarm()
		{
			uint sPoint = 0;
			uint ePoint = 0;
			ulong time = 0;
			// This is computed before the zero check, and with no points the unsigned subtraction
			// wraps to uint.MaxValue, so the guard below must stay ahead of the call.
			ePoint = sPoint + NumofStoredPoints - 1;
			if (ePoint > NumofStoredPoints)
				ePoint = NumofStoredPoints - 1;

			if (NumofStoredPoints != 0)
				time = TimeAlarm(sPoint, ePoint);

			return time;
		}

		// Done
		/// <summary>
		/// This function returns time that the alarm is overtriggered, from the specific beginning to ending in- if the given data point is within the specified alarm range.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>An unsigned interger TimeAlarm, the amount of time that an alarm is triggered.</returns>
		public ulong TimeAlarm(uint sPoint, uint ePoint)
		{
			uint index = 0;
			ulong count = 0;
			ulong TimeAla;
			uint arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			// get the values into a number variable
			float[] localPoints = new float[arraySize];
			// find out whether alarm mode is to HIGH or to LOW and then calculate the time spent beyond the limit in seconds.

			switch (alarmMode)
			{
				case Alarm_.HIGH: // 0
					for (index = sPoint; index <= ePoint; index++)
					{
						localPoints[index - sPoint] = PointValArray[index].TempF;
						if (localPoints[index - sPoint] > alarmLimit)
							count++;
					}
					break;
				case Alarm_.LOW: // 1
					for (index = sPoint; index <= ePoint; index++)
					{
						localPoints[index - sPoint] = PointValArray[index].TempF;
						if (localPoints[index - sPoint] < alarmLimit)
							count++;
					}
					break;
			}
			// Each point strictly over (HIGH) or under (LOW) alarmLimit counts one interval, e.g.
			// 3 points at 300 s give 900 seconds.
			TimeAla = count * IntervalSecs;
			return TimeAla;
		}

		// Done
		/// <summary>
		/// This function returns a time alarm value as an XML string, e.g. &lt;TimeAlarm&gt;15&lt;/TimeAlarm&gt;
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns string value of given time alarm point data in XML format</returns>
		public string TimeAlarmXML(uint sPoint, uint ePoint)
		{
			string XMLData = "<TimeAlarm>" + TimeAlarm(sPoint, ePoint) + "</TimeAlarm>";
			return XMLData;
		}

		// Done
		/// <summary>
		/// This function returns an unsigned interger number of events that the temperature exceeded range from the first to last.
		/// </summary>
		/// <returns>Returns an unsigned interger number of events.</returns>
		public uint Events()
		{
			uint sPoint = 0;
			uint ePoint = 0;
			uint eve = 0;
			if (NumofStoredPoints != 0)
				eve = Events(sPoint, NumofStoredPoints - 1);

			return eve;
		}

		// Done
		/// <summary>
		/// This function returns an unsigned interger number of events that the temperature exceeded range from the specific beginning to ending.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns an unsigned interger number of events.</returns>
		public uint Events(uint sPoint, uint ePoint)
		{
			uint index = 0;
			uint events = 0;
			uint arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			// get the values into a number variable
			float[] localPoints = new float[arraySize];
			// flag is true while the previous point was within the limit, so each run beyond it
			// counts once: over, over, within, over gives 2 events. A run already under way at
			// sPoint counts as an event.
			bool flag = true;

			// find out whether its to HIGH or to LOW and then calculate number of events.
			switch (alarmMode)
			{
				case Alarm_.HIGH: // 0
					for (index = sPoint; index <= ePoint; index++)
					{
						localPoints[index - sPoint] = PointValArray[index].TempF;

						if (localPoints[index - sPoint] > alarmLimit)
						{
							if (flag == true)
							{
								events++;
								flag = false;
							}
						}
						else
						{
							flag = true;
						}
					}// end of for loop
					break;
				case Alarm_.LOW: // 1
					for (index = sPoint; index <= ePoint; index++)
					{
						localPoints[index - sPoint] = PointValArray[index].TempF;

						if (localPoints[index - sPoint] < alarmLimit)
						{
							if (flag == true)
							{
								events++;
								flag = false;
							}
						}
						else
						{
							flag = true;
						}
					}// end of for loop
					break;
			}// end of switch
			return events;
		}

		// Done
		/// <summary>
		/// This function returns the number of events that the temperature exceeded range from the specific beginning to ending as an XML string.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns string value of the number of events in XML format.</returns>
		public string EventsXML(uint sPoint, uint ePoint)
		{
			string XMLData = "<Events>" + Events(sPoint, ePoint) + "</Events>";
			return XMLData;
		}

		// Done
		/// <summary>
		/// This function returns the length of the longest alarm from first to last.
		/// </summary>
		/// <returns>Returns a structure containing the length of the alarm and the date</returns>
		public TimeandDate LongestTime()
		{
			TimeandDate time;
			uint sPoint = 0;

			if (NumofStoredPoints != 0)
				time = LongestTime(sPoint, NumofStoredPoints - 1);
			else
			{
				time.Time = 0;
				time.Date = DateTime.Now;
			}
			return time;
		}

		// Done
		/// <summary>
		/// This function returns the length of the longest alarm from beginning to ending.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a structure containing the length of the alarm and the date</returns>
		public TimeandDate LongestTime(uint sPoint, uint ePoint)
		{
			uint index = 0;
			uint beginIndex = 0;
			uint maxTime = 0;
			uint beginning = 0;
			uint time = 0;
			DateTime start = FirstDataPtTime;
			uint arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			TimeandDate maxAlarm;
			float[] localPoints = new float[arraySize];

			switch (alarmMode)
			{
				case Alarm_.HIGH:
					for (index = sPoint; index <= ePoint; index++)
					{
						localPoints[index - sPoint] = PointValArray[index].TempF;

						if (localPoints[index - sPoint] > alarmLimit) // two numbers, limit and the temp point greater than temp limit
						{
							if (time == 0) // intialize to see if there's atleast one outlier
							{
								beginning = index;
								time = 1; // set the time to 1 so that on next loop, this block of code doesnt run again.
							}
							else // for next consecutive points that are above aLimit
							{
								time++; // here, time will keep on incrementing until its below temp limit
							}

							// The test is strictly greater, so the earliest of equally long runs
							// is kept. Example at IntervalSecs 60: runs of 2 and 3 points give
							// Time 180.
							if (time > maxTime) // intialized to 0, time of the first outlier loop
							{
								maxTime = time; // set the maxTime 
								beginIndex = beginning;
							}
						}
						else // if the outlier is below point limit
						{
							// reset beginning and time so that it can intialize next time encounter outlier point
							beginning = 0;
							time = 0;
						}
					}// end of for loop
					break;
				case Alarm_.LOW:
					for (index = sPoint; index <= ePoint; index++)
					{

						localPoints[index - sPoint] = PointValArray[index].TempF;

						if (localPoints[index - sPoint] < alarmLimit) // two numbers, limit and the temp point less than temp limit
						{
							if (time == 0) // intialize to see if there's atleast one outlier
							{
								beginning = index;
								time = 1; // set the time to 1 so that on next loop, this block of code doesnt run again.
							}
							else // for next consecutive points that are below aLimit
							{
								time++; // here, time will keep on incrementing until its above temp limit
							}

							if (time > maxTime) // intialized to 0, time of the first outlier loop
							{
								maxTime = time; // set the maxTime 
								beginIndex = beginning;
							}
						}
						else // if the outlier is above point limit
						{
							// reset beginning and time so that it can intialize next time encounter outlier point
							beginning = 0;
							time = 0;
						}
					}// end of for loop
					break;
			} // switch

			// With no point beyond the limit, Time is 0 and Date is FirstDataPtTime, because
			// beginIndex stays 0 whatever sPoint is.
			maxAlarm.Time = (ulong)maxTime * IntervalSecs;
			maxAlarm.Date = start.AddSeconds((double)IntervalSecs * beginIndex);
			return maxAlarm;
		}

		// Done
		/// <summary>
		/// This function returns the amount of unit minute from the first to last.
		/// </summary>
		/// <returns>Returns a double that is the amount of unit minute</returns>
		public double UnitMinutes()
		{
			uint sPoint = 0;
			uint ePoint = 0;
			double uMin = 0;
			if (NumofStoredPoints != 0)
				uMin = UnitMinutes(sPoint, NumofStoredPoints - 1);

			return uMin;
		}

		// Done
		/// <summary>
		/// This function returns the amount of unit minute from beginning to ending.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a double that is the amount of unit minute</returns>
		public double UnitMinutes(uint sPoint, uint ePoint)
		{
			uint index;
			double amountOfDegrees = 0;
			uint arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			float[] localPoints = new float[arraySize];

			switch (alarmMode)
			{
				case Alarm_.HIGH:
					for (index = sPoint; index <= ePoint; index++)
					{
						localPoints[index - sPoint] = PointValArray[index].TempF;
						if (localPoints[index - sPoint] > alarmLimit)
						{
							// Accumulates degree-seconds beyond the limit, which are divided by 60
							// below. Example: 2°F over for one 300 s interval adds 600, giving
							// 10.0 unit minutes.
							amountOfDegrees += (localPoints[index - sPoint] - alarmLimit) * IntervalSecs;
						}

					}
					break;
				case Alarm_.LOW:// 1
					for (index = sPoint; index <= ePoint; index++)
					{
						localPoints[index - sPoint] = PointValArray[index].TempF;
						if (localPoints[index - sPoint] < alarmLimit)
						{
							amountOfDegrees += (alarmLimit - localPoints[index - sPoint]) * IntervalSecs;
						}
					}
					break;
			}
			// convert to minute formatting
			amountOfDegrees = amountOfDegrees / 60;     

			// Format to the 10ths
			amountOfDegrees = Math.Round(amountOfDegrees, 1);

			return amountOfDegrees;
		}

		// Done
		/// <summary>
		/// This function returns a unit of minute value as an XML string, e.g. &lt;UnitMinutes&gt;15&lt;/UnitMinutes&gt;
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns string value of given unit of minute data in XML</returns>
		public string UnitMinutesXML(uint sPoint, uint ePoint)
		{
			string XMLData = "<UnitMinutes>" + UnitMinutes(sPoint, ePoint) + "</UnitMinutes>";
			return XMLData;
		}

		/// <summary>
		/// This function returns the mean kinetic temperature from the first to last point.
		/// </summary>
		/// <returns>Returns a double mean kinetic temp since first.</returns>
		public double MeanKineticTemp()
		{
			double meanKineticTemp = 0;
			uint sPoint = 0;
			uint ePoint = 0;
			if (NumofStoredPoints != 0)
			{
				ePoint = sPoint + NumofStoredPoints - 1;
				if (ePoint > NumofStoredPoints)
					ePoint = NumofStoredPoints - 1;

				meanKineticTemp = MeanKineticTemp(sPoint, NumofStoredPoints - 1);
			}

			return meanKineticTemp;
		}

		/// <summary>
		/// This function returns the mean kinetic temperature from the points requested.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a double mean kinetic temp</returns>		
		public double MeanKineticTemp(uint sPoint, uint ePoint)
		{
			// Converts Kelvin back to Fahrenheit: 298.15 K × 9/5 − 459.67 = 77.0°F.
			double meanKineticTemp = MeanKineticTempKelvin(sPoint, ePoint) * 9.0 / 5.0 - kelvinConst;

			return meanKineticTemp;
		}

		/// <summary>
		/// This function returns the mean kinetic temperature from the points requested.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <param name="isExternal">set isExternal to true for external temp, flase for internal</param>
		/// <returns>Returns a double mean kinetic temp</returns>	
		public double MeanKineticTemp(uint sPoint, uint ePoint, bool isExternal)
		{
			uint index = 0;
			double temperatureAverage = 0;
			double tempSum = 0;
			double originalTempSum = 0; // needed to find the average original temperature

			// Each point adds Exp(activationEnergy / T) with T in Kelvin, and the result is
			// activationEnergy divided by the log of their mean, so it is also in Kelvin. Both
			// operands are negative, so the quotient is positive. Example: one 77°F point gives T
			// = 298.15 K, the log of the mean is activationEnergy / 298.15, and the result is
			// 298.15 K again. Equal points always give back their own temperature.
			double activationEnergy = -9982.68;
			uint arraySize = ePoint - sPoint + 1;
			if (arraySize < 1)
				arraySize = 1;
			double[] localPoints = new double[arraySize];
			for (index = sPoint; index <= ePoint; index++)
			{
				// With isExternal true the double Points array is read instead of PointValArray,
				// so Points must then hold at least ePoint + 1 values.
				temperatureAverage = isExternal ? Points[index] : PointValArray[index].TempF;
				// Need the value to the tenth to keep from having errors
				temperatureAverage = Math.Round(temperatureAverage, 1);
				// Convert to kelvin
				temperatureAverage = 5.0 / 9.0 * (temperatureAverage + kelvinConst); 

				tempSum = tempSum + Math.Exp(activationEnergy / temperatureAverage);
			}
			// arraySize is the number of points summed above. Each value was rounded to a tenth
			// first, so 77.04°F and 77.0°F add the same term.
			originalTempSum = Math.Log(tempSum / (double)arraySize);
			tempSum = activationEnergy / originalTempSum;

			return tempSum;
		}

		/// <summary>
		/// This function returns a mean kinetic temperature value in XML string for the points requested
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a string of the mean kinetic temperature</returns>	
		public string MeanKineticTempXML(uint sPoint, uint ePoint)
		{
			string XMLData = "<MeanKineticTemp>" + MeanKineticTemp(sPoint, ePoint) + "</MeanKineticTemp>";
			return XMLData;
		}

		/// <summary>
		/// This function returns the mean kinetic temperature from the points requested all inc kelvin temps.
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a double of the mean kinetic temperature inc Kelvin temps</returns>	
		public double MeanKineticTempKelvin(uint sPoint, uint ePoint)
		{
			return MeanKineticTemp(sPoint, ePoint, false);
		}

		/// <summary>
		/// This function returns a mean kinetic temperature value in XML string for the points requested in Kelvin temps
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a string of the mean kinetic temperature inc kelvin temps</returns>	
		public string MeanKineticTempKelvinXML(uint sPoint, uint ePoint)
		{
			string XMLData = "<MeanKineticTempKelvin>" + MeanKineticTempKelvin(sPoint, ePoint) + "</MeanKineticTempKelvin>";
			return XMLData;
		}

		/// <summary>
		/// This function returns a  string for multi alarm complex in XML string for the points requested 
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a string multi alarm complex</returns>	
		public string MultiAlarmComplex(uint sPoint, uint ePoint)
		{
			uint index = 0;
			ulong count = 0;
			ulong counter = 0;
			ulong timeAla;
			DateTime alarmTrigger = DateTime.MinValue;
			bool markitDone = true;
			int Events = 0;
			// Converts the threshold from intervals to seconds. With AlarmThreshold 3 and
			// IntervalSecs 60 it is 180, reached on the third counted point (3 × 60 ≥ 180).
			ulong threshhold = AlarmThreshold * IntervalSecs;
			ulong temp = 0;

			// Here "in range" means inside one of AlarmRanges. count is the current run for the
			// continuous type and never resets for the cumulative type. counter totals every
			// in-range point for TimeAlarm, and Events counts each entry into a range. Any other
			// alarm type leaves all three at zero.
			for (index = sPoint; index <= ePoint; index++)
			{
				if (alarmType == Alarms.MULTIALRM_CONTINUOUS)
				{
					// then just check to see if it is within continuous.
					if (IsInRange(PointValArray[index].TempF))
					{
						count++;  // need a count to see when we hit the threshold 
						counter++; // this is to add up all the points
						if ((count * IntervalSecs) >= threshhold)
						{
							// DateTime.MinValue marks "not yet triggered", so only the first point
							// that reaches the threshold sets the time and later runs do not move
							// it. Example: with the figures above, continuous in-range points at
							// indexes 2, 3 and 4 trigger at FirstDataPtTime + 240 s.
							if (alarmTrigger == DateTime.MinValue)
							{
								if (index < 1)
									alarmTrigger = FirstDataPtTime;
								else
									alarmTrigger = FirstDataPtTime.AddSeconds(
										(double)index * IntervalSecs);
							}
						}
						if (markitDone == true)
						{
							Events++;
							markitDone = false;
						}
					}
					else
					{
						count = 0; // reset on a point out of range.
						markitDone = true;
					}
				}
				else if (alarmType == Alarms.MULTIALRM_CUMULATIVE)
				{
					// count is not reset when a point leaves the ranges, so in-range points
					// anywhere add toward the threshold. Leaving only ends the current event.
					if (IsInRange(PointValArray[index].TempF))
					{
						count++;
						counter++;
						temp = count * IntervalSecs;
						if (temp >= threshhold)
						{
							if (alarmTrigger == DateTime.MinValue)
							{
								if (index < 1)
									alarmTrigger = FirstDataPtTime;
								else
									alarmTrigger = FirstDataPtTime.AddSeconds(
										(double)index * IntervalSecs);
							}
						}
						if (markitDone == true)
						{
							Events++;
							markitDone = false;
						}
					}
					else
					{
						markitDone = true;
					}
				}

			}

			// The result is three sibling elements with no enclosing root, and AlarmTriggered is
			// left empty when the threshold was never reached. The date and numbers use the
			// current culture's formatting.
			timeAla = counter * IntervalSecs;
			string XMLData = string.Empty;
			XMLData += "<AlarmTriggered>";
			if (alarmTrigger > DateTime.MinValue)
				XMLData += alarmTrigger;
			XMLData += "</AlarmTriggered>";
			XMLData += "<Events>";
			XMLData += Events;
			XMLData += "</Events>";
			XMLData += "<TimeAlarm>";
			XMLData += timeAla;
			XMLData += "</TimeAlarm>";

			return XMLData;
		}

		/// <summary>
		/// This function returns a  string for multi complex alarm in XML string for the points requested 
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a string mult alarm complex</returns>	
		public string MultiAlarmComplexXML(uint sPoint, uint ePoint)
		{
			return MultiAlarmComplex(sPoint, ePoint);
		}

		/// <summary>
		/// This function returns a  string for multi alarm time in XML string for the points requested 
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a string mult alarm timeonly</returns>	
		public string MultiAlarmTimeOnly(uint sPoint, uint ePoint)
		{
			double timeAla;
			double remain;
			// This is the number of intervals spanned, not the point count: 0 to 5 gives 5.
			uint currenttime = ePoint - sPoint;
			DateTime alarmTrigger = DateTime.MinValue;
			bool alarmTriggeredFlag = false;

			// Because the alarm triggered by itself without reading the data, this statement was created.
			if (currenttime > 1)
			{
				// Elapsed time is measured from FirstDataPtTime, not from the time of sPoint.
				// Example: ePoint 5 at IntervalSecs 60 gives 300 s.
				timeAla = (EndPointTime(ePoint) - FirstDataPtTime).TotalSeconds;
			}
			else
			{
				timeAla = IntervalSecs;
			}

			// Compared in seconds, so AlarmThreshold 10 at IntervalSecs 60 needs 600 s. When
			// reached, the trigger time is that of the AlarmThreshold-th point, FirstDataPtTime +
			// (AlarmThreshold − 1) intervals, and no time remains.
			if (timeAla >= Convert.ToInt32(AlarmThreshold * IntervalSecs))
			{
				remain = new TimeSpan(0).TotalSeconds;
				alarmTriggeredFlag = true;
				alarmTrigger = FirstDataPtTime.AddSeconds(
					(double)((AlarmThreshold - 1) * IntervalSecs));
			}
			else
			{
				// TimeSpan(0, 0, seconds) accepts seconds above 59. With 600 s required and 300 s
				// elapsed, RemainTime is 300.
				remain = new TimeSpan(0, 0, (int)(AlarmThreshold * IntervalSecs)
					- (int)timeAla).TotalSeconds;
			}

			string XMLData = string.Empty;
			XMLData += "<AlarmTriggered>";
			if (alarmTriggeredFlag)
				XMLData += alarmTrigger;
			XMLData += "</AlarmTriggered>";
			XMLData += "<TimeAlarm>";
			XMLData += timeAla;
			XMLData += "</TimeAlarm>";
			XMLData += "<RemainTime>";
			XMLData += remain;
			XMLData += "</RemainTime>";

			return XMLData;
		}

		/// <summary>
		/// This function returns a  string for multi alarm time in XML string for the points requested 
		/// </summary>
		/// <param name="sPoint">Starting Point</param>
		/// <param name="ePoint">Ending Point</param>
		/// <returns>Returns a string mult alarm timeonly</returns>	
		public string MultiAlarmTimeOnlyXML(uint sPoint, uint ePoint)
		{
			return MultiAlarmTimeOnly(sPoint, ePoint);
		}

		/// <summary>
		/// Must be set before IsInRange is used with a multi-alarm type. The property hands out the
		/// same array, so changes made through it affect this object.
		/// </summary>
		AlarmRange[] m_AlarmRanges;
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public AlarmRange[] AlarmRanges
		{
			get { return m_AlarmRanges; }
			set { m_AlarmRanges = value; }
		}
		/// <summary>
		/// Only the two multi-alarm types test ranges, and every other type returns false. Bounds
		/// are exclusive. The first range is tried, then the second if present, and any further
		/// ranges are ignored. AlarmRanges must hold at least one element, and each range tested
		/// needs both HighRange and LowRange set, since .Value on an empty nullable throws
		/// InvalidOperationException.
		/// </summary>
		public bool IsInRange(double Value)
		{
			bool InRange = false;
			switch (AlarmType)
			{
				case Alarms.MULTIALRM_CONTINUOUS:
				case Alarms.MULTIALRM_CUMULATIVE:
					InRange = Value > m_AlarmRanges[0].LowRange.Value
						&& Value < m_AlarmRanges[0].HighRange.Value;
					if (m_AlarmRanges.Length > 1 && !InRange)
						InRange = Value > m_AlarmRanges[1].LowRange.Value
							&& Value < m_AlarmRanges[1].HighRange.Value;
					break;
			}
			return InRange;
		}
		#endregion

		#region nested types

		public enum Alarms
		{
			ALRM_CONTINUOUS_AOT,	//!< Only report temperatures that are continuously outside the limit for a time threshold.
			ALRM_CUMULATIVE_AOT,	//!< Only report temperatures that are cummulatively outside the limit for a time threshold.
			ALRM_CONTINUOUS_T0T,	//!< Only report temperatures that are continuously outside the limit for points thresholded.
			ALRM_CUMULATIVE_TOT,	//!< Only report temperatures that are cummulatively outside the limit for point thresholded.
			MULTIALRM_CONTINUOUS,	//!< Only report the times that should be recorded.
			MULTIALRM_CUMULATIVE,	//!< Only report the times that should be recorded.
			MULTIALRM_TIMEONLY,		//!< Only report the times that should be recorded.
			ALRM_DISABLED			//!< Don't report on temperatures out of the limit.
		}

		/// <summary>
		/// HIGH alarms on points strictly above alarmLimit and LOW on points strictly below, so a
		/// point equal to the limit is never in alarm.
		/// </summary>
		public enum Alarm_
		{
			HIGH,
			LOW
		}

		public struct PointVal
		{
			public float TempF;
			public bool marked;
		}

		/// <summary>
		/// use this struct to store temperatures and time of event
		/// </summary>
		public struct TempandDate
		{
			public float Temp;
			public DateTime Date;
		}

		/// <summary>
		/// Uset this struct to store the amount of time an alarm has been triggered and time of event
		/// </summary>
		public struct TimeandDate
		{
			public ulong Time;
			public DateTime Date;
		}

		/// <summary>
		/// use this struct to store valid and time of event
		/// </summary>
		public struct ValidandDate
		{
			public bool Valid;
			public DateTime Date;
		}
		#endregion

	}

	/// <summary>
	/// Represents an alarm range either by timeout conditions or by the range of temperatures
	/// to be out of range
	/// </summary>
	public class AlarmRange
	{
		public double? HighRange
		{
			get { return m_dHighRange; }
			set { m_dHighRange = value; }
		}
		public double? LowRange
		{
			get { return m_dLowRange; }
			set { m_dLowRange = value; }
		}
		public int AlarmType
		{
			get { return m_nAlarmType; }
			set { m_nAlarmType = value; }
		}
		public int Threshold
		{
			get { return m_nThreshold; }
			set { m_nThreshold = value; }
		}
		double? m_dHighRange;
		double? m_dLowRange;
		int m_nAlarmType;
		int m_nThreshold;
	}

    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public sealed class CommTimer
    { 
        /// <summary>
        /// AutoReset is off, so each Start raises Elapsed at most once, on a thread-pool thread
        /// rather than the caller's.
        /// </summary>
        public System.Timers.Timer tmrComm = new System.Timers.Timer();
        public bool timedout = false;

        public CommTimer()
        {
            // Initialize
            timedout = false;

            // Set the Auto reset property to false, we will handle this ourselves
            tmrComm.AutoReset = false;

            // Set disabled by default, it will be ennabled and started by each communication command
            tmrComm.Enabled = false;

            // Set the timer interval to 1000 mSec (initial value)
            tmrComm.Interval = 1000;

            // Set the Elapsed event to our local function
            tmrComm.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedCommEvent);
        }

        // This function is called each time the timer completes the user set interval time
        public void OnTimedCommEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            // Set on the thread that raises Elapsed, so other threads see it change
            // asynchronously.
            timedout = true;
          
            // Make sure it is stopped
            tmrComm.Stop();
        }

        // This function is called each time a communication function is called
        public void Start(int timeoutperiod)
        {
            // Set the timer interval to the user set period
            tmrComm.Interval = timeoutperiod;
            
			// Stop any currently running time
            tmrComm.Stop();
            // Cleared after Stop and before Start so a flag left by an earlier timeout does not
            // count against the new period. timeoutperiod is in milliseconds and must be positive,
            // or setting Interval throws ArgumentException.
            timedout = false;

			// Start timing
            tmrComm.Start();
        }
    }
}
