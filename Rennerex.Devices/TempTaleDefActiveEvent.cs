/*
 * Alarm type codes: the time-and-temperature variants take 0 and 1, and the time-only ones take 2
 * and 3.
 */
namespace Rennerex.Devices
{
	public enum TemptaleAlarmType : int
	{
		TimeSingle = 2,
		TimeCumulative = 3,
		TimeAndTempSingle = 0,
		TimeAndTempCumulative = 1
	}
}
