namespace Rennerex.Devices
{
	// Added for supporting multiple temperature sensors
	public enum SensorIndex : int
	{
		/// <summary>
		/// Starts at 1, so default(SensorIndex) is 0 and names no sensor.
		/// </summary>
		Sensor1 = 1,
		Sensor2 = 2
	}
}
