using System;

namespace Rennerex.Shared.Base.Statistics
{
	/// <summary>
	/// Return Type: DataPoint_t - Data point. Represents one temperature reading in the system. 
	/// NOTE: We are expecting here that data points come in the sorted order by Time.
	/// </summary>
	public interface IDatapoint
	{
		#region Accessor Methods
		/// <summary>
		/// Get the time of the data reading.
		/// </summary>
		DateTime Time { get; }
		/// <summary>
		/// The sensor's reading in degrees, or a different measurement, depending on the sensor
		/// and unit configuration.
		/// </summary>
		Double FValue { get; }
		/// <summary>
		/// Is this data point corrected, added, or deleted by the user.
		/// </summary>
		bool IsMarked { get; }
		/// <summary>
		/// The ordinal of this datapoint in it's collection.
		/// </summary>
		int PointNumber { get; }
		#endregion
	}
}
