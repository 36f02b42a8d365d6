/*
 * Converts a time-keyed temperature log into one legacy sensor series and records each timestamp's
 * sample position; the size of that map is the reported data-point count.
 */
namespace Rennerex.Devices
{
	using System.Collections.Generic;

	/// <summary>
	/// This class represents a Temptale Geo F4/F5 device
	/// </summary>
	public class TTGeoF4F5 : TT4
	{
		public override string MonitorType { get { return "Temptale Geo F4/F5"; } }

		internal override void DownloadAll(object data)
		{
			var logData = (SortedDictionary<System.DateTime, float>)data;
			Dictionary<System.DateTime, int> dict = new Dictionary<System.DateTime, int>();
			// Populate sensor data
			sensorData[0] = new LegacySensorData(System.DateTime.Now, 0, 0);
			int i = 0;
			foreach (var kvp in logData)
			{
				byte[] rawTempForm = new byte[2];
				// Readings are rounded to one decimal before encoding, and byte 0 then becomes the
				// high byte of the stored 16-bit value.
				Utilities.SetpointToBytes((float)System.Math.Round(kvp.Value, 1), ref rawTempForm[0], out rawTempForm[1], true);
				ushort temp = (ushort)(rawTempForm[1] | (rawTempForm[0] << 8));
				((LegacySensorData)sensorData[0]).AddDatapoint(temp);
				// SortedDictionary yields ascending times, so index 0 is the earliest sample.
				dict.Add(kvp.Key, i);
				i++;
			}

			DataPointsIndexDictionary = dict;
		}

		public TTGeoF4F5()
		{
			DataPointsIndexDictionary = new Dictionary<System.DateTime, int>();
		}

		public override ushort NumberOfDataPoints
		{
			get { return (ushort)DataPointsIndexDictionary.Count; }
		}
		
		public Dictionary<System.DateTime, int> DataPointsIndexDictionary { get; private set; }
	}
}
