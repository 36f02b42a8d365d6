/*
 * Holds sensor readings as packed 16-bit words and rebuilds timed data points from them. Times are
 * not stored: each point's time is worked out from its position, the start time, the start-up
 * delay and the measurement interval.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.Devices
{
	public class LegacySensorData : SensorData
	{
		/// <summary>
		/// Returns a copy, so callers cannot change the stored words.
		/// </summary>
		internal List<UInt16> RawDatapoints
		{
			get { return new List<UInt16>((UInt16[])rawDatapoints.ToArray().Clone()); }
		}

		private List<UInt16> rawDatapoints = new List<UInt16>();

		internal void AddDatapoint(UInt16 rawdp)
		{
			rawDatapoints.Add(rawdp);
		}

		private DateTime StartTime;
		private UInt32 StartUpDelay;
		private UInt32 MeasurementInterval;
		
		internal LegacySensorData(DateTime startTime, UInt32 startUpDelay, UInt32 measInterval)
		{
			StartTime = startTime;
			StartUpDelay = startUpDelay;
			MeasurementInterval = measInterval;
		}

		protected override void AddDataPoint(float value, bool marked, DateTime time)
		{
			//time ignored for Legacy Sensor Data; new data times are assumed to be sequential and calculated by the interval.
			byte lo = 0;
			byte hi = 0;
			Utilities.SetpointToBytes(value, ref hi, out lo, true);
			// The high byte goes into bits 8–15 and the low byte into bits 0–7; a marked point
			// also gets the top bit set.
			UInt16 combined = (UInt16)((hi << 8) | (lo & 0xFF));
			if (marked)
				combined |= 0x8000;
			AddDatapoint(combined);
		}

		public override List<DataPoint> GetDataPoints()
		{
			List<DataPoint> ret = new List<DataPoint>();
			foreach (UInt16 rdp in rawDatapoints)
			{
				// Only the low 12 bits carry the value; bit 15 is read as the mark flag and bit 14
				// as the disconnected flag.
				UInt16 limited = (UInt16)(rdp & 0x0FFF);
				byte hi = (byte)(limited >> 8); byte lo = (byte)limited;
				DataPoint dp = new DataPoint();
				dp.Data = Utilities.BytesToSetpoint(hi, lo);
				dp.IsMarked = (rdp & 0x8000) != 0;
				// ret.Count is this point's index; for example, a delay of 60 s and an interval of
				// 300 s put the third point 660 s after StartTime.
				dp.Time = StartTime.AddSeconds(StartUpDelay).AddSeconds((double)MeasurementInterval * ret.Count);
				dp.IsDisconnected = ((rdp & 0x4000) != 0);
				ret.Add(dp);
			}
			return ret;
		}

		protected override int Count
		{
			get { return this.rawDatapoints.Count; }
		}
	}
}
