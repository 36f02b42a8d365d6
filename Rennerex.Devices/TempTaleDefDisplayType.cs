/*
 * Temperature display units, with Celsius as 0 and Fahrenheit as 1.
 */
namespace Rennerex.Devices
{
	public enum TemperatureUnit : int
	{
		Celsius = 0,
		Fahrenheit = 1
	}
}
